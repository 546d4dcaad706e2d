/*
 * Resolves the sheet, external-link and defined-name indices found in BIFF5 formula tokens into
 * SheetDefinition objects and name strings for the workbook model. The lists below are not filled
 * here and are read only through bounds-checked accessors that throw on a bad index. Link indices
 * arrive 1-based, and a negative link index means the reference targets the current workbook.
 * Internal sheet indices are mapped through the content builder's bound-sheet table to the model's
 * sheet order. The constructor creates a BIFF5 binary formula reader that shares this context, so
 * the lists must hold their entries before formulas that refer to them are read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Import.Xls {
	public class XlsBIFF5RPNContext : XlsRPNContext {
		/// <summary>
		/// Supporting-link entries stored at 0-based positions; formula tokens refer to them by
		/// position plus one.
		/// </summary>
		internal List<BIFF5ExternalLink> ExternalLinks { get; } = new List<BIFF5ExternalLink>();

		/// <summary>
		/// Names defined in this workbook, addressed by a 1-based token index through
		/// GetInternalDefinedName.
		/// </summary>
		internal List<XlsBIFF5DefinedNameInfo> InternalDefinedNames { get; } = new List<XlsBIFF5DefinedNameInfo>();

		/// <summary>
		/// Names from other workbooks, addressed by a 1-based token index through
		/// GetExternalDefinedName.
		/// </summary>
		internal List<XlsBIFF5DefinedNameInfo> ExternalDefinedNames { get; } = new List<XlsBIFF5DefinedNameInfo>();

		internal HashSet<string> RepeatedWorksheetsNames { get; } = new HashSet<string>();

		public XlsBIFF5RPNContext(CYMENEX.SyvoRia.Model.WorkbookDataContext workbookContext, XlsContentBuilder contentBuilder)
			: base(workbookContext) {
			this.ContentBuilder = contentBuilder;
			// Created after ContentBuilder is assigned because the reader receives it; passing
			// this gives the reader access to the lists of this context.
			this.BinaryRPNReader = new BinaryRPNReaderXlsBIFF5(this.ContentBuilder, this);
		}

		internal XlsContentBuilder ContentBuilder { get; }

		/// <summary>
		/// A negative link index selects an internal name: a global name yields
		/// ExternalReferenceIndex 0, and a sheet-scoped one yields its sheet name after
		/// BIFF5CheckSheetName. Otherwise the name comes from the external list, and the link's
		/// 0-based ExternalLinkIndex is shifted to 1-based. For example, link index 2 reads
		/// ExternalLinks[1], and if that link's ExternalLinkIndex is 0, ExternalReferenceIndex
		/// becomes 1.
		/// </summary>
		public override SheetDefinition GetSheetDefinitionNameX(int externalLinkIndex1based, int nameIndex1based) {
			var result = new SheetDefinition();
			if (externalLinkIndex1based < 0) {
				XlsBIFF5DefinedNameInfo nameData = this.GetInternalDefinedName(nameIndex1based);
				if (nameData.IsGlobalScoped)
					result.ExternalReferenceIndex = 0;
				else {
					this.ContentBuilder.BIFF5CheckSheetName(nameData.ScopedSheetName);
					result.SheetNameStart = nameData.ScopedSheetName; 
				}
			}
			else {
				XlsBIFF5DefinedNameInfo nameData = this.GetExternalDefinedName(nameIndex1based);
				BIFF5ExternalLink externalLink = this.GetExternalLink(externalLinkIndex1based - 1);
				result.ExternalReferenceIndex = externalLink.ExternalLinkIndex + 1;
				if (!nameData.IsGlobalScoped) {
					this.ContentBuilder.BIFF5CheckSheetName(nameData.ScopedSheetName);
					result.SheetNameStart = nameData.ScopedSheetName;
				}
			}
			return result;
		}

		/// <summary>
		/// Only the sign of the link index matters here: the link itself is not looked up, so the
		/// name index alone picks the entry in the internal or external list.
		/// </summary>
		public override string GetDefinedName(int externalLinkIndex1based, int nameIndex1based) {
			if (externalLinkIndex1based < 0) {
				var internalLink = this.GetInternalDefinedName(nameIndex1based);
				return internalLink.Name;
			}
			else {
				var externalLink = this.GetExternalDefinedName(nameIndex1based);
				return externalLink.Name;
			}
		}

		/// <summary>
		/// Builds the sheet part of a 3D reference. In the current workbook, firstIndex and
		/// lastIndex are sheet indices, and -1 marks the reference invalid. SheetNameEnd is set
		/// only when the range spans two different sheets.
		/// </summary>
		public SheetDefinition GetSheetDefinition(int externalLinkIndex1based, int firstIndex, int lastIndex) {
			var result = new SheetDefinition();
			if (externalLinkIndex1based < 0) {
				if (firstIndex == -1)
					result.ValidReference = false;
				else
					result.SheetNameStart = this.GetSheetName(firstIndex);
				if (lastIndex == -1)
					result.ValidReference = false;
				else if (lastIndex != firstIndex)
					result.SheetNameEnd = this.GetSheetName(lastIndex);
			}
			else {
				// In this branch lastIndex is treated as a second 1-based link index rather than a
				// sheet index.
				BIFF5ExternalLink link = this.GetExternalLink(externalLinkIndex1based - 1);
				result.ExternalReferenceIndex = link.ExternalLinkIndex + 1;
				// Links of type SameSheet leave only ExternalReferenceIndex set, with no sheet
				// names.
				if (link.ExternalLinkType != XlsSupportingLinkType.SameSheet) {
					if (link.DeletedSheet)
						result.ValidReference = false;
					else {
						if (string.IsNullOrEmpty(link.SheetName))
							throw new InvalidOperationException($"BIFF5 importer error: external sheet with index " +
								$"{externalLinkIndex1based - 1} from an external 3D reference contains no Worksheet name" +
								$" - unable to create sheet definition.");
						result.SheetNameStart = link.SheetName;
					}

					if (lastIndex == -1)
						result.ValidReference = false;
					else if (lastIndex != externalLinkIndex1based) {
						// A range ending on another link is accepted only if both links point at
						// the same external workbook. For example, links 1 and 3 must share
						// ExternalLinkIndex, or the import throws.
						BIFF5ExternalLink lastLink = this.GetExternalLink(lastIndex - 1); 
						if (result.ExternalReferenceIndex != lastLink.ExternalLinkIndex + 1)
							throw new InvalidOperationException($"BIFF5 importer error: workbook's external link index ({lastLink.ExternalLinkIndex}) from the second external link (with index {lastIndex - 1}) of a 3D reference " +
								$"differs from same index ({result.ExternalReferenceIndex - 1}) of the first link (with index {firstIndex - 1})."); 
						if (string.IsNullOrEmpty(lastLink.SheetName))
							throw new InvalidOperationException($"BIFF5 importer error: external sheet with index {lastIndex - 1} from an external 3D reference contains no Worksheet name" +
								$" - unable to create sheet definition.");
						this.ContentBuilder.BIFF5CheckSheetName(lastLink.SheetName);
						result.SheetNameEnd = lastLink.SheetName;
					}  
				}
			}
			return result;
		}

		/// <summary>
		/// BoundSheetTable maps a file sheet index to a position in SheetOrderCollection; an index
		/// with no entry throws rather than returning null.
		/// </summary>
		public string GetSheetName(int sheetIndex) {
			int realIndex;
			if (this.ContentBuilder.BoundSheetTable.TryGetValue(sheetIndex, out realIndex))
				return this.ContentBuilder.DocumentModel.SheetOrderCollection[realIndex].Name;
			else
				throw new InvalidOperationException($"BIFF5 importer error: unable to translate worksheet index {sheetIndex} to a model one.");
		}

		/// <summary>
		/// Converts the 1-based token index to a list position. Zero, negatives, or anything above
		/// Count throw, so an empty list rejects every index.
		/// </summary>
		public XlsBIFF5DefinedNameInfo GetInternalDefinedName(int nameIndex1based) {
			if (nameIndex1based < 1 || nameIndex1based > this.InternalDefinedNames.Count)
				throw new InvalidOperationException($"BIFF5 importer error: defined name index ({nameIndex1based}) is out of bounds ({this.InternalDefinedNames.Count} records presented).");
			return this.InternalDefinedNames[nameIndex1based - 1];
		}

		public XlsBIFF5DefinedNameInfo GetExternalDefinedName(int nameIndex1based) {
			if (nameIndex1based < 1 || nameIndex1based > this.ExternalDefinedNames.Count)
				throw new InvalidOperationException($"BIFF5 importer error: external defined name index ({nameIndex1based - 1}) is out of bounds ({this.ExternalDefinedNames.Count} records presented).");
			return this.ExternalDefinedNames[nameIndex1based - 1];
		}

		/// <summary>
		/// Takes a 0-based position, unlike the 1-based indices in tokens, so callers subtract one
		/// first.
		/// </summary>
		public BIFF5ExternalLink GetExternalLink(int externalLinkIndex) {
			if (externalLinkIndex < 0 || externalLinkIndex >= this.ExternalLinks.Count)
				throw new InvalidOperationException($"BIFF5 importer error: external link index ({externalLinkIndex}) is out of bounds ({this.ExternalLinks.Count} records presented).");
			return this.ExternalLinks[externalLinkIndex];
		}

		/// <summary>
		/// Returns the most recently added link, and throws when the list is empty.
		/// </summary>
		public BIFF5ExternalLink GetLastExternalLink() {
			if (this.ExternalLinks.Count == 0)
				throw new InvalidOperationException($"BIFF5 importer error: can't get last external list: no records presented.");
			return this.ExternalLinks[this.ExternalLinks.Count - 1];
		}
	}

	/// <summary>
	/// A name is global exactly when ScopedSheetName is null or empty; otherwise it is scoped to
	/// that sheet.
	/// </summary>
	public class XlsBIFF5DefinedNameInfo {
		public string Name { get; set; }
		public string ScopedSheetName { get; set; }
		public bool IsGlobalScoped { get { return string.IsNullOrEmpty(this.ScopedSheetName); } }

		public override string ToString() {
			return "Name: " + this.Name + ", scoped sheet name: " + this.ScopedSheetName;
		}
	}
}
