using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using CYMENEX.Office;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.Office.Drawing;
#if !DXPORTABLE
#endif
namespace CYMENEX.SyvoRia.Import.OpenXml {
	#region DrawingTextSpacingValueDestination
	public class DrawingTextSpacingValueDestination : LeafElementDestination<SpreadsheetMLBaseImporter> {
		readonly DrawingTextSpacingInfo info;
		public DrawingTextSpacingValueDestination(SpreadsheetMLBaseImporter importer, DrawingTextSpacingInfo info) : base(importer) {
			this.info = info;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			string attributeValue = Importer.ReadAttribute(reader, "val");
			int val;
			if (attributeValue.EndsWith("%") && info.Type == DrawingTextSpacingValueType.Percent) {
				val = Importer.GetIntegerValue(attributeValue.Remove(attributeValue.Length - 1), NumberStyles.Integer, Int32.MinValue);
				val *= 1000;
			}
			else {
				val = Importer.GetIntegerValue(attributeValue, NumberStyles.Integer, Int32.MinValue);
			}
			if (info.Type == DrawingTextSpacingValueType.Percent)
				DrawingValueChecker.CheckTextSpacingPercentValue(val);
			if (info.Type == DrawingTextSpacingValueType.Points)
				DrawingValueChecker.CheckTextSpacingPointsValue(val);
			info.Value = val;
		}
	}
	#endregion
}
