/*
 * Keeps named BrickStyle objects for printing, each built from an AppearanceObject plus border
 * settings. Add builds a style through Create and stores it under a name. The indexer looks styles
 * up by that name. Create reads colors, font and string format from the appearance when it is
 * called.
 */
using System.Collections;
using System.Drawing;
using CYMENEX.Drawing.Internal;
using CYMENEX.XtraPrinting;

namespace CYMENEX.Utils {
    public class BrickCache {
        Hashtable bricks;
        public BrickCache() {
            bricks = new Hashtable();
        }
        public BrickStyle this[string name] {
            get {
                // A missing name gives null from the Hashtable. An entry of another type gives
                // null through the as cast.
                return Bricks[name] as BrickStyle;
            }
        }
        protected Hashtable Bricks { get { return bricks; } }

        public void Add(string name, AppearanceObject appearance, BorderSide borderSide, Color borderColor, int borderWidth) {
            BrickStyle bs = Create(appearance, borderSide, borderColor, borderWidth);
            // Indexer assignment replaces an existing entry with the same name instead of throwing
            // as Hashtable.Add would.
            Bricks[name] = bs;
        }
        public void Add(string name, AppearanceObject appearance) {
            // Defaults to no border: BorderSide.None, Color.Transparent and width 1.
            Add(name, appearance, BorderSide.None, Color.Transparent, 1);
        }
        public void Clear() {
            Bricks.Clear();
        }
        public BrickStyle Create(AppearanceObject appearance, BorderSide borderSide, Color borderColor, int borderWidth) {
            // Only an unset color becomes gray; the Transparent passed by the short Add is not
            // Color.Empty and stays as is.
            if(borderColor == Color.Empty) borderColor = Color.Gray;
            return new BrickStyle(borderSide,
                borderWidth, borderColor, appearance.GetBackColor(), appearance.GetForeColor(),
                SystemDrawingConverter.CreateDXFont(appearance.GetFont()), new BrickStringFormat(appearance.GetDXStringFormat()));
        }
    }
}
