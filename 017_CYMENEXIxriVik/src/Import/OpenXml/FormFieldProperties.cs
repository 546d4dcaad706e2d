/*
 * Destinations that read the checkbox part of a form field's properties during OpenXml import.
 * CheckBoxPropertiesDestination takes the checkbox properties from the field info it is given.
 * Through a shared static handler table, it opens a child destination for each checked, default,
 * size and sizeAuto element and hands every child that same properties object. The two leaf
 * classes just hold a settable properties reference.
 */
using System.Xml;
using CYMENEX.IxriVik.Model;
using CYMENEX.Office;
using CYMENEX.IxriVik.Import.Doc;
using CYMENEX.Office.Internal.OpenXml;
using CYMENEX.IxriVik.Export.OpenXml;
using CYMENEX.IxriVik.Import;
using CYMENEX.IxriVik.Internal;

namespace CYMENEX.IxriVik.Import.OpenXml {
	#region CheckBoxPropertyDestination
	public class CheckBoxPropertyDestination : LeafElementDestination {
		CheckBoxPropertiesInfo checkBoxProperties;
		internal CheckBoxPropertyDestination(WordProcessingMLBaseImporter importer, CheckBoxPropertiesInfo checkBoxProperties)
			: base(importer) {
			this.checkBoxProperties = checkBoxProperties;
		}
		#region Properties
		internal CheckBoxPropertiesInfo CheckBoxProperties { get { return checkBoxProperties; } set { checkBoxProperties = value; } }
		#endregion
	}
	#endregion
	#region CheckBoxPropertiesDestination
	public class CheckBoxPropertiesDestination : ElementDestination {
		readonly CheckBoxPropertiesInfo checkBoxProperties;
		/// <summary>
		/// The table is built once for the type and shared by all instances. Its handlers are
		/// therefore static and must find their instance through the importer.
		/// </summary>
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable table = new ElementHandlerTable();
			table.Add("checked", OnChecked);
			table.Add("default", OnDefault);
			table.Add("size", OnSize);
			table.Add("sizeAuto", OnSizeAuto);
			return table;
		}
		public CheckBoxPropertiesDestination(WordProcessingMLBaseImporter importer, ImportFieldInfo fieldInfo)
			: base(importer) {
			this.checkBoxProperties = fieldInfo.CheckBoxProperties;
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		/// <summary>
		/// Handlers cast whatever destination is on top of the importer's stack to this type. They
		/// rely on this destination being on top when a child element is dispatched.
		/// </summary>
		static CheckBoxPropertiesDestination GetThis(WordProcessingMLBaseImporter importer) {
			return (CheckBoxPropertiesDestination)importer.PeekDestination();
		}
		static CheckBoxPropertiesInfo GetProperties(WordProcessingMLBaseImporter importer) {
			return GetThis(importer).checkBoxProperties;
		}
		static Destination OnChecked(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new CheckBoxPropertyCheckedDestination(importer, GetProperties(importer));
		}
		static Destination OnDefault(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new CheckBoxPropertyDefaultDestination(importer, GetProperties(importer));
		}
		static Destination OnSize(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new CheckBoxPropertySizeDestination(importer, GetProperties(importer));
		}
		static Destination OnSizeAuto(WordProcessingMLBaseImporter importer, XmlReader reader) {
			// sizeAuto goes to the size-type destination, not to the size destination.
			return new CheckBoxPropertySizeTypeDestination(importer, GetProperties(importer));
		}
	}
	#endregion
	#region FormFieldPropertyDestination
	public class FormFieldPropertyDestination : LeafElementDestination {
		internal FormFieldPropertiesInfo formFieldProperties;
		internal FormFieldPropertyDestination(WordProcessingMLBaseImporter importer, FormFieldPropertiesInfo formFieldProperties)
			: base(importer) {
			this.formFieldProperties = formFieldProperties;
		}
		#region Properties
		internal FormFieldPropertiesInfo FormFieldProperties { get { return formFieldProperties; } set { formFieldProperties = value; } }
		#endregion
	}
	#endregion
}
