/*
 * Shows a modal dialog that hosts a caller-supplied Control, with a caption and a row of result
 * buttons, and returns the DialogResult of the button that closed it. Every other public Show
 * overload fills in defaults for owner, caption, buttons, default button and the HTML flag, then
 * forwards along a chain that ends in Show(XtraDialogArgs). On the way, MessageBoxButtons and
 * MessageBoxDefaultButton values are turned by XtraMessageHelper into a DialogResult array and an
 * integer index. Show(XtraDialogArgs) then picks one of three form kinds for those args and runs
 * it. The static properties AllowCustomLookAndFeel, AllowHtmlText and ButtonsAlignment hold
 * settings shared by the whole process, and ButtonsAlignment starts as Right.
 */
using System;
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.XtraEditors.Internal;
using CYMENEX.LookAndFeel;
using CYMENEX.Skins.XtraForm;
using CYMENEX.XtraEditors.Controls;
using Font = System.Drawing.Font;
using Icon = System.Drawing.Icon;
using Point = System.Drawing.Point;
using System.ComponentModel;

namespace CYMENEX.XtraEditors {
    public static class XtraDialog {
        const string DefaultCaption = "";
        /// <summary>
        /// A null owner lets the overloads that take no owner still reach the owner-taking
        /// overloads, which pass it on unchanged into XtraDialogArgs.
        /// </summary>
        const IWin32Window DefaultOwner = null;
        const MessageBoxButtons DefaultButtons = MessageBoxButtons.OK;
        /// <summary>
        /// Button1 is the default-button value used whenever a caller gives none. It is turned into
        /// an integer index by MessageBoxDefaultButtonToInt before it reaches the args object.
        /// </summary>
        const MessageBoxDefaultButton DefaultDefButton = MessageBoxDefaultButton.Button1;

        /// <summary>
        /// Backing field for AllowCustomLookAndFeel. Because it is static, one value is shared by
        /// every dialog shown through this class.
        /// </summary>
        static bool _AllowCustomLookAndFeel;
        public static bool AllowCustomLookAndFeel {
            get { return _AllowCustomLookAndFeel; }
            set { _AllowCustomLookAndFeel = value; }
        }
        
        /// <summary>
        /// A static constructor runs before the class is first used, so ButtonsAlignment reads
        /// Right until someone changes it. Without it the auto-property would start at the enum's
        /// zero value, HorizontalAlignment.Left.
        /// </summary>
        static XtraDialog() {
            ButtonsAlignment = HorizontalAlignment.Right;
        }

        /// <summary>
        /// The checks run in a fixed order. Any non-empty HtmlTemplate selects the HTML form even
        /// if the args would also qualify for the native form. Only when the template is empty is
        /// CanUseNativeForm asked, and XtraDialogForm is the fallback when it says no. Reordering
        /// the checks would change which form a templated dialog gets.
        /// </summary>
        static IMessageForm<XtraDialogArgs> GetDialogForm(XtraDialogArgs message) {
            if (!message.HtmlTemplate.IsEmpty)
                return new HtmlDialogForm();

            if (XtraMessageHelper.CanUseNativeForm(message))
                return new NativeDialogForm();
            return new XtraDialogForm();
        }

        /// <summary>
        /// Every public overload ends here. The same args object both chooses the form kind and is
        /// handed to that form to display.
        /// </summary>
        public static DialogResult Show(XtraDialogArgs args) {
            IMessageForm<XtraDialogArgs> form = GetDialogForm(args);
            // The cast through as IDisposable yields null for a form type that does not implement
            // IDisposable, and a using block on null does nothing. Otherwise the form is disposed
            // once ShowMessageBoxDialog returns or throws, so a form object serves only one call.
            using (form as IDisposable) {
                return form.ShowMessageBoxDialog(args);
            }
        }

        /// <summary>
        /// The overloads without an owner pass DefaultOwner. Any argument a caller leaves out
        /// becomes an empty caption, an OK button only, or Button1 as the default button.
        /// </summary>
        public static DialogResult Show(Control content)
        {
            return Show(DefaultOwner, content, "", MessageBoxButtons.OK, MessageBoxDefaultButton.Button1);
        }
        public static DialogResult Show(IWin32Window owner, Control content)
        {
            return Show(owner, content, "", MessageBoxButtons.OK, MessageBoxDefaultButton.Button1);
        }
        public static DialogResult Show(Control content, string caption)
        {
            return Show(DefaultOwner, content, caption, MessageBoxButtons.OK, MessageBoxDefaultButton.Button1);
        }
        public static DialogResult Show(IWin32Window owner, Control content, string caption)
        {
            return Show(owner, content, caption, MessageBoxButtons.OK, MessageBoxDefaultButton.Button1);
        }
        public static DialogResult Show(Control content, string caption, MessageBoxButtons buttons)
        {
            return Show(DefaultOwner, content, caption, buttons, MessageBoxDefaultButton.Button1);
        }
        public static DialogResult Show(IWin32Window owner, Control content, string caption, MessageBoxButtons buttons)
        {
            return Show(owner, content, caption, buttons, MessageBoxDefaultButton.Button1);
        }
        public static DialogResult Show(Control content, string caption, MessageBoxButtons buttons, MessageBoxDefaultButton defaultButton)
        {
            return Show(DefaultOwner, content, caption, buttons, defaultButton);
        }
        /// <summary>
        /// This is where the MessageBoxButtons form of the call is converted into an explicit
        /// DialogResult array and an integer default-button index. All owner-only enum overloads
        /// pass through here, with a null look and feel added one step later.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, Control content, string caption, MessageBoxButtons buttons, MessageBoxDefaultButton defaultButton)
        {
            // The helper returns a DialogResult array for the button set and an index for the
            // default button. The cast to int matches the int parameter of the array-based
            // overload.
            return Show(owner, content, caption, XtraMessageHelper.MessageBoxButtonsToDialogResults(buttons), (int)XtraMessageHelper.MessageBoxDefaultButtonToInt(defaultButton));
        }
        /// <summary>
        /// The lookAndFeel overloads mirror the owner overloads but keep the caller's
        /// UserLookAndFeel all the way into the args. Those without an owner pass a literal null
        /// instead of DefaultOwner.
        /// </summary>
        public static DialogResult Show(UserLookAndFeel lookAndFeel, Control content)
        {
            return Show(lookAndFeel, null, content, "", MessageBoxButtons.OK, MessageBoxDefaultButton.Button1);
        }
        public static DialogResult Show(UserLookAndFeel lookAndFeel, IWin32Window owner, Control content)
        {
            return Show(lookAndFeel, owner, content, "", MessageBoxButtons.OK, MessageBoxDefaultButton.Button1);
        }
        public static DialogResult Show(UserLookAndFeel lookAndFeel, Control content, string caption)
        {
            return Show(lookAndFeel, null, content, caption, MessageBoxButtons.OK, MessageBoxDefaultButton.Button1);
        }
        public static DialogResult Show(UserLookAndFeel lookAndFeel, IWin32Window owner, Control content, string caption)
        {
            return Show(lookAndFeel, owner, content, caption, MessageBoxButtons.OK, MessageBoxDefaultButton.Button1);
        }
        public static DialogResult Show(UserLookAndFeel lookAndFeel, Control content, string caption, MessageBoxButtons buttons)
        {
            return Show(lookAndFeel, null, content, caption, buttons, MessageBoxDefaultButton.Button1);
        }
        public static DialogResult Show(UserLookAndFeel lookAndFeel, IWin32Window owner, Control content, string caption, MessageBoxButtons buttons)
        {
            return Show(lookAndFeel, owner, content, caption, buttons, MessageBoxDefaultButton.Button1);
        }
        public static DialogResult Show(UserLookAndFeel lookAndFeel, Control content, string caption, MessageBoxButtons buttons, MessageBoxDefaultButton defaultButton)
        {
            return Show(lookAndFeel, null, content, caption, buttons, defaultButton);
        }
        public static DialogResult Show(UserLookAndFeel lookAndFeel, IWin32Window owner, Control content, string caption, MessageBoxButtons buttons, MessageBoxDefaultButton defaultButton)
        {
            // This is the conversion step for the lookAndFeel enum overloads, and it works the
            // same way as the owner-only version.
            return Show(lookAndFeel, owner, content, caption, XtraMessageHelper.MessageBoxButtonsToDialogResults(buttons), (int)XtraMessageHelper.MessageBoxDefaultButtonToInt(defaultButton));
        }
        /// <summary>
        /// Caller-built button arrays and indexes are passed through unchanged.
        /// DefaultBoolean.Default is supplied for the per-call HTML flag.
        /// </summary>
        public static DialogResult Show(UserLookAndFeel lookAndFeel, IWin32Window owner, Control content, string caption, DialogResult[] buttons, int defaultButton)
        {
            return Show(lookAndFeel, owner, content, caption, buttons, defaultButton, DefaultBoolean.Default);
        }
        /// <summary>
        /// Supplies a null lookAndFeel so that the owner-only path joins the same final overload as
        /// the lookAndFeel path.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, Control content, string caption, DialogResult[] buttons, int defaultButton)
        {
            return Show(null, owner, content, caption, buttons, defaultButton, DefaultBoolean.Default);
        }


        /// <summary>
        /// A static switch, separate from the per-call DefaultBoolean allowHtmlText parameter that
        /// the hidden overloads below forward into the args.
        /// </summary>
        public static bool AllowHtmlText {
            get { return allowHtmlText; }
            set { allowHtmlText = value; }
        }
        /// <summary>
        /// Auto-property whose starting value Right is set by the static constructor.
        /// </summary>
        public static System.Windows.Forms.HorizontalAlignment ButtonsAlignment { get; set; }
        static bool allowHtmlText;

        /// <summary>
        /// The hidden overloads stay callable but are kept out of property grids and editor
        /// completion. Each one is the same as its visible counterpart, except that it forwards the
        /// caller's allowHtmlText instead of DefaultBoolean.Default.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), ]
        public static DialogResult Show(Control content, DefaultBoolean allowHtmlText)
        {
            return Show(DefaultOwner, content, "", MessageBoxButtons.OK, MessageBoxDefaultButton.Button1, allowHtmlText);
        }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), ]
        public static DialogResult Show(IWin32Window owner, Control content, DefaultBoolean allowHtmlText)
        {
            return Show(owner, content, "", MessageBoxButtons.OK, MessageBoxDefaultButton.Button1, allowHtmlText);
        }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), ]
        public static DialogResult Show(Control content, string caption, DefaultBoolean allowHtmlText)
        {
            return Show(DefaultOwner, content, caption, MessageBoxButtons.OK, MessageBoxDefaultButton.Button1, allowHtmlText);
        }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), ]
        public static DialogResult Show(IWin32Window owner, Control content, string caption, DefaultBoolean allowHtmlText)
        {
            return Show(owner, content, caption, MessageBoxButtons.OK, MessageBoxDefaultButton.Button1, allowHtmlText);
        }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), ]
        public static DialogResult Show(Control content, string caption, MessageBoxButtons buttons, DefaultBoolean allowHtmlText)
        {
            return Show(DefaultOwner, content, caption, buttons, MessageBoxDefaultButton.Button1, allowHtmlText);
        }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), ]
        public static DialogResult Show(IWin32Window owner, Control content, string caption, MessageBoxButtons buttons, DefaultBoolean allowHtmlText)
        {
            return Show(owner, content, caption, buttons, MessageBoxDefaultButton.Button1, allowHtmlText);
        }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), ]
        public static DialogResult Show(Control content, string caption, MessageBoxButtons buttons, MessageBoxDefaultButton defaultButton, DefaultBoolean allowHtmlText)
        {
            return Show(DefaultOwner, content, caption, buttons, defaultButton, allowHtmlText);
        }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), ]
        public static DialogResult Show(IWin32Window owner, Control content, string caption, MessageBoxButtons buttons, MessageBoxDefaultButton defaultButton, DefaultBoolean allowHtmlText)
        {
            // This is the conversion step for the hidden owner overloads. It keeps allowHtmlText
            // and goes on to the array-based hidden overload, which adds a null lookAndFeel.
            return Show(owner, content, caption, XtraMessageHelper.MessageBoxButtonsToDialogResults(buttons), (int)XtraMessageHelper.MessageBoxDefaultButtonToInt(defaultButton), allowHtmlText);
        }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), ]
        public static DialogResult Show(UserLookAndFeel lookAndFeel, Control content, DefaultBoolean allowHtmlText)
        {
            return Show(lookAndFeel, null, content, "", MessageBoxButtons.OK, MessageBoxDefaultButton.Button1, allowHtmlText);
        }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), ]
        public static DialogResult Show(UserLookAndFeel lookAndFeel, IWin32Window owner, Control content, DefaultBoolean allowHtmlText)
        {
            return Show(lookAndFeel, owner, content, "", MessageBoxButtons.OK, MessageBoxDefaultButton.Button1, allowHtmlText);
        }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), ]
        public static DialogResult Show(UserLookAndFeel lookAndFeel, Control content, string caption, DefaultBoolean allowHtmlText)
        {
            return Show(lookAndFeel, null, content, caption, MessageBoxButtons.OK, MessageBoxDefaultButton.Button1, allowHtmlText);
        }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), ]
        public static DialogResult Show(UserLookAndFeel lookAndFeel, IWin32Window owner, Control content, string caption, DefaultBoolean allowHtmlText)
        {
            return Show(lookAndFeel, owner, content, caption, MessageBoxButtons.OK, MessageBoxDefaultButton.Button1, allowHtmlText);
        }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), ]
        public static DialogResult Show(UserLookAndFeel lookAndFeel, Control content, string caption, MessageBoxButtons buttons, DefaultBoolean allowHtmlText)
        {
            return Show(lookAndFeel, null, content, caption, buttons, MessageBoxDefaultButton.Button1, allowHtmlText);
        }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), ]
        public static DialogResult Show(UserLookAndFeel lookAndFeel, IWin32Window owner, Control content, string caption, MessageBoxButtons buttons, DefaultBoolean allowHtmlText)
        {
            return Show(lookAndFeel, owner, content, caption, buttons, MessageBoxDefaultButton.Button1, allowHtmlText);
        }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), ]
        public static DialogResult Show(UserLookAndFeel lookAndFeel, Control content, string caption, MessageBoxButtons buttons, MessageBoxDefaultButton defaultButton, DefaultBoolean allowHtmlText)
        {
            return Show(lookAndFeel, null, content, caption, buttons, defaultButton, allowHtmlText);
        }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), ]
        public static DialogResult Show(UserLookAndFeel lookAndFeel, IWin32Window owner, Control content, string caption, MessageBoxButtons buttons, MessageBoxDefaultButton defaultButton, DefaultBoolean allowHtmlText)
        {
            // This is the conversion step for the hidden lookAndFeel overloads. It passes
            // allowHtmlText through to the final overload below.
            return Show(lookAndFeel, owner, content, caption, XtraMessageHelper.MessageBoxButtonsToDialogResults(buttons), (int)XtraMessageHelper.MessageBoxDefaultButtonToInt(defaultButton), allowHtmlText);
        }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), ]
        public static DialogResult Show(IWin32Window owner, Control content, string caption, DialogResult[] buttons, int defaultButton, DefaultBoolean allowHtmlText)
        {
            return Show(null, owner, content, caption, buttons, defaultButton, allowHtmlText);
        }
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), ]
        public static DialogResult Show(UserLookAndFeel lookAndFeel, IWin32Window owner, Control content, string caption, DialogResult[] buttons, int defaultButton, DefaultBoolean allowHtmlText)
        {
            // The final overload packs every argument into XtraDialogArgs, asks for
            // MessageBeepSound.None so that no beep is requested, and goes through the
            // form-selecting Show.
            return XtraDialog.Show(new XtraDialogArgs(lookAndFeel, owner, content, caption, buttons, defaultButton, allowHtmlText, MessageBeepSound.None));
        }
    }
}
