/*
 * Wraps a lookup column as header info and fixes its caption's text alignment once, in the
 * constructor. An explicit column alignment maps to the matching StringAlignment. Default gives
 * Far for numeric-format columns and Near otherwise, and a null column gives Near.
 */
namespace CYMENEX.XtraEditors.Popup {
    using System.Drawing;
    using CYMENEX.Utils;
	using CYMENEX.Utils.Drawing;
    using CYMENEX.Utils.Html;
    using CYMENEX.Utils.Svg;
    using CYMENEX.XtraEditors;
    using CYMENEX.XtraEditors.Controls;
    using CYMENEX.XtraEditors.Popup;
    public class LookUpColumnHeaderObjectInfoArgs : HeaderObjectInfoArgs {
		private LookUpColumnInfo column;
		private StringAlignment alignment;
		public LookUpColumnHeaderObjectInfoArgs(LookUpColumnInfo column) {
			this.column = column;
			// Alignment is computed only here, so later changes to the column's Alignment or
			// FormatType take effect only in a new instance.
			CalcHeaderAlignment();
		}
		public LookUpColumnInfo Column { get { return column; } }
        public StringAlignment Alignment { get { return alignment; } }
		void CalcHeaderAlignment() {
			if(Column == null) {
				alignment = StringAlignment.Near;
				return;
			}
			switch (Column.Alignment) { 
				case HorzAlignment.Far: alignment = StringAlignment.Far; break;
				case HorzAlignment.Near: alignment = StringAlignment.Near; break;
				case HorzAlignment.Center: alignment = StringAlignment.Center; break;
				case HorzAlignment.Default: 
					alignment = (Column.FormatType == FormatType.Numeric) ? StringAlignment.Far : StringAlignment.Near;
					break;
            }
		}
    }
}
