/*
 * Shows an HTML protocol in a user control with two panes: a WebBrowser and an HtmlPanel renderer.
 * The WebBrowser pane is visible unless the VIEW tool swaps them. Configure wires the toolbar,
 * link and navigation handlers and loads the HTML. SetHTML rewrites quoted .png names to local
 * file URLs after extracting those images from resources, then feeds the result to both panes. A
 * link clicked in either pane is stored in Link and passed to CallHandler as a LINK_CLICKED event,
 * while toolbar tools save, print, export or mail the processed content through temp files.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Linq;
using Infragistics.Win.UltraWinToolbars;
using Allabex.Core;
using Allabex.Core.WinViews.Utils;
using Allabex.Core.Views.Events;
using Allabex.Mapi;
using Allabex.Smeta.Utils.Html.HtmlAgilityPack;
using TaskMgr = Allabex.TasksProvider.TaskProvider;
using Allabex.Utilities;
using Allabex.Core.Logging;
using System.Diagnostics;
using Allabex.Smeta.WinViews.Utils;
using Allabex.Core.Views;
using TheArtOfDev.HtmlRenderer.WinForms;
using System.Text.RegularExpressions;
using System.Drawing;
using Allabex.Core.ResourceProvider;
using Allabex.Core.Configuration;
using System.Collections.Generic;

namespace Allabex.Smeta.WinViews.Controls.HtmlProtocol
{
    public class ProtocolBrowser2 : UserControl
    {
        /// <summary>
        /// Created lazily by the ToolbarsManager getter and null until then, which ClearResources
        /// relies on.
        /// </summary>
        private UltraToolbarsManager m_toolbarsManager;
        /// <summary>
        /// Holds the HTML after ReplaceImages; saving, exporting and mailing all use this value,
        /// not the string the caller passed.
        /// </summary>
        private string m_content;
        /// <summary>
        /// Optional providers for GetMailSubject, GetMailBody and GetMailRecipient; a null or empty
        /// subject or body falls back to the defaults, while the recipient has no fallback.
        /// </summary>
        public Func<string> GetMailThemeFunc { get; set; }
        public Func<bool, string> GetMailBodyFunc { get; set; }
        public Func<string> GetMailRecipientFunc { get; set; }
        /// <summary>
        /// Last clicked link: the link text from the HtmlPanel, or the URL's LocalPath from the
        /// WebBrowser, set even when that navigation is then cancelled.
        /// </summary>
        public string Link { get; set; }
        /// <summary>
        /// When set, this receives every WebBrowser navigation, and the built-in allow, cancel and
        /// LINK_CLICKED logic is skipped entirely.
        /// </summary>
        public Action<WebBrowserNavigatingEventArgs> WebBrowserNavigating;

        #region Properties
        public virtual UltraToolbarsManager ToolbarsManager
        {
            get
            {
                // Built on first access outside the designer; later gets return the same manager
                // with its tools already created.
                if (m_toolbarsManager == null && !DesignMode)
                {
                    m_toolbarsManager = ToolbarUtils.CreateToolbarsManager(this);

                    ToolbarUtils.CreateSaveEntityTool(m_toolbarsManager, true);
                    m_toolbarsManager.CreatePrintTool(true);
                    CreateExcelMenu(m_toolbarsManager);
                    ToolbarUtils.CreateButtonTool(m_toolbarsManager, "WORD", "Открыть в MS Word", "word", true, false);
                    var mnuTool = ToolbarUtils.CreatePopupTool(m_toolbarsManager, "POST_MENU", "Отправить по почте...",
                        "email1", true);

                    ToolbarUtils.CreateButtonTool(m_toolbarsManager, "INTERNAL_POST", "Отправить через службу сообщений...", "message_send", false, false);
                    ToolbarUtils.CreateButtonTool(m_toolbarsManager, "EMAIL", "Отправить по почте", "email1", false, false);

                    // Both send tools are placed under the POST_MENU popup; clicking the popup
                    // itself also sends external mail, as ToolClick shows.
                    ToolbarUtils.AddTools(mnuTool, new [] { "INTERNAL_POST", "EMAIL" });

                    ToolbarUtils.CreateButtonTool(m_toolbarsManager, "VIEW", "Внешний вид", "view", true, true);

                    // The VIEW tool, which swaps the two panes, has its state tied to IsDebugMode.
                    m_toolbarsManager.SetEnable("VIEW", DesktopApplicationContext.Current.IsDebugMode, DesktopApplicationContext.Current.IsDebugMode);
                }
                return m_toolbarsManager;
            }
        }
        /// <summary>
        /// Called once while the toolbar is being built; an override can replace the single EXCEL
        /// button with its own Excel tools.
        /// </summary>
        public virtual void CreateExcelMenu(UltraToolbarsManager toolbarsManager)
        {
            ToolbarUtils.CreateButtonTool(toolbarsManager, "EXCEL", "Открыть в MS Excel", "excel", true, true);
        }

        /// <summary>
        /// Returns the processed content, with image references already rewritten to local file
        /// URLs.
        /// </summary>
        public string Html
        {
            get { return m_content; }
        }

        public BrowserSettings Settings
        {
            get;
            set;
        }
        #endregion

        #region Br
        /// <summary>
        /// AllowHyperLinkNavigation defaults to true; when it is false, unknown WebBrowser links
        /// are still cancelled but no LINK_CLICKED event is raised.
        /// </summary>
        public class BrowserSettings
        {
            public BrowserSettings()
            {
                AllowHyperLinkNavigation = true;
            }
            public bool AllowHyperLinkNavigation
            {
                get;
                set;
            }
        }
        #endregion

        #region Construct&Finalize
        public ProtocolBrowser2()
        {
            InitializeComponent();
        }
        #endregion

        #region Configure

        /// <summary>
        /// Meant to run once after construction: it resets Settings to defaults and subscribes the
        /// handlers, so a second call would subscribe them again and each click would be handled
        /// twice.
        /// </summary>
        public void Configure(string html)
        {
            Settings = new BrowserSettings();
            ToolbarsManager.Configure("Панель инструментов");
            ToolbarsManager.ToolClick += ToolbarsManager_ToolClick;
            WebBrowser.Navigating += WebBrowser_Navigating;
            HtmlRenderer.LinkClicked += HtmlRenderer_LinkClicked;
            // The HtmlPanel pane is expanded while content is set and collapsed afterwards,
            // leaving the WebBrowser pane visible; PRINT_LIST depends on that collapsed state.
            MainSplitContainer.Panel1Collapsed = false;
            SetHTML(html);
            MainSplitContainer.Panel1Collapsed = true;
        }

        private void HtmlRenderer_LinkClicked(object sender, TheArtOfDev.HtmlRenderer.Core.Entities.HtmlLinkClickedEventArgs e)
        {
            Link = e.Link;
            FireClickEvent(e.Link);
        }

        private void WebBrowser_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            Link = e.Url.LocalPath;

            if (WebBrowserNavigating != null)
            {
                WebBrowserNavigating(e);
                return;
            }

            if (e.Url.AbsoluteUri == "about:blank" || File.Exists(e.Url.AbsolutePath)) return;

            // Reached only when the path is not an existing file, so this cancels the navigation.
            e.Cancel = !File.Exists(e.Url.AbsolutePath);

            if (Settings != null && Settings.AllowHyperLinkNavigation && e.Url.Segments.Any())
                FireClickEvent(e.Url.Segments.Last());
        }

        /// <summary>
        /// Virtual so derived controls can route link clicks differently; the base version wraps
        /// the link in a LINK_CLICKED view event.
        /// </summary>
        public virtual void FireClickEvent(string hyperLink)
        {
            FireViewEvent(new ViewEventArgs<string, string>("LINK_CLICKED", hyperLink));
        }
        #endregion

        #region SetHTML
        public void SetHTML(string content)
        {
            SetHTML(content, null);
        }
        /// <summary>
        /// Content goes through ReplaceImages first. A null or empty result leaves the WebBrowser
        /// document as it was but is still assigned to the HtmlPanel.
        /// </summary>
        public void SetHTML(string content, BrowserSettings settings)
        {
            m_content = ReplaceImages(content);
            // A new temp .html file is written on each call; with content, it uses the encoding
            // HtmlAgilityPack reports for the parsed document.
            var tmpFile = Path.ChangeExtension(Path.GetTempFileName(), "html");
            if (!string.IsNullOrEmpty(m_content))
            {
                var doc = new HtmlDocument();
                doc.LoadHtml(m_content);
                File.WriteAllText(tmpFile, m_content, doc.Encoding);
            }
            else
                File.WriteAllText(tmpFile, m_content);

            if (!string.IsNullOrEmpty(m_content))
                WebBrowser.SetDocumentText(m_content);

            HtmlRenderer.Text = m_content;

            // A null settings argument keeps the current Settings object.
            if (settings != null)
                Settings = settings;
        }

        #endregion

        #region Работа с рисунками

        private const string IMAGE_FOLDER = "images";

        public static string ReplaceImages(string html)
        {
            if (!string.IsNullOrEmpty(html))
            {
                var regex = new Regex("[\"|']([\\w]+\\.png)[\"|']");
                foreach (Match match in regex.Matches(html))
                {
                    char delimeter = match.Value[0];
                    string fileName = match.Value.Trim(delimeter);
                    html = html.Replace(match.Value, string.Format("{1}file://localhost/{0}{1}", GetImagePath(fileName).Replace('\\','/'), delimeter));
                }
            }
            return html;
        }

        /// <summary>
        /// Copies the named resource image into the images folder under the application data path,
        /// creating the folder as needed, and returns that path; a failed save is only logged and
        /// the path is still returned.
        /// </summary>
        private static string GetImagePath(string imageName)
        {
            var targetDir = PathHelper.Combine(PartCombineStrategy.Default, Core.Utils.ApplicationPathHelper.ApplicationDataPath, IMAGE_FOLDER);
            targetDir.CreateDirectory();

            var newImg = PathHelper.Combine(PartCombineStrategy.Default, targetDir, imageName);

            var bitmap = ResourceProvider.LoadImage(imageName);

            try
            {
                bitmap.Save(newImg);
            }
            catch (Exception ex)
            {
                Loggers.Main.ErrorFormat("Не удалось сохранить изображение {0}, {1}", newImg, ex);
            }

            return newImg;
        }
        #endregion


        #region Обработка событий

        private void ToolbarsManager_ToolClick(object sender, ToolClickEventArgs e)
        {
            ToolClick(e.Tool.Key);
        }

        /// <summary>
        /// Virtual dispatcher for tool keys; unknown keys do nothing, so overrides can add tools
        /// and fall back to this version.
        /// </summary>
        public virtual void ToolClick(string toolKey)
        {
            {
                switch (toolKey)
                {
                    case "SAVE":
                        using (var saveFileDialog = new SaveFileDialog())
                        {
                            saveFileDialog.Filter = "HTML files|*.htm;*.html;*.shtml|All files (*.*)|*.*";
                            saveFileDialog.FilterIndex = 1;
                            saveFileDialog.RestoreDirectory = true;
                            
                            if (saveFileDialog.ShowDialog() == DialogResult.OK)
                            {
                                // Saves in the encoding of the browser's document, or in code page
                                // 1251 when no document is loaded.
                                var encoding = WebBrowser.Document != null
                                    ? Encoding.GetEncoding(WebBrowser.Document.Encoding)
                                    : Encoding.GetEncoding(1251);

                                File.WriteAllText(saveFileDialog.FileName, m_content, encoding);
                            }
                            saveFileDialog.Dispose();
                        }
                        break;
                    case "PRINT_LIST":
                        {
                            // Print preview runs only while the WebBrowser pane is the one shown.
                            if (MainSplitContainer.Panel1Collapsed)
                                WebBrowser.ShowPrintPreviewDialog();
                        }
                        break;
                    case "EXCEL":
                        // Excel and Word each receive a fresh UTF-8 temp copy of the content,
                        // passed with the /e switch.
                        Process.Start("excel", "/e \"" + SaveToFile(true) + "\"");
                        break;
                    case "WORD":
                        Process.Start("winword", "/e \"" + SaveToFile(true) + "\"");
                        break;
                    case "EMAIL":
                    // The popup key is handled as well, so clicking the mail menu itself sends
                    // external mail.
                    case "POST_MENU":
                        SendExternalMail();
                        break;
                    case "INTERNAL_POST":
                        SendInternalMail();
                        break;
                    case "VIEW":
                        
                        // Toggles which pane is visible, keeping one of the two collapsed.
                        if (MainSplitContainer.Panel1Collapsed)
                        {
                            MainSplitContainer.Panel1Collapsed = false;
                            MainSplitContainer.Panel2Collapsed = true;
                        }
                        else
                        {
                            MainSplitContainer.Panel1Collapsed = true;
                            MainSplitContainer.Panel2Collapsed = false;
                        }

                        break;
                }
            }
        }

        /// <summary>
        /// Every call writes a new temp .html file and returns its path; true forces UTF-8, and
        /// false uses GetEncoding.
        /// </summary>
        public string SaveToFile(bool setDefaultEncoding)
        {
            var encoding = setDefaultEncoding ? Encoding.UTF8 : GetEncoding();

            var tmpFile = Path.ChangeExtension(Path.GetTempFileName(), "html");
            File.WriteAllText(tmpFile, m_content, encoding);
            return tmpFile;
        }

        /// <summary>
        /// Matches the encoding the WebBrowser reports for its document, falling back to code page
        /// 1251.
        /// </summary>
        protected Encoding GetEncoding()
        {
            if (WebBrowser.Document != null)
                return Encoding.GetEncoding(WebBrowser.Document.Encoding);
            return Encoding.GetEncoding(1251);
        }

        #endregion

        #region События

        /// <summary>
        /// Without a CallHandler subscriber, the event is dropped.
        /// </summary>
        private void FireViewEvent(ViewEventArgs<string, string> eventArgs)
        {
            if (CallHandler != null)
                CallHandler(this, eventArgs);
        }

        public EventHandler CallHandler;
        #endregion

        #region Отправка почты

        /// <summary>
        /// Runs the registered MessageManager.Create task with the subject, an RTF body and a temp
        /// copy of the content in the browser's encoding as the attachment.
        /// </summary>
        private void SendInternalMail()
        {
            TaskMgr.Tasks["MessageManager.Create"].Execute(
                GetMailSubject(), 
                GetMailBody(true), 
                new List<string>{SaveToFile(false)});
        }

        /// <summary>
        /// Opens a MAPI compose window with a temp copy attached and a plain-text body; a recipient
        /// is added only if GetMailRecipient returns a non-empty value.
        /// </summary>
        public virtual void SendExternalMail()
		{
		    var mapiEmailSender = new MapiEmailSender();
            
            mapiEmailSender.AddAttachment(SaveToFile(false));

            string recipient = GetMailRecipient();
            if (!string.IsNullOrEmpty(recipient))
                mapiEmailSender.AddRecipientTo(recipient);

            mapiEmailSender.SendMailPopup(GetMailSubject(), GetMailBody(false));
		}

        /// <summary>
        /// A null or empty result from GetMailThemeFunc falls back to the fixed subject.
        /// </summary>
        public virtual string GetMailSubject()
        {
            if (GetMailThemeFunc != null)
            {
                var result = GetMailThemeFunc();
                if (!string.IsNullOrEmpty(result))
                    return result;
            }

            return "Протокол";
        }

		/// <summary>
		/// The default body names the app and its version, then database and user info when the
		/// project class is built (blank lines otherwise), then a note that the protocol is
		/// attached. For RTF, the text is loaded into a RichTextBox with the configured system font
		/// and its Rtf is returned.
		/// </summary>
		public virtual string GetMailBody(bool rtfFormat)
		{
            if (GetMailBodyFunc != null)
            {
                var result = GetMailBodyFunc(rtfFormat);
                if (!string.IsNullOrEmpty( result))
                    return result;
            }

			var sb = new StringBuilder();
            var projectClass = ApplicationContext.Current.ProjectClassBuilt ? ApplicationContext.Current.ProjectClass : null;
			sb.	AppendLine("Данное письмо сгенерировано программой " + ApplicationContext.Current.AppName + " " + ApplicationContext.Current.ProductVersion + ".").
				AppendLine().
                AppendLine(projectClass != null ? ApplicationContext.Current.GetDbInfo() : string.Empty).
                AppendLine(projectClass != null ? projectClass.UserInfo : string.Empty).
				AppendLine().
				AppendLine("Протокол приложен к письму.");

			if (!rtfFormat)
				return sb.ToString();

            var rtfEditor = new RichTextBox
			{
				Text = sb.ToString(),
				Font = CustomSettings<SystemSettings, PlatformConfigSection>.Config.Font
			};

			return rtfEditor.Rtf;
		}

        public virtual string GetMailRecipient()
        {
            return GetMailRecipientFunc == null ? null : GetMailRecipientFunc();
        }
		#endregion

        #region IDisposable Members

        /// <summary>
        /// Unsubscribes the handlers that Configure added; it reads the field rather than
        /// ToolbarsManager, so no toolbar is created just to be cleaned up.
        /// </summary>
        public void ClearResources()
        {
            WebBrowser.Navigating -= WebBrowser_Navigating;
            HtmlRenderer.LinkClicked -= HtmlRenderer_LinkClicked;
            if (m_toolbarsManager != null)
                m_toolbarsManager.ToolClick -= ToolbarsManager_ToolClick;
        }
        /// <summary>
        /// Handlers are detached before the designer components and the base control are disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                ClearResources();
            
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
