/*
 * Wraps integer codes in list items whose displayed text is a localized caption. One class does
 * this for watermark picture scales and one for the scope the watermark applies to. Each class
 * keeps its integer and looks it up in a static table of string ids whenever ToString is called.
 * It then passes the id to IxriVikLocalizer, so the text follows the localizer at the time of the
 * call rather than being cached. Only codes present in a table can be displayed; any other code
 * throws KeyNotFoundException from ToString.
 */
namespace CYMENEX.IxriVik.Forms {
    using System.Collections.Generic;
    using System.Text;
    using CYMENEX.IxriVik.Localization;
	#region PictureWatermarkScaleListBoxItem
	public class PictureWatermarkScaleListBoxItem {
		readonly int pictureWatermarkScaleItemScale;
		public PictureWatermarkScaleListBoxItem(int pictureWatermarkScaleItemScale) {
			this.pictureWatermarkScaleItemScale = pictureWatermarkScaleItemScale;
		}
		public int PictureWatermarkScaleItemScale { get { return pictureWatermarkScaleItemScale; } }
		#region Static Members
		/// <summary>
		/// Built once when the type is initialized; a duplicate key in CreateStringIdTable would
		/// make Add throw and the type would fail to initialize.
		/// </summary>
		static readonly Dictionary<int, IxriVikStringId> stringIdTable = CreateStringIdTable();
		#endregion
		#region Properties
		IxriVikStringId StringId { get { return stringIdTable[PictureWatermarkScaleItemScale]; } }
		#endregion
		/// <summary>
		/// Keys are the scale values, with 0 mapped to the automatic caption; new
		/// PictureWatermarkScaleListBoxItem(150).ToString() yields the localized text for
		/// Caption_WatermarkPictureScale150p.
		/// </summary>
		static Dictionary<int, IxriVikStringId> CreateStringIdTable() {
			Dictionary<int, IxriVikStringId> table = new Dictionary<int, IxriVikStringId>();
			table.Add(0, IxriVikStringId.Caption_WatermarkPictureScaleAuto);
			table.Add(500, IxriVikStringId.Caption_WatermarkPictureScale500p);
			table.Add(200, IxriVikStringId.Caption_WatermarkPictureScale200p);
			table.Add(150, IxriVikStringId.Caption_WatermarkPictureScale150p);
			table.Add(100, IxriVikStringId.Caption_WatermarkPictureScale100p);
			table.Add(50, IxriVikStringId.Caption_WatermarkPictureScale50p);
			return table;
		}
		public override string ToString() {
			return IxriVikLocalizer.GetString(StringId);
		}
	}
	#endregion
	#region ApplyToWatermarkListBoxItem
	public class ApplyToWatermarkListBoxItem {
		readonly int applyToWatermarkItemCount;
		public ApplyToWatermarkListBoxItem(int applyToWatermarkItemCount) {
			this.applyToWatermarkItemCount = applyToWatermarkItemCount;
		}
		public int ApplyToWatermarkItemCount { get { return applyToWatermarkItemCount; } }
		#region Static Members
		static readonly Dictionary<int, IxriVikStringId> stringIdTable = CreateStringIdTable();
		#endregion
		#region Properties
		IxriVikStringId StringId { get { return stringIdTable[ApplyToWatermarkItemCount]; } }
		#endregion
		/// <summary>
		/// Only 0 (whole document) and 1 (current section) are valid counts for this item.
		/// </summary>
		static Dictionary<int, IxriVikStringId> CreateStringIdTable() {
			Dictionary<int, IxriVikStringId> table = new Dictionary<int, IxriVikStringId>();
			table.Add(0, IxriVikStringId.Caption_WatermarkApplyToWholeDocument);
			table.Add(1, IxriVikStringId.Caption_WatermarkApplyToCurrentSection);
			return table;
		}
		public override string ToString() {
			return IxriVikLocalizer.GetString(StringId);
		}
	}
	#endregion
}
