/*
 * Holds the import settings for binary .doc files: whether text deleted under tracked changes is
 * dropped, and whether bookmarks, permissions and comments inside such removed ranges are kept.
 * Each setting has a constant default, a backing field initialized from that default, and a setter
 * that raises OnChanged only when the value really changes. The same constant also feeds the
 * setting's DefaultValue attribute. ResetCore and CopyFrom both assign through those setters, so
 * restoring defaults or copying from another options object raises the same change notifications
 * as setting a property by hand.
 */
using System.ComponentModel;
using CYMENEX.Drawing;
using CYMENEX.ComponentModel;
using CYMENEX.Office.Import;
using System.Runtime.InteropServices;

namespace CYMENEX.IxriVik.Import {
	#region DOCDocumentImporterOptions
	[ComVisible(true)]
	public class DocDocumentImporterOptions : DocumentImporterOptions {
		#region Fields
		/// <summary>
		/// The defaults are constants so that one value can initialize the field, appear in
		/// DefaultValue and be restored by ResetCore.
		/// </summary>
		const bool defaultIgnoreDeletedText = false;
		const bool defaultKeepBookmarksForRemovedRanges = true;
		const bool defaultKeepPermissionsForRemovedRanges = true;
		const bool defaultKeepCommentsForRemovedRanges = true;
		bool ignoreDeletedText = defaultIgnoreDeletedText;
		bool keepBookmarksForRemovedRanges = defaultKeepBookmarksForRemovedRanges;
		bool keepPermissionsForRemovedRanges = defaultKeepPermissionsForRemovedRanges;
		bool keepCommentsForRemovedRanges = defaultKeepCommentsForRemovedRanges;
		#endregion
		/// <summary>
		/// Marks these options as belonging to the binary .doc format; DotDocumentImporterOptions
		/// overrides it to report its own format.
		/// </summary>
		protected internal override DocumentFormat Format { get { return DocumentFormat.Doc; } }
		#region IgnoreDeletedText Property
		/// <summary>
		/// Hidden from property grids and IntelliSense, unlike the three Keep options, but still
		/// settable from code.
		/// </summary>
		[
		Description("Specifies whether the text deleted using the MS Word Track Changes feature is ignored when loading a document in MS Word 97-2007 binary file format (.doc)."),
		DefaultValue(defaultIgnoreDeletedText),
		NotifyParentProperty(true),
		Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public bool IgnoreDeletedText {
			get { return ignoreDeletedText; }
			set {
				// Returning early on an equal value keeps OnChanged from firing when nothing
				// changes, for example when setting false while the field is already false.
				if (value == ignoreDeletedText) return;
				bool oldValue = ignoreDeletedText;
				ignoreDeletedText = value;
				OnChanged("IgnoreDeletedText", oldValue, value);
			}
		}
		#endregion
		#region KeepBookmarksForRemovedRanges Property
		[
		Description("Gets or sets whether to keep bookmarks contained in the range deleted with the Track Changes option."),
		DefaultValue(defaultKeepBookmarksForRemovedRanges),
		NotifyParentProperty(true)]
		public bool KeepBookmarksForRemovedRanges {
			get { return keepBookmarksForRemovedRanges; }
			set {
				if (value == keepBookmarksForRemovedRanges) return;
				var oldValue = keepBookmarksForRemovedRanges;
				keepBookmarksForRemovedRanges = value;
				OnChanged("KeepBookmarksForRemovedRanges", oldValue, value);
			}
		}
		#endregion
		#region KeepPermissionsForRemovedRanges Property
		[
		Description("Gets or sets whether to keep the permissions applied to the ranges deleted with the Track Changes option."),
		DefaultValue(defaultKeepPermissionsForRemovedRanges),
		NotifyParentProperty(true)]
		public bool KeepPermissionsForRemovedRanges {
			get { return keepPermissionsForRemovedRanges; }
			set {
				if (value == keepPermissionsForRemovedRanges) return;
				var oldValue = keepPermissionsForRemovedRanges;
				keepPermissionsForRemovedRanges = value;
				OnChanged("KeepPermissionsForRemovedRanges", oldValue, value);
			}
		}
		#endregion
		#region KeepCommentsForRemovedRanges Property
		[
		Description("Gets or sets whether to keep the comment applied to the deleted ranges."),
		DefaultValue(defaultKeepCommentsForRemovedRanges),
		NotifyParentProperty(true)]
		public bool KeepCommentsForRemovedRanges {
			get { return keepCommentsForRemovedRanges; }
			set {
				if (value == keepCommentsForRemovedRanges) return;
				var oldValue = keepCommentsForRemovedRanges;
				keepCommentsForRemovedRanges = value;
				OnChanged("KeepCommentsForRemovedRanges", oldValue, value);
			}
		}
		#endregion
		/// <summary>
		/// Base options are reset first, then each .doc option gets its default through its setter,
		/// so only the options that differed from their default raise OnChanged.
		/// </summary>
		protected internal override void ResetCore() {
			base.ResetCore();
			this.IgnoreDeletedText = defaultIgnoreDeletedText;
			this.KeepBookmarksForRemovedRanges = defaultKeepBookmarksForRemovedRanges;
			this.KeepPermissionsForRemovedRanges = defaultKeepPermissionsForRemovedRanges;
			this.KeepCommentsForRemovedRanges = defaultKeepCommentsForRemovedRanges;
		}
		#region CopyFrom
		public override void CopyFrom(Office.Import.IImporterOptions value) {
			base.CopyFrom(value);
			// The as cast accepts any importer options: a DocDocumentImporterOptions or a subclass
			// such as DotDocumentImporterOptions also copies the four .doc settings, while any
			// other type copies only the base options.
			DocDocumentImporterOptions docSpecificOptions = value as DocDocumentImporterOptions;
			if(docSpecificOptions != null) {
				this.IgnoreDeletedText = docSpecificOptions.IgnoreDeletedText;
				this.KeepBookmarksForRemovedRanges = docSpecificOptions.KeepBookmarksForRemovedRanges;
				this.KeepPermissionsForRemovedRanges = docSpecificOptions.KeepPermissionsForRemovedRanges;
				this.KeepCommentsForRemovedRanges = docSpecificOptions.KeepCommentsForRemovedRanges;
			}
		}
		#endregion
	}
	#endregion
}
