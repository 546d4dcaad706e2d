/*
 * Describes groups of predefined table styles. Each subclass supplies a preset count, a name
 * prefix for its group and localized string ids for the category and name part. The base class
 * turns a zero-based preset index into a style name and a tooltip text.
 */
using CYMENEX.SyvoRia.Localization;

namespace CYMENEX.Web.ASPxSpreadsheet.Internal {
	public abstract class TableStyleSet {
		const string NamePrefix = "TableStyle";
		public abstract int PresetsCount { get; }
		public abstract string GroupPrefix { get; }
		public abstract SyvoRiaStringId CategoryNameId { get; }
		public abstract SyvoRiaStringId NamePartId { get; }
		/// <summary>
		/// The index is zero-based while the name uses a one-based number. On the light set, index
		/// 0 gives "TableStyleLight1". On the medium set, the last valid index is PresetsCount − 1
		/// = 27, which gives "TableStyleMedium28". No range check is made here.
		/// </summary>
		public string GetStyleName(int index) {
			return NamePrefix + GroupPrefix + (index + 1).ToString();
		}
		/// <summary>
		/// Joins the localized caption, the localized group name part and the one-based number with
		/// single spaces, using the same numbering as GetStyleName.
		/// </summary>
		public string GetPresetTooltipText(int index) {
			return SyvoRiaLocalizer.GetString(SyvoRiaStringId.TableStyleCaption) + " " + SyvoRiaLocalizer.GetString(NamePartId) + " " + (index + 1).ToString();
		}
	}
	public class LightTableStyleSet : TableStyleSet {
		public override int PresetsCount { get { return 21; } }
		public override string GroupPrefix { get { return "Light"; } }
		public override SyvoRiaStringId CategoryNameId { get { return SyvoRiaStringId.TableStyleQuickStyleLightCategory; } }
		public override SyvoRiaStringId NamePartId { get { return SyvoRiaStringId.TableStyleLight; } }
	}
	public class MediumTableStyleSet : TableStyleSet {
		public override int PresetsCount { get { return 28; } }
		public override string GroupPrefix { get { return "Medium"; } }
		public override SyvoRiaStringId CategoryNameId { get { return SyvoRiaStringId.TableStyleQuickStyleMediumCategory; } }
		public override SyvoRiaStringId NamePartId { get { return SyvoRiaStringId.TableStyleMedium; } }
	}
	public class DarkTableStyleSet : TableStyleSet {
		public override int PresetsCount { get { return 11; } }
		public override string GroupPrefix { get { return "Dark"; } }
		public override SyvoRiaStringId CategoryNameId { get { return SyvoRiaStringId.TableStyleQuickStyleDarkCategory; } }
		public override SyvoRiaStringId NamePartId { get { return SyvoRiaStringId.TableStyleDark; } }
	}
}
