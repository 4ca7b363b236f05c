// Stand-in for the host program's library KernelManageObject. The host is not rebuilt.
namespace KernelManageObject
{
	/// <summary>The host's base class of a plug-in's object.</summary>
	public class CLMManageObject
	{
	}
}
