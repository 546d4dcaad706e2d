/*
 * Applies a DXFont to runs and to the input position by handing it to
 * CharacterPropertiesFontAssignmentHelper.AssignFont. Both value readers return null, so this
 * modifier reports no current font.
 */
using CYMENEX.Drawing;
namespace CYMENEX.IxriVik.Model {
    public class RunFontModifier : RunPropertyModifier<DXFont> {
        public override void ModifyTextRun(TextRunBase run, RunIndex runIndex, DXFont value) {
            DocumentModel documentModel = run.Paragraph.DocumentModel;
            // AssignFont runs inside one history transaction of the paragraph's document model.
            // The finally block ends that transaction even if the assignment throws.
            documentModel.History.BeginTransaction();
            try {
                CharacterPropertiesFontAssignmentHelper.AssignFont(run.DocumentModel, run.CharacterProperties, value, true);
            }
            finally {
                documentModel.History.EndTransaction();
            }
        }
        public override DXFont GetRunPropertyValue(TextRunBase run) {
            return null;
        }
        public override void ModifyInputPosition(InputPosition pos, DXFont value) {
            CharacterFormattingBase info = pos.CharacterFormatting;
            // Only the position's own CharacterFormatting is passed to AssignFont, bracketed by
            // BeginUpdate and EndUpdate and closed in finally.
            info.BeginUpdate();
            try {
                CharacterPropertiesFontAssignmentHelper.AssignFont(pos.DocumentModel, info, value, true);
            }
            finally {
                info.EndUpdate();
            }
        }
        public override DXFont GetInputPositionPropertyValue(InputPosition pos) {
            return null;
        }
    }
}
