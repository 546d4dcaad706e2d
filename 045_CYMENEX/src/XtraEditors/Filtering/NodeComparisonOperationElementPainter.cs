/*
 * Painter that draws comparison operators as skin glyphs instead of text, choosing the glyph image
 * from the clause type.
 */
using System.Windows.Forms;

using CYMENEX.Skins;
using CYMENEX.Utils.Drawing;
using CYMENEX.Data.Filtering.Helpers;

namespace CYMENEX.XtraEditors.Filtering {
    public class NodeComparisonOperationElementPainter : NodeElementPainter {
        public NodeComparisonOperationElementPainter(ISkinProvider skinProvider) : base(skinProvider) { }

        public override bool CanDrawText(NodeElementType type) {
            return false;
        }

        protected override string GetBackgroundSkinElementName(NodeElementType elementType) {
            return CommonSkins.SkinFilterPanelComparisonGlyph;
        }

        /// <summary>
        /// Directional operators swap images in right-to-left mode, so the glyph is mirrored:
        /// Greater uses image 2 left to right but 3, the Less image, right to left. Equals, any
        /// type not listed, and arguments of another class all use image 0.
        /// </summary>
        protected override int CalcSkinImageIndex(NodeElementInfoArgs e) {
            NodeComparisonOperationElementInfoArgs opEArgs = e as NodeComparisonOperationElementInfoArgs;
            if(opEArgs != null) {
                switch(opEArgs.OperationType) {
                    case ClauseType.Equals:
                        return 0;
                    case ClauseType.DoesNotEqual:
                        return 1;
                    case ClauseType.Greater:
                        return !e.RightToLeft ? 2 : 3;
                    case ClauseType.Less:
                        return !e.RightToLeft ? 3 : 2;
                    case ClauseType.GreaterOrEqual:
                        return !e.RightToLeft ? 4 : 5;
                    case ClauseType.LessOrEqual:
                        return !e.RightToLeft ? 5 : 4;
                }
            }
            return 0;
        }
    }
}
