/*
 * Lets the user pick one of their Twitter widgets for an OBJTwitter object and stores the choice
 * in its content. getTwitterWidgets loads the Twitter settings page in a FormWebServicesBrowser.
 * isLoggedInTwitter checks the session, parseTwitterWidgets scrapes the page into
 * m_obj.m_widgetsItems, and fillCbxWidgets binds that list to the combo box. If the page shows no
 * login, the browser opens as a dialog, and after it closes the page is checked once more without
 * reopening it. m_blnInitDone gates the combo handler so only the user's own selections write
 * widgetId and username, each preceded by an undo entry.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using LitJson;
using LMHypKernelWrp10;
using LMWebCreatorKernelRes10;
using LMUtilRes10;
using KernelManageObject;
using System.Resources;
using System.Collections.Generic;

namespace LMTwitter
{
	public partial class TabTwitter : System.Windows.Forms.UserControl
	{
		#region " Private Members"
        /// <summary>
        /// False while the tab is being filled, so cbxWidgets_SelectedIndexChanged ignores
        /// selections the code makes itself.
        /// </summary>
        private bool m_blnInitDone = false;
        #endregion

        #region " Public Members "
        public CLMObject m_objwrp;
        public OBJTwitter m_obj;
        public CLMKernel m_kernel;
        public string lang;
        public string slang;
        #endregion
        #region " Tab Constructors"

        public TabTwitter(OBJTwitter objmanage, CLMObject obj)
		{
            this.m_obj = objmanage;
            this.m_objwrp = obj;

            object kernel;
            this.m_objwrp.GetKernel(out kernel);
            this.m_kernel = (CLMKernel)kernel;
            string appLanguage = null;
            m_kernel.GetAppliactionLanguage(out appLanguage);

            // The application language is split at '-', so "fr-FR" gives lang "fr" and slang "FR".
            string[] lg = appLanguage.Split(new char[] { '-' });
            this.lang = lg[0];
            this.slang = lg[1];

            InitializeComponent();

            // The name and alt panel stays visible only for jQuery Mobile pages.
            bool isMobilePage = m_kernel.isjQueryMobileVersion();
            if (!isMobilePage)
            {
                PanelName.Visible = false;
            }
            
		}
        #endregion

		#region " Windows Form Designer generated code "
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		internal System.Windows.Forms.Panel PanelName;
		internal LMWebCreatorKernelRes10.UCManageNameAndAlt UcManageNameAndAlt1;

		internal System.Windows.Forms.Panel Panel1;
		private System.Resources.ResourceManager ResMan;

        private Button btnLoadWidgets;
        private Button btnManage;
        private ComboBox cbxWidgets;
        private Label label1;
        internal LMShadowLine LmShadowLine1;
        private Label label2;
        /// <summary>
        /// Browser form of the latest load or manage request. Each call to getTwitterWidgets or
        /// btnManage_Click replaces it, and the handlers detach themselves through this field.
        /// </summary>
        private FormWebServicesBrowser m_formWebServicesBrowser;

        #region " Code généré par le Concepteur Windows Form "
		private System.ComponentModel.IContainer components;
		[DebuggerStepThrough()]private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TabTwitter));
            this.PanelName = new System.Windows.Forms.Panel();
            this.UcManageNameAndAlt1 = new LMWebCreatorKernelRes10.UCManageNameAndAlt();
            this.Panel1 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.LmShadowLine1 = new LMUtilRes10.LMShadowLine();
            this.label1 = new System.Windows.Forms.Label();
            this.cbxWidgets = new System.Windows.Forms.ComboBox();
            this.btnManage = new System.Windows.Forms.Button();
            this.btnLoadWidgets = new System.Windows.Forms.Button();
            this.PanelName.SuspendLayout();
            this.Panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // PanelName
            // 
            resources.ApplyResources(this.PanelName, "PanelName");
            this.PanelName.Controls.Add(this.UcManageNameAndAlt1);
            this.PanelName.Name = "PanelName";
            // 
            // UcManageNameAndAlt1
            // 
            resources.ApplyResources(this.UcManageNameAndAlt1, "UcManageNameAndAlt1");
            this.UcManageNameAndAlt1.Name = "UcManageNameAndAlt1";
            // 
            // Panel1
            // 
            resources.ApplyResources(this.Panel1, "Panel1");
            this.Panel1.Controls.Add(this.label2);
            this.Panel1.Controls.Add(this.LmShadowLine1);
            this.Panel1.Controls.Add(this.label1);
            this.Panel1.Controls.Add(this.cbxWidgets);
            this.Panel1.Controls.Add(this.btnManage);
            this.Panel1.Controls.Add(this.btnLoadWidgets);
            this.Panel1.Name = "Panel1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // LmShadowLine1
            // 
            resources.ApplyResources(this.LmShadowLine1, "LmShadowLine1");
            this.LmShadowLine1.BackColor = System.Drawing.Color.Transparent;
            this.LmShadowLine1.InnerColor = System.Drawing.Color.White;
            this.LmShadowLine1.InnerFrameColor = System.Drawing.Color.WhiteSmoke;
            this.LmShadowLine1.Name = "LmShadowLine1";
            this.LmShadowLine1.ShadowColorDark = System.Drawing.Color.DarkGray;
            this.LmShadowLine1.ShadowColorLigth = System.Drawing.Color.LightGray;
            this.LmShadowLine1.TabStop = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // cbxWidgets
            // 
            resources.ApplyResources(this.cbxWidgets, "cbxWidgets");
            this.cbxWidgets.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxWidgets.FormattingEnabled = true;
            this.cbxWidgets.Name = "cbxWidgets";
            this.cbxWidgets.SelectedIndexChanged += new System.EventHandler(this.cbxWidgets_SelectedIndexChanged);
            // 
            // btnManage
            // 
            resources.ApplyResources(this.btnManage, "btnManage");
            this.btnManage.Name = "btnManage";
            this.btnManage.UseVisualStyleBackColor = true;
            this.btnManage.Click += new System.EventHandler(this.btnManage_Click);
            // 
            // btnLoadWidgets
            // 
            resources.ApplyResources(this.btnLoadWidgets, "btnLoadWidgets");
            this.btnLoadWidgets.Name = "btnLoadWidgets";
            this.btnLoadWidgets.UseVisualStyleBackColor = true;
            this.btnLoadWidgets.Click += new System.EventHandler(this.btnLoadWidgets_Click);
            // 
            // TabTwitter
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.Panel1);
            this.Controls.Add(this.PanelName);
            this.Name = "TabTwitter";
            this.PanelName.ResumeLayout(false);
            this.Panel1.ResumeLayout(false);
            this.Panel1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
        #endregion

        #region " Events - Handlers "
        private void FillTab()
        {
            // The flag is set before the first fetch, so later fills reuse the stored widget list
            // instead of loading the page again. The cast expects the key to hold a bool.
            if ((bool)m_obj.m_content["twitterWidgetsLoaded"] == true)
            {
                fillCbxWidgets();
            }
            else
            {
                m_obj.m_content["twitterWidgetsLoaded"] = true;
                getTwitterWidgets();
            }
        }

        #endregion

        /// <summary>
        /// Called by the host after creating the tab: fills it, then lets the user's later choices
        /// change the object.
        /// </summary>
        public void Init()
        {
            // The fill runs while the flag is still false, so selections made while binding the
            // combo do not touch the object.
            FillTab();
            this.m_blnInitDone = true;
        }

        /// <summary>
        /// Rebinds the tab to another object. The flag is cleared first so the refill done by Init
        /// does not count as a user choice.
        /// </summary>
        public void Reset(OBJTwitter objmanage, CLMObject obj)
        {
            this.m_blnInitDone = false;
            this.m_obj = objmanage;
            this.m_objwrp = obj;
            this.Init();
        }


        /// <summary>
        /// Holder of an ID string and a name string, both settable.
        /// </summary>
        public class PhotogalleryItem
        {
            private string mID;
            private string mName;
            public PhotogalleryItem(string id, string name)
            {
                mID = id; mName = name;
            }
            
            public string ID
            {
	            get { return mID; }
	            set { mID = value; }
            }

            public string Name
            {
	            get { return mName; }
	            set { mName = value; }
            }
        }

        #region " Gestion Compte Twitter "
        private void btnLoadWidgets_Click(object sender, EventArgs e)
        {
            getTwitterWidgets();
        }

        /// <summary>
        /// With displayBrowser, the login page is shown as a modal dialog and rechecked when it
        /// closes. Otherwise the form stays hidden and a one-shot DocumentCompleted handler decides
        /// what to do once the page has loaded. The second flag picks the handler that never
        /// reopens the dialog.
        /// </summary>
        private void getTwitterWidgets (bool displayBrowser = false, bool reloadTwitterWidgetsIfAvailableOnly = false)
        {
            m_formWebServicesBrowser = new FormWebServicesBrowser(getTwitterLoginLink());
            if (displayBrowser)
            {
                m_formWebServicesBrowser.FormClosed += FormWebServicesBrowser_FormClosed;
                m_formWebServicesBrowser.ShowDialog();
            }
            else
            {
                if (reloadTwitterWidgetsIfAvailableOnly)
                {
                    m_formWebServicesBrowser.WebBrowser1.DocumentCompleted += reloadTwitterWidgetsIfAvailable;
                }
                else
                {
                    m_formWebServicesBrowser.WebBrowser1.DocumentCompleted += reloadTwitterWidgets;
                }
            }
        }

        private void reloadTwitterWidgets(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // Detached first so later page loads in the same browser do not rerun the check. If
            // the user is not logged in, the dialog is shown so they can sign in.
            m_formWebServicesBrowser.WebBrowser1.DocumentCompleted -= reloadTwitterWidgets;
            if (isLoggedInTwitter(((WebBrowser)sender).Document))
            {
                parseTwitterWidgets(true);
            }
            else
            {
                getTwitterWidgets(true);
            }
        }

        private void reloadTwitterWidgetsIfAvailable(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // Used after the dialog has closed. If the user is still not logged in, nothing
            // happens, which keeps the dialog from reopening in a loop.
            m_formWebServicesBrowser.WebBrowser1.DocumentCompleted -= reloadTwitterWidgetsIfAvailable;
            if (isLoggedInTwitter(((WebBrowser)sender).Document))
            {
                parseTwitterWidgets(true);
            }
        }

        private bool isLoggedInTwitter (HtmlDocument document)
        {
            bool isLoggedIn = false;
            // Logged-in state is read from the body's class list, which the WebBrowser control
            // exposes as "classname". Any class text containing "logged-in" counts.
            HtmlElement bodyTag = document.GetElementsByTagName("body")[0];
            if (bodyTag.GetAttribute("classname").IndexOf("logged-in") >= 0)
            {
                isLoggedIn = true;
            }
            return isLoggedIn;
        }

        private void parseTwitterWidgets(bool ignoreIfNotLoggedIn)
        {
            if (m_formWebServicesBrowser.WebBrowser1.Document != null)
            {
                if (isLoggedInTwitter(m_formWebServicesBrowser.WebBrowser1.Document))
                {
                    HtmlElementCollection liElements = m_formWebServicesBrowser.WebBrowser1.Document.GetElementsByTagName("li");
                    // The old list is cleared only once the session is confirmed, so a logged-out
                    // page leaves the stored widgets as they were.
                    m_obj.m_widgetsItems.Clear();
                    foreach (HtmlElement liElement in liElements)
                    {
                        // Only list items whose class is exactly this value are widgets. The name
                        // is the h3 text between its first '@' and the next ')', so "Site
                        // (@alice)" gives "alice".
                        if (liElement.GetAttribute("classname") == "widgets-list-item")
                        {
                            // widget name
                            string widgetName = liElement.GetElementsByTagName("h3")[0].InnerHtml.Split('@')[1].Split(')')[0];
                            // The id is the last '/' segment of the form action, so
                            // ".../widgets/123" gives "123". A repeated id keeps the last name
                            // found.
                            string widgetId = liElement.GetElementsByTagName("form")[0].GetAttribute("action").Split('/').Last();
                            // push in m_obj.m_widgetsItems
                            m_obj.m_widgetsItems[widgetId] = widgetName;

                        }
                    }
                    fillCbxWidgets();

                }
            }
        }

        private void fillCbxWidgets()
        {
            // The empty pair means no match. The loop takes the widget whose key equals the stored
            // widgetId.
            KeyValuePair<string, string> keyValuePair = new KeyValuePair<string, string>("", "");
            foreach (KeyValuePair<string, string> pair in m_obj.m_widgetsItems)
            {
                if (pair.Key == (string)m_obj.m_content["widgetId"])
                {
                    keyValuePair = pair;
                    break;
                }
            }
            // build list
            // A refill after Init is not the user's choice, so the handler skips it.
            bool initDone = m_blnInitDone;
            m_blnInitDone = false;
            // Binding a list of the pairs selects the first entry. Display and value both use the
            // widget name.
            cbxWidgets.DataSource = m_obj.m_widgetsItems.ToList();
            cbxWidgets.DisplayMember = "Value";
            cbxWidgets.ValueMember = "Value";

            // set initial selection
            if (keyValuePair.Key != "")
            {
                // KeyValuePair is a struct, so the matching list entry is found by equal key and
                // value.
                cbxWidgets.SelectedItem = keyValuePair;
            }
            else
            {
                // the binding selected the first widget: show none, as none is stored
                cbxWidgets.SelectedIndex = -1;
            }
            m_blnInitDone = initDone;
        }

        /// <summary>
        /// After login, Twitter redirects to the widgets settings page in the application language,
        /// followed by an extra language query parameter supplied by the object.
        /// </summary>
        private string getTwitterLoginLink()
        {
            // applicationLanguage
            return "https://twitter.com/login?redirect_after_login=%2Fsettings%2Fwidgets%3Flang%3D" + m_obj.GetAppliactionLanguage()+
                "&"+m_obj.GetTwitterQueryAppliactionLanguage();
        }

        /// <summary>
        /// Always shows the login page as a dialog so the user can manage widgets on Twitter.
        /// Closing it rechecks the page and reloads the list only if the user is logged in.
        /// </summary>
        private void btnManage_Click(object sender, EventArgs e)
        {
            // https://twitter.com/login?hide_message=true&redirect_after_login=%2Fsettings%2Fwidgets%3Flang%3Dfr
            m_formWebServicesBrowser = new FormWebServicesBrowser(getTwitterLoginLink());
            m_formWebServicesBrowser.FormClosed += FormWebServicesBrowser_FormClosed;
            m_formWebServicesBrowser.ShowDialog();
        }

        private void FormWebServicesBrowser_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Detached so the handler runs once per form.
            m_formWebServicesBrowser.FormClosed -= FormWebServicesBrowser_FormClosed;
            // reload widgets
            getTwitterWidgets(false, true);
        }

        private void cbxWidgets_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_blnInitDone == false)
            {
                return;
            }
            // A selection is written only when its key differs from the stored widgetId, so
            // reselecting the same widget adds no undo entry.
            if (cbxWidgets.SelectedIndex >= 0)
            {
                KeyValuePair<string, string> keyValuePair = (KeyValuePair<string, string>)cbxWidgets.SelectedItem;
                if ((string)m_obj.m_content["widgetId"] != keyValuePair.Key)
                {
                    object undoObject = this.m_objwrp;
                    // The undo entry is pushed before both content writes.
                    this.m_kernel.PushUndoModifyObject(ref undoObject, false);
                    m_obj.m_content["widgetId"] = keyValuePair.Key;
                    // username receives the widget's displayed name, the text that followed '@' on
                    // the page.
                    m_obj.m_content["username"] = keyValuePair.Value;
                }
            }
        }
        #endregion

    }
}
