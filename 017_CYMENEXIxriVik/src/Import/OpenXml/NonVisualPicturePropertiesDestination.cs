/*
 * Reads the picture non-visual properties element into a NonVisualPictureProperties object. The
 * preferRelativeResize attribute is stored on open, and a picLocks child goes to a
 * PictureLockingDestination bound to the object's Locks.
 */
using CYMENEX.Office;
using CYMENEX.Office.Import.OpenXml;
using CYMENEX.Utils;
namespace CYMENEX.IxriVik.Import.OpenXml {
	#region NonVisualPicturePropertiesDestination
	public class NonVisualPicturePropertiesDestination : ElementDestination {
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		readonly IxriVik.Model.NonVisualPictureProperties nonVisualPictureProperties;
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("picLocks", new ElementHandler(OnPictureLocks));
			return result;
		}
		public NonVisualPicturePropertiesDestination(WordProcessingMLBaseImporter importer, IxriVik.Model.NonVisualPictureProperties nonVisualPictureProperties)
			: base(importer) {
			// A null target is rejected up front, since both ProcessElementOpen and the picLocks
			// handler dereference it.
			Guard.ArgumentNotNull(nonVisualPictureProperties, "nonVisualPictureProperties");
			this.nonVisualPictureProperties = nonVisualPictureProperties;
		}
		#region Properties
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		protected IxriVik.Model.NonVisualPictureProperties NonVisualPictureProperties { get { return nonVisualPictureProperties; } }
		#endregion
		public override void ProcessElementOpen(System.Xml.XmlReader reader) {
			// Unlike txBox, this value is always assigned: a missing attribute yields true, so the
			// property ends up true unless the element explicitly turns it off.
			nonVisualPictureProperties.PreferRelativeResize = Importer.GetOnOffValue(reader, "preferRelativeResize", true);
		}
		/// <summary>
		/// Static handlers reach the live instance through the top of the importer's destination
		/// stack.
		/// </summary>
		static NonVisualPicturePropertiesDestination GetThis(WordProcessingMLBaseImporter importer) {
			return (NonVisualPicturePropertiesDestination)importer.PeekDestination();
		}
		static Destination OnPictureLocks(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
			return new PictureLockingDestination(importer, GetThis(importer).NonVisualPictureProperties.Locks);
		}
	}
	#endregion
}
