/*
 * Holds the non-visual logic behind message box and dialog forms. BindingAnalyzer resolves the
 * PropertyDescriptor behind a Windows Forms Binding and follows dotted member paths through child
 * properties. XtraMessageHelper converts MessageBox enums into dialog results, icons and
 * default-button indexes, decides whether the close button may be disabled, and reads and writes
 * per-message values under the current user's registry hive. BaseMessageLogic gives a form its
 * lifecycle handling: owner lookup, look and feel, caption, top-most state and an auto-close
 * timer. MessageBoxLogic adds the path of a load event, an optional skipped show, the dialog and
 * then a closed event, plus copying the message to the clipboard.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using CYMENEX.Utils;
using CYMENEX.LookAndFeel;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.Skins;
using CYMENEX.Utils.Text;
using CYMENEX.Utils.Drawing.Helpers;
using CYMENEX.XtraEditors.Popup;
using System.Threading;
using CYMENEX.Data;
using System.Linq;
using CYMENEX.Portable.Input;

namespace CYMENEX.XtraEditors.Internal {
    internal static class BindingAnalyzer {
        /// <summary>
        /// The binding field name is tried first on the item properties; only if that fails and the
        /// binding member contains a dot is the full member path walked, so "Customer.Name" can
        /// resolve through a Customer property's children.
        /// </summary>
        internal static PropertyDescriptor GetProperty(Binding binding) {
            if (binding != null) {
                PropertyDescriptorCollection itemProperties = GetProperties(binding);
                if (itemProperties != null) {
                    PropertyDescriptor itemProperty = itemProperties[binding.BindingMemberInfo.BindingField];
                    if (itemProperty == null) {
                        if (HasRootPath(binding.BindingMemberInfo.BindingMember)) {
                            itemProperty = GetProperty(binding.BindingMemberInfo.BindingMember, itemProperties);
                        }
                    }
                    return itemProperty;
                }
            }
            return null;
        }
        static PropertyDescriptorCollection GetProperties(Binding binding) {
            PropertyDescriptorCollection props = null;
            // Properties come from the first source that is available: the binding manager, then a
            // BindingSource's currency manager, then an ITypedList, and finally the row type
            // inferred from the data source's type.
            if (binding.BindingManagerBase != null) {
                props = binding.BindingManagerBase.GetItemProperties();
            }
            else if (binding.DataSource != null) {
                System.Windows.Forms.BindingSource bindingSource = binding.DataSource as System.Windows.Forms.BindingSource;
                if (bindingSource != null && bindingSource.CurrencyManager != null) {
                    props = bindingSource.CurrencyManager.GetItemProperties();
                }
                else {
                    ITypedList typedList = binding.DataSource as ITypedList;
                    if (typedList != null) {
                        try {
                            // An empty accessor list asks for top-level item properties; any
                            // exception from the typed list falls back to the type-based lookup.
                            props = typedList.GetItemProperties(EmptyArray<PropertyDescriptor>.Instance);
                        }
                        catch {
                            props = GetPropertiesByDataSourceType(binding.DataSource.GetType());
                        }
                    }
                    else {
                        props = GetPropertiesByDataSourceType(binding.DataSource.GetType());
                    }
                }
            }
            return props;
        }
        static PropertyDescriptorCollection GetPropertiesByDataSourceType(Type dataSourceType) {
            bool isColumnList = false;
            // Only the row type is used; the isColumnList flag is ignored.
            Type itemType = Data.Helpers.ListDataControllerHelper.GetRowType(dataSourceType, out isColumnList);
            if (itemType != null) {
                return TypeDescriptor.GetProperties(itemType);
            }
            return null;
        }
        static bool HasRootPath(string path) {
            if (string.IsNullOrEmpty(path))
                return false;
            // A dot at index 0 does not count, so ".Name" has no root path, while "A.B" does.
            return path.IndexOf('.') > 0;
        }
        /// <summary>
        /// Splits off the first segment and shortens the caller's path in place; "A.B.C" returns
        /// "A" and leaves path as "B.C". With no dot after index 0, it returns null and leaves path
        /// unchanged.
        /// </summary>
        static string GetRootPath(ref string path) {
            if (string.IsNullOrEmpty(path))
                return null;
            int i = path.IndexOf('.');
            if (i > 0) {
                string rootPath = path.Substring(0, i);
                path = path.Substring(i + 1);
                return rootPath;
            }
            return null;
        }
        /// <summary>
        /// Recurses one segment at a time; for "A.B.C" it finds A, then B among A's child
        /// properties, then C among B's, and returns null as soon as any segment is missing.
        /// </summary>
        static PropertyDescriptor GetProperty(string path, PropertyDescriptorCollection properties) {
            if (string.IsNullOrEmpty(path))
                return null;
            string rootPath = GetRootPath(ref path);
            if (!string.IsNullOrEmpty(rootPath)) {
                PropertyDescriptor rootProp = properties[rootPath];
                if (rootProp != null) {
                    return GetProperty(path, rootProp.GetChildProperties(null, null));
                }
                return null;
            }
            return properties[path];
        }
    }
    public class XtraMessageHelper {
        public static DialogResult[] MessageBoxButtonsToDialogResults(MessageBoxButtons buttons) {
            // Values that are not defined in the enum are rejected first; defined values that the
            // switch does not list reach the NotSupportedException in the default branch.
            if(!Enum.IsDefined(typeof(MessageBoxButtons), buttons)){
                throw new InvalidEnumArgumentException("buttons", (int)buttons, typeof(DialogResult));
			}
            // Array order is the button order, which MessageBoxDefaultButtonToInt indexes into.
            switch(buttons) {
                case MessageBoxButtons.OK:
                    return new DialogResult[] { DialogResult.OK };
                case MessageBoxButtons.OKCancel:
                    return new DialogResult[] { DialogResult.OK, DialogResult.Cancel };
                case MessageBoxButtons.AbortRetryIgnore:
                    return new DialogResult[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore };
                case MessageBoxButtons.RetryCancel:
                    return new DialogResult[] { DialogResult.Retry, DialogResult.Cancel };
                case MessageBoxButtons.YesNo:
                    return new DialogResult[] { DialogResult.Yes, DialogResult.No };
                case MessageBoxButtons.YesNoCancel:
                    return new DialogResult[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel };
                default:
                    throw new NotSupportedException("buttons");
			}
		}
        public static Icon MessageBoxIconToIcon(MessageBoxIcon mbIcon) {
            if(!Enum.IsDefined(typeof(MessageBoxIcon), mbIcon)){
                throw new InvalidEnumArgumentException("icon", (int)mbIcon, typeof(DialogResult));
			}
            // A non-null icon registered in XtraMessageBox.Icons overrides the system icon for
            // that kind.
            if(XtraMessageBox.Icons.ContainsKey(mbIcon)){
                Icon icon = XtraMessageBox.Icons[mbIcon];
                if(icon != null) {
					return icon;
				}
			}
            Icon msgIcon = GetAssociatedIcon(mbIcon);
            // On Vista or later, the system icon is passed through StockIconHelper; on earlier
            // systems it is returned as is.
            if (!NativeVista.IsVistaOrLater)
                return msgIcon;
            return StockIconHelper.GetWindows8AssociatedIcon(msgIcon);
		}
        internal static Icon GetAssociatedIcon(MessageBoxIcon icon) {
            // Enum aliases share values (Hand and Stop equal Error, Asterisk equals Information,
            // Warning equals Exclamation), so these cases cover every defined MessageBoxIcon.
            switch (icon) {
                case MessageBoxIcon.None:
                    return null;
				case MessageBoxIcon.Error:
                    return SystemIcons.Error;
				case MessageBoxIcon.Exclamation:
                    return SystemIcons.Exclamation;
				case MessageBoxIcon.Information:
                    return SystemIcons.Information;
				case MessageBoxIcon.Question:
                    return SystemIcons.Question;
                default:
                    throw new ArgumentException(null, "icon");
            }

        }
        /// <summary>
        /// Maps to a zero-based button index, so Button1 gives 0 and Button3 gives 2.
        /// </summary>
        public static int MessageBoxDefaultButtonToInt(MessageBoxDefaultButton defButton) {
            if(!Enum.IsDefined(typeof(MessageBoxDefaultButton), defButton)){
                throw new InvalidEnumArgumentException("defaultButton", (int)defButton, typeof(DialogResult));
			}
            switch(defButton) {
                case MessageBoxDefaultButton.Button1:
                    return 0;
                case MessageBoxDefaultButton.Button2:
                    return 1;
                case MessageBoxDefaultButton.Button3:
                    return 2;
                default:
                    throw new ArgumentException("defaultButton");
			}
		}
        internal static bool MessageBeep(uint val) {
            // Zero means no sound, and the native call is skipped.
            if(val == 0)
                return false;
            return Native.EditorsNativeMethods.MessageBeep(val);
		}
        /// <summary>
        /// The close button may be disabled only when no button returns Cancel and the buttons are
        /// not a lone OK; for example [OK] and [OK, Cancel] give false, [Yes, No] gives true, and
        /// an empty array gives true.
        /// </summary>
        internal static bool CanDisableCloseButton(DialogResult[] buttons) {
            if (Array.IndexOf(buttons, DialogResult.Cancel) > -1)
                return false;
            if (buttons.Length == 1 && Array.IndexOf(buttons, DialogResult.OK) > -1)
                return false;
            return true;
        }
        internal static bool CanUseNativeForm(XtraBaseArgs message) {
            // A custom look and feel rules out the native form; otherwise the answer is the same
            // as whether the close button can be disabled.
            if (message.GetLookAndFeel() != null)
                return false;
            return CanDisableCloseButton(message.Buttons);
        }
        static string GetRootPath(XtraMessageBoxArgs message) {
			// The message's own registry path is used when it has one, otherwise the global
			// XtraMessageBox path, each placed under "Software".
			return System.IO.Path.Combine("Software", message.HasRegistryPath ? message.RegistryPath : XtraMessageBox.RegistryPath);
        }
        static string GetMessagePath(XtraMessageBoxArgs message) {
			// Each message gets its own subkey named by its Id, for example Software\<root>\5 for
			// Id 5.
			return System.IO.Path.Combine(GetRootPath(message), Convert.ToString(message.Id));
        }
        internal static T ReadParameter<T>(XtraMessageBoxArgs message, string name, T defaultValue) {
            // Reads from the current user hive and falls back to defaultValue when the value is
            // not found.
            return Data.Utils.Registry.SafeRegistry.GetValue(Data.Utils.Registry.SafeRegistry.Hive.CurrentUser, GetMessagePath(message), name, defaultValue);
        }
        internal static void WriteParameter(XtraMessageBoxArgs message, string name, object value) {
            string path = GetMessagePath(message);
            Data.Utils.Registry.SafeRegistry.SetValue(Data.Utils.Registry.SafeRegistry.Hive.CurrentUser, path, name, value);
        }
    }
    public abstract class BaseMessageLogic {
        /// <summary>
        /// Stored as the base-args interface; the Form property casts the same object to XtraForm,
        /// so a client that is not an XtraForm fails there with an invalid cast.
        /// </summary>
        IMessageForm<XtraBaseArgs> client;
        public BaseMessageLogic(IMessageForm<XtraBaseArgs> client) {
            this.client = client;
        }
        protected IMessageForm<XtraBaseArgs> Client {
            get { return client; }
        }
        protected XtraForm Form {
            get { return (XtraForm)Client; }
        }
        public void OnLoad() {
            // Clears any wait cursor so the message does not open with a busy pointer.
            if (Form.UseWaitCursor)
                Form.UseWaitCursor = false;
        }
        public void OnShown(int messageBeep) {
            // A value of 0 plays no sound; the timer starts only after the form has been shown.
            XtraMessageHelper.MessageBeep((uint)messageBeep);
            // Activates the form only if it is visible and does not already hold focus, so that it
            // comes to the front.
            if (!Form.ContainsFocus && Form.Visible)
                Form.Activate();
            if (Client is ISupportAutoClose)
                ((ISupportAutoClose)Client).StartTimer();
        }
        public void OnClosing(CancelEventArgs e) {
            // A close that would end with DialogResult.Cancel is cancelled when the form has no
            // CancelButton, so the form stays open; the auto-close timer is stopped even in that
            // case.
            if (Form.CancelButton == null && Form.DialogResult == DialogResult.Cancel)
                e.Cancel = true;
            if (Client is ISupportAutoClose)
                ((ISupportAutoClose)Client).StopTimer();
        }
        public IWin32Window FindOwner(IWin32Window own) {
            // An explicit owner wins, otherwise one is guessed; the owner is dropped if its
            // control is hidden or if its form is hidden, minimized or at
            // ControlHelper.InvalidPoint.
            IWin32Window owner = own;
            if (owner == null)
                owner = XtraBaseForm.GuessOwner();
            if (owner != null) {
                Control c = owner as Control;
                if (c != null) {
                    if (!c.Visible)
                        owner = null;
                    else {
                        Form form = c.FindForm();
                        if (form != null) {
                            if (!form.Visible || form.WindowState == FormWindowState.Minimized || form.Location == ControlHelper.InvalidPoint)
                                owner = null;
                            if (owner != null) {
                                // A kept owner passes its right-to-left settings on to the message
                                // form.
                                Form.RightToLeft = form.RightToLeft;
#pragma warning disable CS0618 // Type or member is obsolete
                                Form.RightToLeftLayout = form.RightToLeftLayout;
#pragma warning restore CS0618 // Type or member is obsolete
                            }
                        }
                    }
                }
            }
            if (owner is CYMENEX.Utils.Menu.IDXPopupMenuForm) {
                Form[] frms = OpenFormsGuard.AllForms();
                // Searches from the end of the open forms list for the last form that is not a
                // popup menu; if every open form is a popup, the popup owner is kept.
                for (int i = frms.Length - 1; i >= 0; i--) {
                    if (frms[i] is CYMENEX.Utils.Menu.IDXPopupMenuForm)
                        continue;
                    owner = frms[i];
                    break;
                }
            }
            return owner;
        }
        public void SetLookAndFeel(XtraForm form, UserLookAndFeel style, bool allowCustomLookAndFeel) {
            // A given style is copied first; when a custom look is not allowed and the result is
            // not a skin, the form is reset to Office2003 if that is the default style, otherwise
            // to the default style.
            if (style != null)
                form.LookAndFeel.Assign(style);
            if (!allowCustomLookAndFeel && form.LookAndFeel.ActiveStyle != ActiveLookAndFeelStyle.Skin) {
                if (UserLookAndFeel.Default.ActiveStyle == ActiveLookAndFeelStyle.Office2003)
                    form.LookAndFeel.SetStyle(LookAndFeelStyle.Office2003, true, false, "");
                else
                    form.LookAndFeel.SetDefaultStyle();
            }
        }
        public void SetFormPreference(XtraForm form, string caption, bool allowHtmlText = false) {
            // Format tags are stripped for the accessible name and the plain title; the raw
            // caption is used only as HtmlText when HTML is allowed.
            string accessibleName = StringPainter.Default.RemoveFormat(caption);
            form.AccessibleName = accessibleName;
            if(allowHtmlText) {
                form.HtmlText = caption;
			} else {
                form.Text = accessibleName;
			}
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.MinimizeBox = false;
            form.MaximizeBox = false;
        }
        public bool IsMessageBoxFormNeedTopMost(IWin32Window owner) {
            // The priority is the active form's IsTopMost when it implements ISupportTopMost, then
            // the owner form's TopMost, then the active form's TopMost; a form that needs Invoke
            // on this thread gives false.
            if (System.Windows.Forms.Form.ActiveForm != null && System.Windows.Forms.Form.ActiveForm is ISupportTopMost)
                return ((ISupportTopMost)System.Windows.Forms.Form.ActiveForm).IsTopMost;
            Control c = owner as Control;
            if (c != null) {
                Form own = c.FindForm();
                if (own != null)
                    return own.TopMost;
            }
            Form activeForm = System.Windows.Forms.Form.ActiveForm;
            if (activeForm == null || activeForm.InvokeRequired) return false;
            return activeForm.TopMost;
        }
        public System.Windows.Forms.Timer CreateAutoCloseTimer(ISupportAutoClose client) {
            // Returns null for a non-positive delay, so callers must handle having no timer; the
            // timer is returned without being started.
            if (client.Delay <= 0) return null;
            // Whole seconds are rounded half to even: 3400 ms gives 3 ticks, 2500 ms gives 2, and
            // 600 ms gives 1, with the interval capped at 1000 ms (600 ms in that last case).
            int ticks = (int)Math.Round(client.Delay / 1000.0f);
            client.TimerTextUpdate(ticks);
            System.Windows.Forms.Timer motherTimer = new System.Windows.Forms.Timer();
            motherTimer.Interval = Math.Min(client.Delay, 1000);
            // The lambda captures ticks, so each Tick counts down one shared value and reports it
            // to the client.
            motherTimer.Tick += (a, b) => client.TimerTick(--ticks);
            return motherTimer;
        }
    }
    public class DialogLogic : BaseMessageLogic {
        /// <summary>
        /// The cast through object lets the compiler accept converting between generic interface
        /// types; at run time it succeeds only if the form also counts as an
        /// IMessageForm&lt;XtraBaseArgs&gt;.
        /// </summary>
        public DialogLogic(IMessageForm<XtraDialogArgs> form) : base((IMessageForm<XtraBaseArgs>)(object)form) { }
        protected new IMessageForm<XtraDialogArgs> Client { get { return (IMessageForm<XtraDialogArgs>)base.Client; } }
    }
    public class MessageBoxLogic : BaseMessageLogic {
        public MessageBoxLogic(IMessageForm<XtraMessageBoxArgs> form) : base((IMessageForm<XtraBaseArgs>)(object)form) { }
        protected new IMessageForm<XtraMessageBoxArgs> Client { get { return (IMessageForm<XtraMessageBoxArgs>)base.Client; } }
        /// <summary>
        /// Handlers of the load event can skip the dialog by setting Visible to false without
        /// Handled, and that call returns their DialogResult; otherwise the do-not-show-again box
        /// starts checked when Visible is false.
        /// </summary>
        public DialogResult LoadPrevDialogResultAndShowDialog(XtraMessageBoxArgs message, Func<XtraBaseArgs, DialogResult> showDialog) {
            Client.Message = message;
            XtraMessageBoxLoadArgs args = new XtraMessageBoxLoadArgs(Client.Message);
            Client.Message.RaiseLoad(Form, args);
            if (!args.Visible && !args.Handled) {
                return args.DialogResult;
            }
            ((ISupportDoNotShowAgainCheckBox)Form).SetDoNotShowAgainControlState(!args.Visible);
            XtraMessageBoxClosedArgs closedArgs = new XtraMessageBoxClosedArgs(Client.Message);
            // The closed args carry the shown result and whether the box was left unchecked, and
            // handlers of the closed event may replace the result that is returned.
            closedArgs.DialogResult = showDialog(message);
            closedArgs.Visible = !((ISupportDoNotShowAgainCheckBox)Client).GetDoNotShowAgainControlState();
            Client.Message.RaiseClosed(Client, closedArgs);
            return closedArgs.DialogResult;
        }
        public void ProcessCopyContent(Keys keyData) {
            if(IsCopyShortcut((int)keyData))
                CopyContent();
		}
        bool IsCopyShortcut(int keyData) {
            // Only an exact Ctrl+C or Ctrl+Insert matches; an extra modifier such as Shift changes
            // keyData and is not treated as copy.
            if(keyData == (int)(Keys.C | Keys.Control))
                return true;
            if(keyData == (int)(Keys.Control | Keys.Insert))
                return true;
            return false;
		}
        void CopyContent() {
            int processId;
            // Finds the process whose window has the clipboard open; a process id of 0 means none
            // does.
            CYMENEX.Utils.Drawing.Helpers.NativeMethods.GetWindowThreadProcessId(CYMENEX.Utils.Drawing.Helpers.NativeMethods.GetOpenClipboardWindow(), out processId);
            // Copying is skipped while another process holds the clipboard open.
            if (processId != 0 && !object.Equals(System.Diagnostics.Process.GetProcessById(processId), System.Diagnostics.Process.GetCurrentProcess()))
                return;
            try {
                // The first attempt runs on the current thread; if it throws, the copy is retried
                // on a new STA thread, and this method blocks until that thread finishes.
                CopyToClipboard(Client.Message.Caption, Client.Message.Text);
            }
            catch {
                System.Threading.Thread thread = new Thread(() => CopyToClipboard(Client.Message.Caption, Client.Message.Text));
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
                thread.Join();
            }
            finally {
                // The exclamation sound plays after either attempt, whether it succeeded or
                // failed, but not after the early return.
                System.Media.SystemSounds.Exclamation.Play();
            }
        }
        private void CopyToClipboard(string caption, string text) {
            // The clipboard text is the caption, a blank line, then the message text.
            DataObject data = new DataObject(caption + Environment.NewLine + Environment.NewLine + text);
            Data.Utils.SafeClipboardWin.Instance.SetDataObject(data.ToPortable(), true);
        }
    }
}
