/*
 * Holds the print size mode, which defaults to Normal, and reports each real change through
 * OnChanged with the property name and the old and new values.
 */
using CYMENEX.Utils.Controls;
using System.ComponentModel;

namespace CYMENEX.XtraTreeMap.Printing
{
    public class PrintOptions : BaseOptions
    {
        public PrintOptions() { }

        const PrintSizeMode DefaultSizeMode = PrintSizeMode.Normal;
        private PrintSizeMode sizeMode = DefaultSizeMode;
        [Description("Gets or sets the size mode that the Control uses by default to be printed.")]
        [DefaultValue(PrintSizeMode.Normal)]
        public PrintSizeMode SizeMode
        {
            get { return sizeMode; }
            set
            {
                if (sizeMode == value)
                    return;
                // The old value is captured before assignment so that OnChanged receives both
                // values.
                PrintSizeMode prev = SizeMode;
                sizeMode = value;
                OnChanged("SizeMode", prev, sizeMode);
            }
        }

        /// <summary>
        /// Returns fixed text rather than describing the current settings.
        /// </summary>
        public override string ToString()
        {
            return "(PrintOptions)";
        }
    }
}
