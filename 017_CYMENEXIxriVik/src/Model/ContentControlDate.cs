/*
 * Date picker content control holding an optional date, a private culture whose short date pattern
 * serves as the display format, a storage type and a calendar name. ReplaceDate stores a new date
 * and rewrites the text between the markers within one document update.
 */
namespace CYMENEX.IxriVik.Model {
	using System;
	using System.Globalization;

	#region ContentControlDate

	using CYMENEX.Utils.Serializing;
	using CYMENEX.IxriVik.Internal;


	public class ContentControlDate : ContentControlBase {

		public override ContentControlType Type {
			get { return ContentControlType.Date; }
		}

		#region Date
		public DateTime? Date { get; set; }

		#region Format
		/// <summary>
		/// Reads and writes the ShortDatePattern of this control's culture, so setting it changes
		/// that CultureInfo object.
		/// </summary>
		public string DateFormat {
			get { return culture.DateTimeFormat.ShortDatePattern; }
			set {
				if (DateFormat == value) return;
				culture.DateTimeFormat.ShortDatePattern = value;
			}
		}
		#endregion
		#region properties
		#region Culture
		CultureInfo culture;
		public CultureInfo Culture {
			get { return culture; }
			set {
				if (culture == value) return;
				culture = value;
			}
		}
		#endregion
		#region AddTimeZone
		public DateStorageType DateStorageFormat { get; set; }
		#endregion
		#region CalendarType
		public string CalendarType { get; set; }
		public static string DefaultDataPlaceholder = "Click or tap to enter a date.";
		#endregion
		#endregion

		/// <summary>
		/// The current culture is cloned because DateFormat writes into it, and a clone of a
		/// read-only culture is writable.
		/// </summary>
		public ContentControlDate(PieceTable pieceTable) : base(pieceTable) {
			culture = (CultureInfo)CultureInfo.CurrentCulture.Clone();
			DateStorageFormat = DateStorageType.DateTime;
			CalendarType = "gregorian";
		}
		#endregion
		public override void Visit(IContentControlExporterVisitor visitor) {
			visitor.Visit(this);
		}

		public override ContentControlBase Copy(DocumentModelCopyManager copyManager) {
			var contentControlDate = new ContentControlDate(copyManager.TargetPieceTable);
			copyManager.CopyContentControl(contentControlDate);
			CopyCore(contentControlDate);
			return contentControlDate;
		}
		protected override void CopyCore(ContentControlBase contentControlBase) {
			base.CopyCore(contentControlBase);
			var clone = (ContentControlDate)contentControlBase;
			clone.Date = Date;
			// Sets the format on the clone's own culture first. The next line then replaces that
			// culture with a separate copy of the source's culture, so source and copy do not
			// share one CultureInfo afterwards.
			clone.DateFormat = DateFormat;
			clone.Culture = (CultureInfo)Culture.Clone();
			clone.DateStorageFormat = DateStorageFormat;
			clone.CalendarType = CalendarType;
		}

		/// <summary>
		/// Inside BeginUpdate and EndUpdate, this stores the date, then replaces the text from just
		/// after the start marker to just before the end marker. With markers at 10 and 15,
		/// positions 11 to 14 (length 4) receive the date formatted with DateFormat.
		/// </summary>
		public void ReplaceDate(DateTime dateTime) {
			this.PieceTable.DocumentModel.BeginUpdate();
			this.PieceTable.SetDatepickerControlDate(this, dateTime);
			
			DocumentLogPosition start = this.PieceTable.GetRunLogPosition(this.StartRunIndex) + 1;
			DocumentLogPosition end = this.PieceTable.GetRunLogPosition(this.EndRunIndex) - 1;
			this.PieceTable.ReplaceText(start, (end - start) + 1, dateTime.ToString(this.DateFormat));
			this.PieceTable.DocumentModel.EndUpdate();
		}
	}
	#endregion
}
