/*
 * Variant of the floating-table strategy that lays out the first table part on the next page
 * instead of the current one. The origin Y and preferred Y both come from the top of the first
 * column computed for the current section's page client bounds. The calculator's top offset is the
 * client-bounds top, box page indexes are shifted by one, and ValidateY leaves Y unchanged.
 */
namespace CYMENEX.IxriVik.Layout.Engine {
    using System.Linq;
    using CYMENEX.IxriVik.Layout;
    using CYMENEX.IxriVik.Model;

    public class StartFromNextPageFloatingTableFormatterStrategy : StartFromCurrentPageFloatingTableFormatterStrategy {
        public StartFromNextPageFloatingTableFormatterStrategy(ParagraphFormatter parentFormatter)
            : base(parentFormatter) {
        }
        protected override FloatingTableSite FirstPageSite { get { return FloatingTableSite.NewPage; } }

        PageCollection Pages { get { return Controller.DocumentLayout.Pages; } }

        /// <summary>
        /// Top of the page client bounds for the current section, used as the calculator's origin
        /// Y.
        /// </summary>
        protected override int TopOffset { get { return ParentFormatter.PageController.CalculatePageClientBounds(ParentFormatter.PageAreaController.PageController.CurrentSection).Y; } }

        protected override int GetOriginY() {
            return GetSecondPageY();
        }

        protected override int GetPreferredY() {
            return GetSecondPageY();
        }

        protected override int GetFloatingTableBoxPageIndex(Page page) {
            // Boxes belong to the page after the parent's last page, hence the extra 1.
            return base.GetFloatingTableBoxPageIndex(page) + 1;
        }
        
        /// <summary>
        /// With DoNotBreakWrappedTables set, any height fits, even when the parent column is not
        /// empty.
        /// </summary>
        public override bool IsTablePartFitted(int tablePartHeight) {
            if(ParentFormatter.DocumentModel.CompatibilitySettings.DoNotBreakWrappedTables)
                return true;
            return base.IsTablePartFitted(tablePartHeight);
        }

        /// <summary>
        /// Y of the first column that the column controller builds from the current section's page
        /// client bounds.
        /// </summary>
        int GetSecondPageY() {
            Section section = ParentFormatter.PageAreaController.PageController.CurrentSection;
            return ParentFormatter.ColumnController.CreateColumnBoundsCore(section, ParentFormatter.PageController.CalculatePageClientBounds(section)).First().Y;
        }

        /// <summary>
        /// The rows controller is not asked to move the current row, so the computed Y is used as
        /// is.
        /// </summary>
        protected override int ValidateY(int tableWidth, int tableHeight, int y) {
            return y;
        }
    }
}
