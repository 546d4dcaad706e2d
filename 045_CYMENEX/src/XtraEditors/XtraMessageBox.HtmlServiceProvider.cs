/*
 * Supplies the HTML designer with what it needs to edit message box templates: the default
 * template from XtraMessageBox, the names of the fields a template can bind, and a live preview
 * control. The constructor first registers the message box HTML components. The preview is a
 * borderless panel that embeds a non-top-level HtmlMessageBoxForm filled with sample text, a
 * caption and a placeholder image. That form swallows element clicks, and its painter ignores
 * caption-button clicks and reports every non-client area as client area.
 */
using CYMENEX.XtraEditors.Internal;
using System;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.LookAndFeel;
using CYMENEX.Skins.XtraForm;
using CYMENEX.Utils;
using CYMENEX.Utils.Colors;
using CYMENEX.Utils.Html;
using CYMENEX.XtraEditors.Controls;

namespace CYMENEX.XtraEditors {
    public class XtraMessageBoxHtmlServiceProvider : ISupportDxHtmlPreviewControl, ISupportDefaultDxHtmlContent,
        IDxHtmlDesignerDataProvider {

        /// <summary>
        /// GetFields returns this static array itself, so every caller shares one instance. The
        /// buttons entry comes from HtmlMessageFormBasePainter.ButtonsName and is not a literal.
        /// </summary>
        static string[] fields = new string[] { "Icon", "Caption", "MessageText", "MessageIcon", "MessageTimerText", HtmlMessageFormBasePainter.ButtonsName, "MessageCheckBoxText", };

        public XtraMessageBoxHtmlServiceProvider()
        {
            HtmlMessageFormBase.RegisterMessageBoxHtmlComponents();
        }


        /// <summary>
        /// Returning null supplies no default styles, so only the template comes from
        /// XtraMessageBox.
        /// </summary>
        string ISupportDefaultDxHtmlContent.DefaultStyles { get { return null; } }
        string ISupportDefaultDxHtmlContent.DefaultTemplate { get { return XtraMessageBox.DefaultHtmlTemplate; } }


        IDxHtmlPreviewControl ISupportDxHtmlPreviewControl.CreatePreview() {
            return new MessageBoxHtmlPreviewContainer();
        }
        string[] IDxHtmlDesignerDataProvider.GetFields() {
            return fields;
        }
        object IDxHtmlDesignerDataProvider.GetHtmlImages() { return null; }

        sealed class MessageBoxHtmlPreviewContainer : PanelControl, IDxHtmlPreviewControl {
            MessageBoxHtmlPreviewForm preview;

            /// <summary>
            /// Reading Preview creates the form on first access. The form sets TopLevel to false in
            /// its constructor, which WinForms requires before a form can be added to another
            /// control's Controls collection. The sample args are built after the form exists
            /// because they read Preview.LookAndFeel.
            /// </summary>
            public MessageBoxHtmlPreviewContainer() {
                BorderStyle = BorderStyles.NoBorder;
                Controls.Add(Preview);
                Preview.Message = this.GetMessageBoxArgs();
                Preview.Show();
            }
            public object HtmlImages { get => Preview.HtmlImages; set => Preview.HtmlImages = value; }
            public HtmlTemplate HtmlTemplate { get => Preview.HtmlTemplate; }
            Control IDxHtmlPreviewControl.Control { get { return this; } }
            bool IDxHtmlPreviewControl.IsTemplateEditing { get; set; }
            DxHtmlHitInfo IDxHtmlPreviewControl.CalcHitInfo(Point location) {
                return Preview.FormPainter.CalcHitInfo(location);
            }
            /// <summary>
            /// Created lazily and then reused, so HtmlImages, HtmlTemplate and CalcHitInfo all act
            /// on the same form.
            /// </summary>
            MessageBoxHtmlPreviewForm Preview {
                get { return preview ?? (preview = new MessageBoxHtmlPreviewForm()); }
            }
            XtraMessageBoxArgs GetMessageBoxArgs() {
                // All the constructor arguments are null or zero, and then the text, caption and
                // image are set. The placeholder SVG is tinted with the skin's @DisabledText
                // color, resolved against the preview form's look and feel.
                var args = new XtraMessageBoxArgs((UserLookAndFeel)null, (IWin32Window)null, (string)null, (string)null, (DialogResult[])null, (System.Drawing.Icon)null, 0, DefaultBoolean.Default, MessageBeepSound.None);
                args.Text = "MessageBox Text";
                args.Caption = "MessageBox Preview";
                args.ImageOptions.SvgImage = CYMENEX.Utils.Html.Internal.DxHtmlPlaceholderImageHelper.GetPlaceholderImageBy(Skins.ColorCreator.Create("@DisabledText").GetDXSkinColor(Preview.LookAndFeel));
                return args;
            }

            class MessageBoxHtmlPreviewForm : HtmlMessageBoxForm {
                public MessageBoxHtmlPreviewForm()
                    : base() {
                    this.Text = "MessageBox Preview";
                    TopLevel = false;
                }
                protected override bool DesignModeCore { get { return true; } }

                protected override FormPainter CreateFormBorderPainter() {
                    return new PreviewHtmlFormPainter(this, LookAndFeel);
                }
                /// <summary>
                /// Left empty so that clicking template elements in the preview raises no events.
                /// </summary>
                protected override void RaiseHtmlElementMouseClick(DxHtmlElementMouseEventArgs args) {
                }
                class PreviewHtmlFormPainter : HtmlMessageBoxFormPainter {
                    public PreviewHtmlFormPainter(MessageBoxHtmlPreviewForm owner, UserLookAndFeel lf)
                        : base(owner, lf) {
                    }
                    /// <summary>
                    /// In Win32, hit-test result 1 is HTCLIENT. Mapping every nonzero result to it
                    /// makes the caption and borders act as client area, so the embedded preview
                    /// cannot be dragged or resized through its frame. A zero result is left as it
                    /// is.
                    /// </summary>
                    protected override void WMNCHitTest(ref Message msg) {
                        base.WMNCHitTest(ref msg);
                        if(msg.Result != IntPtr.Zero)
                            msg.Result = new IntPtr(1);
                    }
                    /// <summary>
                    /// Left empty so that caption buttons drawn in the preview do nothing when
                    /// clicked.
                    /// </summary>
                    protected override void OnClick(MouseEventArgs e, FormCaptionButtonAction kind) {
                    }
                }
            }

        }
    }
}
