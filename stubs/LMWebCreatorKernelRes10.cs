// Stand-in for the host program's library LMWebCreatorKernelRes10: its name/alt control, its web
// browser form and the base of its property grid wrappers. The host is not rebuilt; this holds
// only the members that the plug-in calls. The browser form has no engine of its own: it uses
// System.Windows.Forms.WebBrowser, which stays blank under Mono, and shows its address as title.
using System.Windows.Forms;
using LMHypKernelWrp10;

namespace LMWebCreatorKernelRes10
{
	public class UCManageNameAndAlt : UserControl
	{
	}

	public class FormWebServicesBrowser : Form
	{
		public WebBrowser WebBrowser1;
		/// <summary>The browser form created last, so that a test can see where it went.</summary>
		public static FormWebServicesBrowser m_lastCreated;

		public FormWebServicesBrowser(string url)
		{
			WebBrowser1 = new WebBrowser();
			WebBrowser1.Dock = DockStyle.Fill;
			Controls.Add(WebBrowser1);
			Text = url;
			WebBrowser1.Navigate(url);
			m_lastCreated = this;
		}
	}

	public class ClassBasePropertiesObject
	{
		private object m_objetBase;

		public void SetObjectBase(ref object objet)
		{
			m_objetBase = objet;
		}

		public CLink Link { get; set; }
		public string ToolTip { get; set; }
		public string RollOver { get; set; }
		public string Event_Action { get; set; }
	}
}
