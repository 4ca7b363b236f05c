/*
 * Drives the Twitter tab as the host does: add it to a form, call Init, and later call Reset for
 * another object. The kernel's undo stack records each push, so tests can tell whether a change
 * was made undoable. The static last-created browser form shows whether Init started a fetch of
 * the user's widgets.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using LMHypKernelWrp10;
using LMWebCreatorKernelRes10;
using Xunit;

namespace LMTwitter.Tests
{
	/// <summary>The tab as the host opens it: in a form, then Init.</summary>
	public class TabTwitterTests : IDisposable
	{
		/// <summary>
		/// xUnit builds a new instance for each test, so every test gets its own form and kernel,
		/// and Dispose closes the form.
		/// </summary>
		private Form m_form = new Form();
		private CLMKernel m_kernel = new CLMKernel("fr-FR", false);

		public void Dispose()
		{
			m_form.Dispose();
		}

		private TabTwitter Open(OBJTwitter objTwitter, CLMObject obj)
		{
			TabTwitter tab = new TabTwitter(objTwitter, obj);
			m_form.Controls.Add(tab);
			tab.Init();
			return tab;
		}

		/// <summary>A widget whose widgets were loaded before: pairs of id and name.</summary>
		private OBJTwitter Loaded(CLMObject obj, string widgetId, params string[] widgets)
		{
			OBJTwitter objTwitter = new OBJTwitter(obj);
			objTwitter.m_content["twitterWidgetsLoaded"] = true;
			objTwitter.m_content["widgetId"] = widgetId;
			// Arguments come as id then name: ("1","first","2","second") maps 1 to first and 2 to
			// second.
			for (int i = 0; i < widgets.Length; i += 2)
			{
				objTwitter.m_widgetsItems[widgets[i]] = widgets[i + 1];
			}
			return objTwitter;
		}

		private static ComboBox Widgets(TabTwitter tab)
		{
			// Searches child controls at every depth by name and takes the first match.
			return (ComboBox)tab.Controls.Find("cbxWidgets", true)[0];
		}

		private static string[] Names(ComboBox widgets)
		{
			// Uses the list's own item text, so the names are what the list displays.
			return widgets.Items.Cast<object>().Select(widgets.GetItemText).ToArray();
		}

		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void FirstOpenShowsNamePanelOnMobilePagesOnlyAndFetchesWidgetsHidden(bool mobile)
		{
			// Replaces the field's kernel so the mobile flag reaches the tab.
			m_kernel = new CLMKernel("fr-FR", mobile);
			CLMObject obj = new CLMObject(m_kernel);
			OBJTwitter objTwitter = new OBJTwitter(obj);
			TabTwitter tab = Open(objTwitter, obj);
			// Showing the form matters because a child of a hidden form always reads Visible as
			// false.
			m_form.Show();

			Assert.Equal(mobile, tab.Controls.Find("PanelName", false)[0].Visible);
			Assert.True((bool)objTwitter.m_content["twitterWidgetsLoaded"]);
			Assert.False(FormWebServicesBrowser.m_lastCreated.Visible);
			// Both the redirect and the page carry lang=fr, taken from the kernel's fr-FR.
			Assert.Equal("https://twitter.com/login?redirect_after_login=%2Fsettings%2Fwidgets%3Flang%3Dfr&lang=fr",
				FormWebServicesBrowser.m_lastCreated.Text);
		}

		/// <summary>
		/// Stored id 2 selects index 1; an empty id matches no item, so the index stays -1.
		/// </summary>
		[Theory]
		[InlineData("2", 1)]
		[InlineData("", -1)]
		public void OpenOnLoadedWidgetsListsThemWithTheStoredOneSelected(string widgetId, int selected)
		{
			CLMObject obj = new CLMObject(m_kernel);
			OBJTwitter objTwitter = Loaded(obj, widgetId, "1", "first", "2", "second");
			// Snapshots show that opening on loaded widgets changes no content and creates no new
			// browser.
			string content = objTwitter.m_content.ToJson();
			FormWebServicesBrowser browser = FormWebServicesBrowser.m_lastCreated;
			ComboBox widgets = Widgets(Open(objTwitter, obj));

			Assert.Equal(new[] { "first", "second" }, Names(widgets));
			Assert.Equal(selected, widgets.SelectedIndex);
			Assert.Equal(content, objTwitter.m_content.ToJson());
			Assert.Empty(m_kernel.m_undoStack);
			Assert.Same(browser, FormWebServicesBrowser.m_lastCreated);
		}

		[Fact]
		public void ChoosingAnotherWidgetPushesUndoAndStoresIt()
		{
			CLMObject obj = new CLMObject(m_kernel);
			OBJTwitter objTwitter = Loaded(obj, "2", "1", "first", "2", "second");
			ComboBox widgets = Widgets(Open(objTwitter, obj));

			// Index 0 is id 1, so its name first becomes the username.
			widgets.SelectedIndex = 0;
			Assert.Equal(new object[] { obj }, m_kernel.m_undoStack);
			Assert.Equal("1", (string)objTwitter.m_content["widgetId"]);
			Assert.Equal("first", (string)objTwitter.m_content["username"]);
		}

		[Fact]
		public void ResetShowsTheOtherObjectsWidgetsAndSelection()
		{
			CLMObject obj = new CLMObject(m_kernel);
			TabTwitter tab = Open(Loaded(obj, "2", "1", "first", "2", "second"), obj);
			CLMObject other = new CLMObject(m_kernel);
			// The other object's stored id c is its third widget, so index 2 is selected and
			// nothing is pushed for undo.
			tab.Reset(Loaded(other, "c", "a", "alpha", "b", "beta", "c", "gamma"), other);

			ComboBox widgets = Widgets(tab);
			Assert.Equal(new[] { "alpha", "beta", "gamma" }, Names(widgets));
			Assert.Equal(2, widgets.SelectedIndex);
			Assert.Empty(m_kernel.m_undoStack);
		}
	}
}
