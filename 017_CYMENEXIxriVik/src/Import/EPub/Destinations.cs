/*
 * Routes EPub XML elements to destination objects that store what they read on the EPubImporter.
 * ElementDestination looks up each child element's local name in its handler table and returns the
 * destination the handler builds, or null when no handler is registered. Leaf destinations all
 * return one shared empty table, so they route no children and only read their own attributes or
 * text. Concrete leaves append spine ids in order, set the package root file path, or fill the
 * Content and Text of the NavigationPointDestination passed to them.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Office;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.EPub {
	#region ElementHandlerTable
	/// <summary>
	/// Maps an element's local name to a handler that builds the destination for that element.
	/// </summary>
	public class ElementHandlerTable : Dictionary<string, ElementHandler> {
		public static ElementHandlerTable Empty { get { return empty; } }
		/// <summary>
		/// Single shared instance; every LeafElementDestination returns this same table.
		/// </summary>
		static readonly ElementHandlerTable empty = new ElementHandlerTable();
	}
	#endregion
	#region ElementDestination
	public abstract class ElementDestination : Destination {
		protected internal abstract ElementHandlerTable ElementHandlerTable { get; }
		#region Properties
		protected internal virtual EPubImporter Importer {
			// The cast holds because every constructor here takes an EPubImporter and passes it to
			// the base.
			get { return (EPubImporter)base.Importer; }
		}
		protected internal DocumentModel DocumentModel { get { return Importer.DocumentModel; } }
		protected internal PieceTable PieceTable { get { return Importer.PieceTable; } }
		protected internal DocumentModelUnitConverter UnitConverter { get { return Importer.UnitConverter; } }
		#endregion
		protected ElementDestination(EPubImporter importer)
			: base(importer) {
		}
		public override void ProcessElementOpen(System.Xml.XmlReader reader) {
		}
		public override void ProcessElementClose(System.Xml.XmlReader reader) {
		}
		public override bool ProcessText(System.Xml.XmlReader reader) {
			return true;
		}
		/// <summary>
		/// Matching uses LocalName, so the namespace prefix is ignored: "opf:itemref" and "itemref"
		/// both find an "itemref" entry.
		/// </summary>
		protected override Destination ProcessCurrentElement(System.Xml.XmlReader reader) {
			string propertyName = reader.LocalName;
			ElementHandler handler;
			if (this.ElementHandlerTable.TryGetValue(propertyName, out handler))
				return handler(Importer, reader);
			else
				return null;
		}
	}
	#endregion
	#region LeafElementDestination
	public abstract class LeafElementDestination : ElementDestination {
		protected LeafElementDestination(EPubImporter importer)
			: base(importer) {
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return EPub.ElementHandlerTable.Empty; } }
	}
	#endregion
	#region DocumentItemReferenceDestination
	public class DocumentItemReferenceDestination : LeafElementDestination {
		public DocumentItemReferenceDestination(EPubImporter importer)
			: base(importer) {
		}
		public override void ProcessElementOpen(System.Xml.XmlReader reader) {
			string id = reader.GetAttribute("idref");
			// Ids are appended in the order the elements are read, which fixes the order of the
			// HTML files; a missing idref adds null.
			Importer.OrderedHtmlFiles.Add(id);
		}
	}
	#endregion
	#region RootFileDestination
	public class RootFileDestination : LeafElementDestination {
		public RootFileDestination(EPubImporter importer)
			: base(importer) {
		}
		public override void ProcessElementOpen(System.Xml.XmlReader reader) {
			string fullPath = reader.GetAttribute("full-path");
			string mediaType = reader.GetAttribute("media-type");
			// Only an entry with the package media type and a non-empty path is kept; a later
			// matching entry overwrites an earlier one.
			if (mediaType == "application/oebps-package+xml" && !String.IsNullOrEmpty(fullPath))
				Importer.RootFileName = fullPath;
		}
	}
	#endregion
	#region NavigationPointContentDestination
	public class NavigationPointContentDestination : LeafElementDestination {
		readonly NavigationPointDestination navigationPointDestination;
		public NavigationPointContentDestination(EPubImporter importer, NavigationPointDestination navigationPointDestination)
			: base(importer) {
			Guard.ArgumentNotNull(navigationPointDestination, "navigationPointDestination");
			this.navigationPointDestination = navigationPointDestination;
		}
		public override void ProcessElementOpen(System.Xml.XmlReader reader) {
			// A missing src attribute sets Content to null.
			navigationPointDestination.Content = reader.GetAttribute("src");
		}
	}
	#endregion
	#region NavigationPointTextDestination
	public class NavigationPointTextDestination : LeafElementDestination {
		readonly NavigationPointDestination navigationPointDestination;
		public NavigationPointTextDestination(EPubImporter importer, NavigationPointDestination navigationPointDestination)
			: base(importer) {
			Guard.ArgumentNotNull(navigationPointDestination, "navigationPointDestination");
			this.navigationPointDestination = navigationPointDestination;
		}
		public override bool ProcessText(System.Xml.XmlReader reader) {
			// Each text node replaces Text instead of appending, so if several arrive only the
			// last one, trimmed, remains.
			navigationPointDestination.Text = reader.Value.Trim();
			return true;
		}
	}
	#endregion
}
