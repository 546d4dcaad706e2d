/*
 * Turns on/off attributes of two leaf elements into bit-flag visibility values and hands each
 * value to a setter supplied by the caller. Series visibility combines connector lines, mean line,
 * mean marker, non-outliers and outliers. Data-label visibility combines series name, category
 * name and value. An absent attribute counts as off, and each element calls its setter once, on
 * open.
 */
using System;
using System.Xml;

using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.Office;

namespace CYMENEX.SyvoRia.Import.OpenXml {
	#region SeriesExVisibilityDestination
	public class SeriesExVisibilityDestination : LeafElementDestination<SpreadsheetMLBaseImporter> {
		readonly Action<int> setVisibility;
		public SeriesExVisibilityDestination(SpreadsheetMLBaseImporter importer, Action<int> setVisibility)
			: base(importer) {
			this.setVisibility = setVisibility;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			base.ProcessElementOpen(reader);
			// Starts from None and ORs in one flag for each attribute that is on. For example,
			// meanLine and outliers on give MeanLine | Outliers, which is cast to int for the
			// setter.
			ChartExElementVisibility visibility = ChartExElementVisibility.None;
			bool showConnectionLine = Importer.GetWpSTOnOffValue(reader, Tags.connectorLines, false);
			if (showConnectionLine)
				visibility |= ChartExElementVisibility.ConnectorLines;
			bool showMeanLine = Importer.GetWpSTOnOffValue(reader, Tags.meanLine, false);
			if (showMeanLine)
				visibility |= ChartExElementVisibility.MeanLine;
			bool showMeanMarker = Importer.GetWpSTOnOffValue(reader, Tags.meanMarker, false);
			if (showMeanMarker)
				visibility |= ChartExElementVisibility.MeanMarker;
			bool showNonOutliers = Importer.GetWpSTOnOffValue(reader, Tags.nonoutliers, false);
			if (showNonOutliers)
				visibility |= ChartExElementVisibility.NonOutliers;
			bool showOutliers = Importer.GetWpSTOnOffValue(reader, Tags.outliers, false);
			if (showOutliers)
				visibility |= ChartExElementVisibility.Outliers;
			setVisibility((int)visibility);
		}
	}
	#endregion
	#region DataLabelExVisibilityDestination
	public class DataLabelExVisibilityDestination : LeafElementDestination<SpreadsheetMLBaseImporter> {
		readonly Action<int> setVisibility;
		public DataLabelExVisibilityDestination(SpreadsheetMLBaseImporter importer, Action<int> setVisibility)
			: base(importer) {
			this.setVisibility = setVisibility;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			base.ProcessElementOpen(reader);
			// If all three attributes are absent or off, None is still passed to the setter.
			DataLabelVisibility visibility = DataLabelVisibility.None;
			bool showSeriesName = Importer.GetWpSTOnOffValue(reader, Tags.seriesName, false);
			if (showSeriesName)
				visibility |= DataLabelVisibility.SeriesName;
			bool showCategoryName = Importer.GetWpSTOnOffValue(reader, Tags.categoryName, false);
			if (showCategoryName)
				visibility |= DataLabelVisibility.CategoryName;
			bool showValue = Importer.GetWpSTOnOffValue(reader, Tags.value, false);
			if (showValue)
				visibility |= DataLabelVisibility.Value;
			setVisibility((int)visibility);
		}
	}
	#endregion
}
