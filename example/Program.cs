// The host's part: puts a Twitter widget on a page as the host program does, and shows its tab
// beside the property grid. Arguments: the host's language ("en-US" by default), then "mobile"
// for a jQuery Mobile page.
using System;
using System.Windows.Forms;
using LMHypKernelWrp10;
using LMTwitter;

namespace LMTwitterExample
{
	static class Program
	{
		[STAThread]
		static void Main(string[] args)
		{
			CLMKernel kernel = new CLMKernel(args.Length > 0 ? args[0] : "en-US", args.Length > 1 && args[1] == "mobile");
			CLMObject obj = new CLMObject(kernel);
			OBJTwitter objTwitter = new OBJTwitter(obj);

			Form form = new Form();
			form.Text = "LMTwitter";
			form.Size = new System.Drawing.Size(640, 300);
			TabTwitter tab = new TabTwitter(objTwitter, obj);
			tab.Dock = DockStyle.Left;
			PropertyGrid grid = new PropertyGrid();
			grid.Dock = DockStyle.Fill;
			grid.SelectedObject = new TwitterPropertyClass(obj, objTwitter);
			form.Controls.Add(grid);
			form.Controls.Add(tab);
			tab.Init();
			Application.Run(form);
		}
	}
}
