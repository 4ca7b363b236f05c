// Stand-in for the host program's library LMUtilRes10: its shadow line control, which draws
// nothing here. The host is not rebuilt; this holds only the members that the plug-in calls.
using System.Drawing;
using System.Windows.Forms;

namespace LMUtilRes10
{
	public class LMShadowLine : Control
	{
		public LMShadowLine()
		{
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
		}

		public Color InnerColor { get; set; }
		public Color InnerFrameColor { get; set; }
		public Color ShadowColorDark { get; set; }
		public Color ShadowColorLigth { get; set; }
	}
}
