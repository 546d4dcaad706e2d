/*
 * Wraps a watermark text choice numbered 0 to 9 as a list box item; ToString maps the number
 * through a shared table to a string ID and asks the localizer for its text.
 */
using CYMENEX.IxriVik.Localization;
using System.Collections.Generic;

namespace CYMENEX.IxriVik.Forms {
	#region TextWatermarkListBoxItem
	public class TextWatermarkListBoxItem {
		static readonly Dictionary<int, IxriVikStringId> stringIdTable = CreateStringIdTable();
		readonly int textWatermarkItemCount;
		public TextWatermarkListBoxItem(int textWatermarkItemCount) {
			this.textWatermarkItemCount = textWatermarkItemCount;
		}
		public int TextWatermarkItemCount { get { return textWatermarkItemCount; } }
		IxriVikStringId StringId { 
			// Only keys 0 to 9 exist, so any other number given to the constructor throws
			// KeyNotFoundException when the item is displayed.
			get { return stringIdTable[TextWatermarkItemCount]; } 
		}
		static Dictionary<int, IxriVikStringId> CreateStringIdTable() {
			Dictionary<int, IxriVikStringId> result = new Dictionary<int, IxriVikStringId>();
			result.Add(0, IxriVikStringId.Caption_WatermarkTextAsap);
			result.Add(1, IxriVikStringId.Caption_WatermarkTextConfidential);
			result.Add(2, IxriVikStringId.Caption_WatermarkTextCopy);
			result.Add(3, IxriVikStringId.Caption_WatermarkTextDoNotCopy);
			result.Add(4, IxriVikStringId.Caption_WatermarkTextDraft);
			result.Add(5, IxriVikStringId.Caption_WatermarkTextOriginal);
			result.Add(6, IxriVikStringId.Caption_WatermarkTextPersonal);
			result.Add(7, IxriVikStringId.Caption_WatermarkTextSample);
			result.Add(8, IxriVikStringId.Caption_WatermarkTextTopSecret);
			result.Add(9, IxriVikStringId.Caption_WatermarkTextUrgent);
			return result;
		}
		public override string ToString() {
			// The text is looked up on every call, so the shown caption follows the localizer at
			// display time.
			return IxriVikLocalizer.GetString(StringId);
		}
	}
    #endregion
}
