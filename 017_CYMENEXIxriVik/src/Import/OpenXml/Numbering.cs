/*
 * Reads the numbering part. The root destination sends each abstractNum and num child to its own
 * list destination. Leaf destinations then apply single attributes: a hexadecimal unique id, the
 * multi-level type and a numbering style link go onto an AbstractNumberingList. A num element's
 * abstract list reference is stored in an OpenXmlNumberingListInfo.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Export.OpenXml;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.OpenXml {
	public class NumberingsDestination : ElementDestination {
		/// <summary>
		/// One static table shared by every instance, with handlers only for abstractNum and num.
		/// </summary>
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable table = new ElementHandlerTable();
			table.Add("abstractNum", new ElementHandler(OnAbstractNumbering));
			table.Add("num", new ElementHandler(OnNumbering));
			return table;
		}
		public NumberingsDestination(WordProcessingMLBaseImporter importer) : base(importer) {
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		/// <summary>
		/// A new destination per abstractNum element, so no state carries over between abstract
		/// lists.
		/// </summary>
		protected static Destination OnAbstractNumbering(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new AbstractNumberingListDestination(importer);
		}
		protected static Destination OnNumbering(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new NumberingListDestination(importer);
		}
	}
	/// <summary>
	/// Holds the abstract list that its leaf subclasses write to; the guard rejects a null list
	/// when constructed.
	/// </summary>
	public abstract class AbstractNumberingLeafElementDestination : LeafElementDestination {
		readonly AbstractNumberingList list;
		protected AbstractNumberingLeafElementDestination(WordProcessingMLBaseImporter importer, AbstractNumberingList list) :
			base(importer) {
			Guard.ArgumentNotNull(list, "list"); 
			this.list = list;
		}
		public AbstractNumberingList List { get { return list; } }
	}
	public class NumberingListNameDestination : AbstractNumberingLeafElementDestination {
		public NumberingListNameDestination(WordProcessingMLBaseImporter importer, AbstractNumberingList list) :
			base(importer, list) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
		}
	}
	public class AbstractNumberingListUniqueIdDestination : AbstractNumberingLeafElementDestination {
		public AbstractNumberingListUniqueIdDestination(WordProcessingMLBaseImporter importer, AbstractNumberingList list) :
			base(importer, list) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			try {
				// Int32.MinValue serves as the missing-value default, and the value is requested
				// with NumberStyles.HexNumber, so only a value that reads as another number is
				// applied.
				int id = Importer.GetWpSTIntegerValue(reader, "val", NumberStyles.HexNumber, Int32.MinValue);
				// Any exception inside the try is caught, so a malformed id leaves the list's id
				// unchanged and the import goes on.
				if(id != Int32.MinValue)
					List.SetId(id);
			} catch {
			}
		}
	}
	public class NumberingListMultiLevelTypeDestination : AbstractNumberingLeafElementDestination {
		public NumberingListMultiLevelTypeDestination(WordProcessingMLBaseImporter importer, AbstractNumberingList list) :
			base(importer, list) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			// A missing attribute falls back to Simple. Any value other than MultiLevel, including
			// that default, makes the list hybrid; only MultiLevel leaves it unchanged.
			NumberingType listType = Importer.GetWpEnumValue<NumberingType>(reader, "val", WordProcessingMLBaseExporter.numberingListTypeTable, NumberingType.Simple);
			if (listType != NumberingType.MultiLevel)
				NumberingListHelper.SetHybridListType(List);
		}
	}
	public class NumberingListNumStyleLinkDestination : AbstractNumberingLeafElementDestination {
		public NumberingListNumStyleLinkDestination(WordProcessingMLBaseImporter importer, AbstractNumberingList list) :
			base(importer, list) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			string styleId = reader.GetAttribute("val", Importer.WordProcessingNamespaceConst);
			// An unknown or missing style id gives null here, and then no style reference index is
			// set.
			OpenXmlStyleInfo numberingStyleInfo = Importer.StyleManager.GetNumberingStyleInfoById(styleId);
			if(numberingStyleInfo != null)
				List.SetNumberingStyleReferenceIndex(numberingStyleInfo.StyleIndex);
		}
	}
	public class AbstractNumberingListReferenceDestination : LeafElementDestination {
		readonly OpenXmlNumberingListInfo listInfo;
		public AbstractNumberingListReferenceDestination(WordProcessingMLBaseImporter importer, OpenXmlNumberingListInfo listInfo)
			: base(importer) {
			Guard.ArgumentNotNull(listInfo, "listInfo");
			this.listInfo = listInfo;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			// Convert.ToInt32 returns 0 for a null string, so a missing val sets the id to 0. Text
			// that is not numeric throws a FormatException, which is not caught here.
			listInfo.AbstractNumberingListId = Convert.ToInt32(reader.GetAttribute("val", Importer.WordProcessingNamespaceConst));
		}
	}
}
