using System.Collections.Generic;
using LitJson;
using LMHypKernelWrp10;
using KernelManageObject;

namespace LMTwitter
{
	/// <summary>
	/// The Twitter widget that the host creates for an object on the page.
	/// </summary>
	public class OBJTwitter : CLMManageObject
	{
		#region " Private Members"
		private CLMKernel m_kernel;
		#endregion

		#region " Public Members "
		/// <summary>twitterWidgetsLoaded (bool), widgetId and username (string).</summary>
		public JsonData m_content;
		/// <summary>The user's widgets: widget id to widget name.</summary>
		public Dictionary<string, string> m_widgetsItems = new Dictionary<string, string>();
		#endregion

		public OBJTwitter(CLMObject obj)
		{
			object kernel;
			obj.GetKernel(out kernel);
			this.m_kernel = (CLMKernel)kernel;

			m_content = new JsonData();
			m_content["twitterWidgetsLoaded"] = false;
			m_content["widgetId"] = "";
			m_content["username"] = "";
		}

		/// <summary>The language part of the host's language: "fr" for "fr-FR".</summary>
		public string GetAppliactionLanguage()
		{
			string appLanguage = null;
			m_kernel.GetAppliactionLanguage(out appLanguage);
			return appLanguage.Split('-')[0];
		}

		/// <summary>The query pair that gives Twitter's page the host's language: "lang=fr".</summary>
		public string GetTwitterQueryAppliactionLanguage()
		{
			return "lang=" + GetAppliactionLanguage();
		}
	}
}
