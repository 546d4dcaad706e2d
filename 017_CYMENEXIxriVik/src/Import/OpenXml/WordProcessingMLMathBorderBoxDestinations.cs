/*
 * Leaf destinations for borderBox properties, one per on/off flag of a WpModel.BorderBox. Each is
 * built with the BorderBox it writes to and holds it in a readonly field. On open, each reads the
 * val attribute through Importer.GetWpSTOnOffValue with true as the default and assigns the result
 * to exactly one property. All six classes share this shape and differ only in which property they
 * write.
 */
using System.Xml;
using CYMENEX.IxriVik.Export.OpenXml;
using WpModel = CYMENEX.IxriVik.Model;
using CYMENEX.Office;
namespace CYMENEX.IxriVik.Import.OpenXml {
	#region HideLeftDestination
	/// <summary>
	/// Writes HideLeft on the given BorderBox. It is a LeafElementDestination, so the element's
	/// content has no handlers here.
	/// </summary>
	public class HideLeftDestination : LeafElementDestination {
		 readonly WpModel.BorderBox borderBoxMathObject;
		 public HideLeftDestination(WordProcessingMLBaseImporter importer, WpModel.BorderBox borderBoxMathObject)
			: base(importer) {
			this.borderBoxMathObject = borderBoxMathObject;
		}
		#region ProcessElementOpen
		public override void ProcessElementOpen(XmlReader reader) {
			// Passes true as the default, so an element with no val attribute still turns the flag
			// on.
			borderBoxMathObject.HideLeft = Importer.GetWpSTOnOffValue(reader, "val", true);
		}
		#endregion
	}
	#endregion
	#region HideRightDestination
	/// <summary>
	/// Writes HideRight on the given BorderBox from the element's val attribute.
	/// </summary>
	public class HideRightDestination : LeafElementDestination {
		 readonly WpModel.BorderBox borderBoxMathObject;
		 public HideRightDestination(WordProcessingMLBaseImporter importer, WpModel.BorderBox borderBoxMathObject)
			: base(importer) {
			this.borderBoxMathObject = borderBoxMathObject;
		}
		#region ProcessElementOpen
		public override void ProcessElementOpen(XmlReader reader) {
			borderBoxMathObject.HideRight = Importer.GetWpSTOnOffValue(reader, "val", true);
		}
		#endregion
	}
	#endregion
	#region StrikeBottomLeftTopRightDestination
	/// <summary>
	/// Writes StrikeBottomLeftTopRight on the given BorderBox from the element's val attribute.
	/// </summary>
	public class StrikeBottomLeftTopRightDestination : LeafElementDestination {
		 readonly WpModel.BorderBox borderBoxMathObject;
		 public StrikeBottomLeftTopRightDestination(WordProcessingMLBaseImporter importer, WpModel.BorderBox borderBoxMathObject)
			: base(importer) {
			this.borderBoxMathObject = borderBoxMathObject;
		}
		#region ProcessElementOpen
		public override void ProcessElementOpen(XmlReader reader) {
			borderBoxMathObject.StrikeBottomLeftTopRight = Importer.GetWpSTOnOffValue(reader, "val", true);
		}
		#endregion
	}
	#endregion
	#region StrikeHorizontalDestination
	/// <summary>
	/// Writes StrikeHorizontal on the given BorderBox from the element's val attribute.
	/// </summary>
	public class StrikeHorizontalDestination : LeafElementDestination {
		 readonly WpModel.BorderBox borderBoxMathObject;
		 public StrikeHorizontalDestination(WordProcessingMLBaseImporter importer, WpModel.BorderBox borderBoxMathObject)
			: base(importer) {
			this.borderBoxMathObject = borderBoxMathObject;
		}
		#region ProcessElementOpen
		public override void ProcessElementOpen(XmlReader reader) {
			borderBoxMathObject.StrikeHorizontal = Importer.GetWpSTOnOffValue(reader, "val", true);
		}
		#endregion
	}
	#endregion
	#region StrikeVerticalDestination
	/// <summary>
	/// Writes StrikeVertical on the given BorderBox from the element's val attribute.
	/// </summary>
	public class StrikeVerticalDestination : LeafElementDestination {
		 readonly WpModel.BorderBox borderBoxMathObject;
		 public StrikeVerticalDestination(WordProcessingMLBaseImporter importer, WpModel.BorderBox borderBoxMathObject)
			: base(importer) {
			this.borderBoxMathObject = borderBoxMathObject;
		}
		#region ProcessElementOpen
		public override void ProcessElementOpen(XmlReader reader) {
			borderBoxMathObject.StrikeVertical = Importer.GetWpSTOnOffValue(reader, "val", true);
		}
		#endregion
	}
	#endregion
	#region StrikeTopLeftBottomRightDestination
	/// <summary>
	/// Writes StrikeTopLeftBottomRight on the given BorderBox from the element's val attribute.
	/// </summary>
	public class StrikeTopLeftBottomRightDestination : LeafElementDestination {
		 readonly WpModel.BorderBox borderBoxMathObject;
		 public StrikeTopLeftBottomRightDestination(WordProcessingMLBaseImporter importer, WpModel.BorderBox borderBoxMathObject)
			: base(importer) {
			this.borderBoxMathObject = borderBoxMathObject;
		}
		#region ProcessElementOpen
		public override void ProcessElementOpen(XmlReader reader) {
			borderBoxMathObject.StrikeTopLeftBottomRight = Importer.GetWpSTOnOffValue(reader, "val", true);
		}
		#endregion
	}
	#endregion
}
