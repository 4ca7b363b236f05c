/*
 * Property-grid wrapper for a Twitter object. It binds the base class to the wrapper object and
 * hides the inherited link, tooltip, rollover and event action properties.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using LMHypKernelWrp10;
using LMUtilRes10;
using LitJson;
using LMWebCreatorKernelRes10;
namespace LMTwitter
{
	public class TwitterPropertyClass : ClassBasePropertiesObject
	{
		public TwitterPropertyClass(CLMObject objet, KernelManageObject.CLMManageObject manobjet)
		{
            // SetObjectBase takes its argument by ref as object, hence the local copy.
            object tmpObjet = objet;
            base.SetObjectBase(ref tmpObjet); //Appliqué le private field de la classe de base
			this.m_obj = (OBJTwitter)manobjet;
		}

		private OBJTwitter m_obj;

		/// <summary>
		/// Browsable(false) keeps these read-only overrides out of the property grid.
		/// </summary>
		[Browsable(false)]
		public new CLink Link {
			get { return base.Link; }
		}

		[Browsable(false)]
		public new string ToolTip {
			get { return base.ToolTip; }
		}
		
		[Browsable(false)]
		public new string RollOver {
			get { return base.RollOver; }
		}

		[Browsable(false)]
		public new string Event_Action {
			get { return base.Event_Action; }
		}

	}
}
