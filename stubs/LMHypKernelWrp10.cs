// Stand-in for the host program's library LMHypKernelWrp10: the kernel of the page being edited
// and its objects. The host is not rebuilt; this holds only the members that the plug-in calls.
using System.Collections.Generic;

namespace LMHypKernelWrp10
{
	public class CLMKernel
	{
		private string m_language;
		private bool m_jQueryMobile;

		/// <summary>The host's undo stack: objects pushed before they are modified.</summary>
		public Stack<object> m_undoStack = new Stack<object>();

		/// <param name="language">The host's language, "xx-YY".</param>
		/// <param name="jQueryMobile">Whether the current page is a jQuery Mobile page.</param>
		public CLMKernel(string language, bool jQueryMobile)
		{
			m_language = language;
			m_jQueryMobile = jQueryMobile;
		}

		public void GetAppliactionLanguage(out string language)
		{
			language = m_language;
		}

		public bool isjQueryMobileVersion()
		{
			return m_jQueryMobile;
		}

		public void PushUndoModifyObject(ref object obj, bool unused)
		{
			m_undoStack.Push(obj);
		}
	}

	/// <summary>An object on the page.</summary>
	public class CLMObject
	{
		private CLMKernel m_kernel;

		public CLMObject(CLMKernel kernel)
		{
			m_kernel = kernel;
		}

		public void GetKernel(out object kernel)
		{
			kernel = m_kernel;
		}
	}

	/// <summary>A link.</summary>
	public class CLink
	{
	}
}
