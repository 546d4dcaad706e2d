/*
 * Wraps a model chart marker. It inherits shape formatting from NativeShapeFormat, which is built
 * over the marker's ShapeProperties, and adds the symbol and size, both read and written straight
 * through on the model after CheckValid.
 */
namespace CYMENEX.SyvoRia.API.Native.Implementation {
    #region NativeMarker
    internal class NativeMarker : NativeShapeFormat, CYMENEX.Spreadsheet.Charts.Marker {
        readonly CYMENEX.SyvoRia.Model.Marker modelMarker;

        /// <summary>
        /// modelMarker must not be null, because its ShapeProperties is dereferenced in the base
        /// call before the field is set.
        /// </summary>
        public NativeMarker(CYMENEX.SyvoRia.Model.Marker modelMarker, NativeWorkbook nativeWorkbook) 
            : base(modelMarker.ShapeProperties, nativeWorkbook) {
            this.modelMarker = modelMarker;
        }
        public CYMENEX.Spreadsheet.Charts.MarkerStyle Symbol {
            get {
                CheckValid();
                return (CYMENEX.Spreadsheet.Charts.MarkerStyle)this.modelMarker.Symbol;
            }
            set {
                CheckValid();
                // The style is cast by numeric value, so the API and model MarkerStyle enums must
                // keep matching values.
                this.modelMarker.Symbol = (CYMENEX.SyvoRia.Model.MarkerStyle)value;
            }
        }

        public int Size {
            get {
                CheckValid();
                return this.modelMarker.Size;
            }
            set {
                CheckValid();
                // Size is passed to the model as given, with no range check in this wrapper.
                this.modelMarker.Size = value;
            }
        }
    }
    #endregion
}
