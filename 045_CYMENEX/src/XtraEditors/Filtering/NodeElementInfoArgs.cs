/*
 * Drawing arguments for one filter element: the element type, text and string format, plus flags
 * that painters read, such as empty text, HTML drawing and a child element, and the content bounds
 * the painter fills in. The Create overloads take state, direction, emptiness and the HTML flag
 * from an element view info, or build bare arguments for measuring from just a type and,
 * optionally, a cache. A subclass adds the comparison operation so that operator glyphs can be
 * chosen.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

using CYMENEX.Data.Filtering.Helpers;
using CYMENEX.Skins;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;

namespace CYMENEX.XtraEditors.Filtering {
    public class NodeElementInfoArgs : CYMENEX.Utils.Drawing.StyleObjectInfoArgs {
        private readonly NodeElementType type;
        private readonly string text;
        private readonly StringFormat format;

        /// <summary>
        /// Bare arguments have no cache, empty bounds, empty text and the Normal state.
        /// </summary>
        public NodeElementInfoArgs(NodeElementType elementType) : this(null, Rectangle.Empty, ObjectState.Normal, elementType, string.Empty, null) {
        }

        public NodeElementInfoArgs(GraphicsCache cache, Rectangle bounds, ObjectState state, NodeElementType type, string text, StringFormat format)
            : base(cache, bounds, null, state) {
            this.type = type;
            this.text = text;
            this.format = format;
        }

        public NodeElementType Type {
            get { return type; }
        }
        public string Text {
            get { return text; }
        }
        public StringFormat Format {
            get { return format; }
        }
        public bool HasChildElement { get; set; }
        /// <summary>
        /// The painter sets this before drawing text; it is the area inside the skin's content
        /// margins.
        /// </summary>
        public Rectangle ContentBounds { get; set; }
        public bool IsEmptyText { get; set; }
        public bool AllowHtmlDraw { get; set; }

        public void ApplyForeColorAndFont(Color color, Font font) {
            // An empty color or a null font leaves the current appearance value unchanged, so
            // callers pass only what they want to override.
            if(!color.IsEmpty) Appearance.ForeColor = color;
            if(font != null) Appearance.Font = font;
        }
        public void ApplyForeColorAndFont(AppearanceDefault appDefault) {
            ApplyForeColorAndFont(appDefault.ForeColor, appDefault.Font);
        }

        public static NodeElementInfoArgs Create(FilterElementViewInfo elementViewInfo, GraphicsCache cache, Rectangle bounds, string text, StringFormat format) {
            // Emptiness is judged from the element type and the control's model.
            bool isEmpty = LabelInfoHelper.IsEmptyText(elementViewInfo.ElementType, text, elementViewInfo.OwnerControl.Model);
            bool rightToLeft = elementViewInfo.OwnerControl.FilterViewInfo.RightToLeft;
            // The state comes from the view info's CalcState, so overrides there decide which skin
            // image is drawn.
            ObjectState state = elementViewInfo.CalcState();
            return new NodeElementInfoArgs(cache, bounds, state, elementViewInfo.ElementType, text, format) { RightToLeft = rightToLeft, IsEmptyText = isEmpty, AllowHtmlDraw = elementViewInfo.AllowHtmlDraw };
        }
        public static NodeElementInfoArgs Create(NodeElementType elementType, GraphicsCache cache) {
            return new NodeElementInfoArgs(cache, Rectangle.Empty, ObjectState.Normal, elementType, string.Empty, null);
        }
        public static NodeElementInfoArgs Create(NodeElementType elementType) {
            return new NodeElementInfoArgs(elementType);
        }
    }
    public class NodeComparisonOperationElementInfoArgs : NodeElementInfoArgs {
        private readonly ClauseType operationType;
        public NodeComparisonOperationElementInfoArgs(ClauseType operationType, GraphicsCache cache, Rectangle bounds, ObjectState state, NodeElementType type, string text, StringFormat format)
            : base(cache, bounds, state, type, text, format) {
            this.operationType = operationType;
        }
        public ClauseType OperationType {
            get { return operationType; }
        }
        public static NodeComparisonOperationElementInfoArgs Create(ClauseType operationType, GraphicsCache cache, Rectangle bounds, ObjectState state, NodeElementType type, string text, StringFormat format, bool rightToLeft) {
            // Only the direction is set here; the empty-text and HTML flags keep their defaults.
            return new NodeComparisonOperationElementInfoArgs(operationType, cache, bounds, state, type, text, format) { RightToLeft = rightToLeft };
        }
    }
}
