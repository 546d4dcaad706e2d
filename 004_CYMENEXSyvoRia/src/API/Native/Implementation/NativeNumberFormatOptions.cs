/*
 * Exposes a model number format to the spreadsheet chart API. It passes FormatCode,
 * FormatCodeLocal and IsSourceLinked straight through to the model's properties and runs
 * CheckValid before each read and write.
 */
namespace CYMENEX.SyvoRia.API.Native.Implementation {
    #region NativeNumberFormatOptions
    internal class NativeNumberFormatOptions : NativeObjectBase, CYMENEX.Spreadsheet.Charts.NumberFormatOptions {
        #region Fields
        readonly CYMENEX.SyvoRia.Model.NumberFormatOptions modelNumberFormat;
        #endregion

        public NativeNumberFormatOptions(CYMENEX.SyvoRia.Model.NumberFormatOptions modelNumberFormat) {
            this.modelNumberFormat = modelNumberFormat;
        }

        public string FormatCode {
            get {
                CheckValid();
                // FormatCode maps to NumberFormatCode, and this wrapper does no conversion between
                // it and the local code.
                return this.modelNumberFormat.NumberFormatCode;
            }
            set {
                CheckValid();
                this.modelNumberFormat.NumberFormatCode = value;
            }
        }

        public string FormatCodeLocal {
            get {
                CheckValid();
                return this.modelNumberFormat.NumberFormatCodeLocal;
            }
            set {
                CheckValid();
                // The local code is stored independently of FormatCode, so setting one here does
                // not touch the other.
                this.modelNumberFormat.NumberFormatCodeLocal = value;
            }
        }

        public bool IsSourceLinked {
            get {
                CheckValid();
                return this.modelNumberFormat.SourceLinked;
            }
            set {
                CheckValid();
                // IsSourceLinked maps directly onto the model's SourceLinked flag.
                this.modelNumberFormat.SourceLinked = value;
            }
        }
    }
    #endregion
}
