/*
 * Wraps a print controller in the WinForms status-dialog controller. It finds that type by name at
 * run time and builds it through reflection, passing the given controller as the only constructor
 * argument.
 */
namespace CYMENEX.Pdf.Drawing.Printing
{
    using CYMENEX.Data.Internal;
    using CYMENEX.Data.Utils;
    using System;
    using System.Reflection;

    public static class PrintStatusDialogHelper
    {
        public static System.Drawing.Printing.PrintController CreatePrintControllerWithStatusDialog(System.Drawing.Printing.PrintController controller)
        {
            try
            {
                Type knownType = SafeTypeResolver.GetKnownType(FrameworkAssemblies.WinForms, "System.Windows.Forms.PrintControllerWithStatusDialog", false, null);
                return (System.Drawing.Printing.PrintController)Activator.CreateInstance(knownType, BindingFlags.Instance | BindingFlags.Public, null, new object[] { controller }, null);
            }
            catch
            {
                // Any failure to find or build the type returns null, so callers need a null
                // check.
                return null;
            }
        }
    }
}
