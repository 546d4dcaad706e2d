/*
 * Extension helpers for Infragistics combos and grids. Configure gives a combo borderless rows and
 * cells with immediate scrolling. FindRowByParam scans every non-group-by row for the first one
 * whose listed columns match the given values as trimmed strings.
 */
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Allabex.Smeta.WinViews.DrawFilters;

namespace Allabex.Smeta.WinViews.Utils
{
    /// <summary>
    /// Класс помощник для комбобоксов
    /// </summary>
    public static class ComboUtils
    {
        /// <summary>
        /// конфигурирование комбо бокса для отображения
        /// </summary>
        /// <param name="combo">Комбобокc</param>
        public static void Configure(this UltraCombo combo)
        {
            combo.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToLastItem;
            combo.DisplayLayout.ScrollStyle = ScrollStyle.Immediate;
            combo.DisplayLayout.Override.BorderStyleRow = UIElementBorderStyle.None;
            combo.DisplayLayout.Override.BorderStyleCell = UIElementBorderStyle.None;
            // The draw filter goes with the border style settings above to drop row borders from
            // drawing.
            combo.DrawFilter = new NoRowBordersDrawFilter();
        }
        /// <summary>
        /// определение строки по полям 
        /// </summary>
        /// <param name="layout">ссылка на грид</param>
        /// <param name="param"></param>
        /// <returns></returns>
        public static UltraGridRow FindRowByParam(this UltraGridLayout layout,string fileds, object[] param)
        {
            // Only the whole list is trimmed, so in "A, B" the second name keeps its leading
            // space. If the field count and value count differ, no search is made and null is
            // returned.
            string[] arrFileds = fileds.Trim().Split(',');
            if (arrFileds.Length != param.Length)
            {
                return null;
            }
            UltraGridRow row = null;

            foreach (UltraGridRow band1Row in layout.Rows.GetAllNonGroupByRows())
            {
                int i = 0;
                bool check = true;
                foreach (string str in arrFileds)
                {
                    // Cells and values are compared as trimmed text, so the number 5 matches "5 ".
                    // The first fully matching row wins; if none matches, the result is null.
                    string v1 = band1Row.GetCellValue(str).ToString().Trim();
                    string v2 = param[i].ToString().Trim();

                    if (v1 != v2)
                    {
                        check = false;
                        break;
                    }
                    i++;
                }
                if (check)
                {
                    row = band1Row;
                    break;
                }
            }
            return row;
        }  
    }
}
