/*
 * Edits a list level as a numbered one. Format, Start and Alignment read and write the edited
 * level's properties directly, and a number converter is built for the current format.
 */
using System.Threading;
using CYMENEX.Office.NumberConverters;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Forms {
	#region SimpleNumberingListController
	public class SimpleNumberingListController : BulletedListFormController {
		public SimpleNumberingListController(ListLevelCollection<ListLevel> levels)
			: base(levels) {
		}
		public NumberingFormat Format { get { return EditedLevel.ListLevelProperties.Format; } set { EditedLevel.ListLevelProperties.Format = value; } }
		public int Start { get { return EditedLevel.ListLevelProperties.Start; } set { EditedLevel.ListLevelProperties.Start = value; } }
		public ListNumberAlignment Alignment { get { return EditedLevel.ListLevelProperties.Alignment; } set { EditedLevel.ListLevelProperties.Alignment = value; } }

		/// <summary>
		/// The language comes from the calling thread's UI culture, so the same format can produce
		/// different converters on different threads.
		/// </summary>
		public OrdinalBasedNumberConverter GetOrdinalNumberConverter() {
			return OrdinalBasedNumberConverter.CreateConverter(Format, CultureInfoToLanguageIdConverter.GetLanguageId(Thread.CurrentThread.CurrentUICulture));
		}
	}
	#endregion
}
