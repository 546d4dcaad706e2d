/*
 * Each destination handles one child element of a checkbox form field's properties and writes its
 * val attribute into the CheckBoxPropertiesInfo given at construction, which the caller shares
 * among them. The checked element sets the current state, the default element sets the default
 * state, the size element switches to an exact size, and the size type element sets the size mode
 * from the raw integer, falling back to automatic when no value is read.
 */
using System;
using System.Xml;
using CYMENEX.IxriVik.Export.OpenXml;
using CYMENEX.Office;
using CYMENEX.Office.Model;
using CYMENEX.IxriVik.Model;
using CYMENEX.Office.IxriVik.Import.Html;
using CYMENEX.Drawing;
using CYMENEX.Utils;
using CYMENEX.IxriVik.API.Internal;
using CYMENEX.IxriVik.API.Internal.BackCompat;
using CYMENEX.IxriVik.API.Layout;
using CYMENEX.IxriVik.InlinePictures;

namespace CYMENEX.IxriVik.Import.OpenXml {
	#region CheckBoxPropertyCheckedDestination
	public class CheckBoxPropertyCheckedDestination : CheckBoxPropertyDestination {
		public CheckBoxPropertyCheckedDestination(WordProcessingMLBaseImporter importer, CheckBoxPropertiesInfo checkBoxProperties) : base(importer, checkBoxProperties) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			bool val = Importer.GetWpSTOnOffValue(reader, "val");
			CheckBoxProperties.CheckBoxState = val ? CYMENEX.IxriVik.API.Native.CheckBoxState.Checked : CYMENEX.IxriVik.API.Native.CheckBoxState.Unchecked;
		}
	}
	#endregion
	#region CheckBoxPropertyDefaultDestination
	public class CheckBoxPropertyDefaultDestination : CheckBoxPropertyDestination {
		public CheckBoxPropertyDefaultDestination(WordProcessingMLBaseImporter importer, CheckBoxPropertiesInfo checkBoxProperties)
			: base(importer, checkBoxProperties) {
		}
		public override void ProcessElementOpen(System.Xml.XmlReader reader) {
			// Unlike the checked element, the default state is kept as a plain boolean rather than
			// a CheckBoxState.
			CheckBoxProperties.DefaultState = Importer.GetWpSTOnOffValue(reader, "val");
		}
	}
	#endregion
	#region CheckBoxPropertySizeDestination
	public class CheckBoxPropertySizeDestination : CheckBoxPropertyDestination {
		public CheckBoxPropertySizeDestination(WordProcessingMLBaseImporter importer, CheckBoxPropertiesInfo checkBoxProperties) : base(importer, checkBoxProperties) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			// The default -1 marks a missing attribute; zero and negative sizes are ignored too,
			// leaving both size mode and size as they were.
			int val = Importer.GetWpSTIntegerValue(reader, "val", -1);
			if (val > 0) {
				CheckBoxProperties.SizeMode = CYMENEX.IxriVik.API.Native.CheckBoxSizeMode.Exact;
				CheckBoxProperties.Size = Math.Max(1, val);
			}
		}
	}
	#endregion
	#region CheckBoxPropertySizeTypeDestination
	public class CheckBoxPropertySizeTypeDestination : CheckBoxPropertyDestination {
		public CheckBoxPropertySizeTypeDestination(WordProcessingMLBaseImporter importer, CheckBoxPropertiesInfo checkBoxProperties) : base(importer, checkBoxProperties) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			// Int32.MinValue is the sentinel for no value read; any other integer is cast straight
			// to CheckBoxSizeMode.
			int val = Importer.GetIntegerValue(reader, "val", Int32.MinValue);
			if (val != Int32.MinValue)
				CheckBoxProperties.SizeMode = (CYMENEX.IxriVik.API.Native.CheckBoxSizeMode)val;
			else
				CheckBoxProperties.SizeMode = CYMENEX.IxriVik.API.Native.CheckBoxSizeMode.Auto;
		}
	}
	#endregion
}
