/*
 * Gives LayoutItemButton its view info, which keeps the base default appearance and replaces only
 * its back color with the system Control color resolved through GetSystemColor.
 */
using CYMENEX.Utils;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.ViewInfo;

namespace CYMENEX.XtraReports.Native
{
    internal class LayoutItemButtonViewInfo : SimpleButtonViewInfo
    {
        public LayoutItemButtonViewInfo(SimpleButton owner)
            : base(owner)
        {
        }

        protected override AppearanceDefault CreateDefaultAppearance()
        {
            var defaultAppearance = base.CreateDefaultAppearance();
            defaultAppearance.BackColor = GetSystemColor(System.Drawing.SystemColors.Control);
            return defaultAppearance;
        }
    }
}
