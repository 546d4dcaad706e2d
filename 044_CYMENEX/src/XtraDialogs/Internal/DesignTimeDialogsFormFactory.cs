/*
 * Static helpers that construct each of the four dialog form types. When settings are supplied,
 * they are pushed into the new form through its Initialize method. With null settings the form is
 * returned as its constructor built it. No reference is kept, so the returned form belongs to the
 * caller.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using CYMENEX.Dialogs.Core.ComponentModel;
using CYMENEX.Dialogs.Core.Model;
using CYMENEX.Dialogs.Core.Options;
using CYMENEX.XtraDialogs.DialogForms;
using CYMENEX.XtraEditors;

namespace CYMENEX.XtraDialogs.Internal
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static class DesignTimeDialogsFormFactory
    {
        public static BaseDialogForm CreateWideStyleFolderBrowserDialogForm(NewStyleFolderBrowserFormSettings settings = null)
        {
            var form = new NewStyleFolderBrowserForm();
            Initialize(form, settings);
            return form;
        }

        public static BaseDialogForm CreateCompactStyleFolderBrowserDialogForm(FolderBrowserFormSettings settings = null)
        {
            var form = new FolderBrowserForm();
            Initialize(form, settings);
            return form;
        }

        public static BaseDialogForm CreateSaveFileDialogForm(SaveFileDialogFormSettings settings = null)
        {
            var form = new SaveFileDialogForm();
            Initialize(form, settings);

            return form;
        }

        /// <summary>
        /// Unlike the other methods, this one takes the general FileDialogSettings type rather than
        /// a form-specific subclass.
        /// </summary>
        public static BaseDialogForm CreateOpenFileDialogForm(FileDialogSettings settings = null)
        {
            var form = new OpenFileDialogForm();
            Initialize(form, settings);

            return form;
        }

        private static void Initialize(BaseDialogForm form, BaseDialogSettings settings)
        {
            // form cannot be null here because it comes straight from new; the settings check is
            // what skips initialization when defaults are wanted.
            if (form != null && settings != null)
                form.Initialize(settings);
        }
    }
}
