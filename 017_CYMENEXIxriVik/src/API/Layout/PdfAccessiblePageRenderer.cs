/*
 * Builds the tagged logical structure of a PDF page while the base renderer draws it, wrapping
 * layout elements in accessible tags. Rows open and close paragraph, heading, table-of-contents or
 * list tags; tables, rows and cells get table tags; text boxes, pictures, comments and notes get
 * their own tags. Tags of objects anchored in a row are moved next to that row's paragraph tag,
 * and background text boxes are moved only after the whole page is visited. Open lists, tags
 * continued across table or cell pieces, and TOC item tags live on Exporter. Repeated table header
 * rows and header/footer content are mostly drawn through the base methods without the extra tags.
 */
#region Usings
using CYMENEX.XtraPrinting;
using CYMENEX.IxriVik.Export;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Layout.TableLayout;
using CYMENEX.IxriVik.API.Native;
using System;
using System.Collections.Generic;
using System.Drawing;
using CYMENEX.Pdf;
using CYMENEX.IxriVik.Native;
using CYMENEX.XtraPrinting.Accessibility;
using System.Globalization;
#endregion
namespace CYMENEX.IxriVik.API.Layout {
    class PdfAccessiblePageRenderer : PdfPageRenderer {
		/// <summary>
		/// Tag of the paragraph, heading, TOC item or list item now open. It stays open across the
		/// rows of one paragraph and is null once EndParagraph or FinishLastRowAccessibleTags
		/// closes it.
		/// </summary>
		ExtendedAccessibleObject currentParagraph;
		/// <summary>
		/// Maps each comment, floating object and footnote found in a row to the paragraph tag open
		/// for that row, so the element's own tag can be moved next to it later. Dictionary.Add
		/// throws if one element is collected twice.
		/// </summary>
		Dictionary<LayoutElementBase, ExtendedAccessibleObject> rowReferencedElements;
		/// <summary>
		/// Text boxes shown behind text, with their tags. Their moves wait for
		/// MoveBackgroundTextBoxes, after all ranged content on the page has been visited.
		/// </summary>
		Dictionary<LayoutTextBox, ExtendedAccessibleObject> backgroundTextBoxes;
		/// <summary>
		/// True while a row inside a LayoutTableHeader is being visited. While it is set, nested
		/// cells, rows, tables and text boxes are drawn through the base methods without new tags.
		/// </summary>
		bool isRepeatedHeaderRow = false;
		/// <summary>
		/// Inline drawings met while drawing a row. They are exported only after that row's
		/// paragraph tag is closed.
		/// </summary>
		Stack<InlineDrawingObjectBox> inlineDrawingObjects;
        public PdfAccessiblePageRenderer(int pageIndex) : base(pageIndex) {
			rowReferencedElements = new Dictionary<LayoutElementBase, ExtendedAccessibleObject>();
			backgroundTextBoxes = new Dictionary<LayoutTextBox, ExtendedAccessibleObject>();
			inlineDrawingObjects = new Stack<InlineDrawingObjectBox>();
		}

		/// <summary>
		/// These collections are read from Exporter rather than held by this renderer. They hold
		/// the open list stack, tags reused by later table or cell pieces, and the TOC item tags of
		/// each field.
		/// </summary>
		Stack<AccessibleListItem> AccessibleListItems { get { return Exporter.AccessibleListItems; } }
		Dictionary<object, IExtendedAccessibleObject> ContinuousLayoutElements { get { return Exporter.ContinuousLayoutElements; } }
		Dictionary<Field, List<IExtendedAccessibleObject>> TocFieldsAccessibleObjects { get { return Exporter.TocFieldsAccessibleObjects; } }
		bool IsFirstParagraphRow { get { return Exporter.CurrentRow.IsFirstParagraphRow; } }
		bool IsHeaderFooter { get { return Exporter.PieceTable.IsHeaderFooter; } }

		/// <summary>
		/// Page areas are visited first and sorted ranged elements next. Background text boxes move
		/// last, once rowReferencedElements holds the anchors collected from rows.
		/// </summary>
		internal override void VisitPageRangedContent(LayoutPage page) {
			for (int i = 0; i < page.PageAreas.Count; i++)
				VisitPageArea(page.PageAreas[i]);
			VisitInLayoutOrder(page.GetSortedRangedElements());
			MoveBackgroundTextBoxes();
		}

		/// <summary>
		/// A background text box is moved only if its anchor row was collected on this page.
		/// Header/footer rows never collect anchors, so text boxes anchored there stay where they
		/// were tagged.
		/// </summary>
		void MoveBackgroundTextBoxes() {
			foreach(KeyValuePair<LayoutTextBox, ExtendedAccessibleObject> pair in backgroundTextBoxes) {
				ExtendedAccessibleObject referencedElement;
				if (this.rowReferencedElements.TryGetValue(pair.Key, out referencedElement))
					MoveAccessibleObject(pair.Value.LogicalStructureElement, referencedElement.LogicalStructureElement);
			}
		}

		/// <summary>
		/// Rows in headers/footers, rows holding only a note separator, and repeated header rows
		/// are drawn without paragraph tags. Other rows go through these steps in order: open or
		/// reuse the paragraph tag, collect anchored elements against it, draw the line number
		/// inside it, draw the row, then close the tag on the paragraph's last row.
		/// </summary>
		internal override void DefaultVisitRow(LayoutRow row) {
			if (IsHeaderFooter || IsOnlyNoteSeparatorBoxInRow(row) || isRepeatedHeaderRow)
				base.DefaultVisitRow(row);
			else {
				this.BeginParagraph(row);
				this.CollectReferencedElements(row);
				ExportLineNumberingBox(row);
				base.DefaultVisitRow(row);
				EndParagraph(row);
				// All pending inline drawings are exported in row order after the row's paragraph
				// closes, so their tags follow the paragraph rather than nesting inside it.
				if (inlineDrawingObjects.Count > 0) {
					// Stack.ToArray returns the most recent push first, so walking the array
					// backwards restores push order. For example, pushes A then B give [B, A], and
					// the loop exports A and then B.
					InlineDrawingObjectBox[] pendingBoxes = inlineDrawingObjects.ToArray();
					inlineDrawingObjects.Clear();
					for (int i = pendingBoxes.Length - 1; i >= 0; i--)
						ExportInlineDrawingObjectBox(pendingBoxes[i]);
				}
			}
		}
		/// <summary>
		/// Only rows whose parent is a LayoutColumn can have a line number. The first box belonging
		/// to this row is drawn, inside the paragraph tag opened just before.
		/// </summary>
		void ExportLineNumberingBox(LayoutRow row) {
			LayoutColumn column = row.Parent as LayoutColumn;
			if (column == null)
				return;
			foreach (LineNumberBox lineNumberBox in column.LineNumbers) {
				if (lineNumberBox.Row == row) {
					VisitLineNumberBox(lineNumberBox);
					return;
				}
			}
		}

		/// <summary>
		/// Uses currentParagraph as set by BeginParagraph for this row. Footnote references are
		/// skipped for rows that are themselves inside a footnote.
		/// </summary>
		void CollectReferencedElements(LayoutRow row) {
			List<LayoutElementBase> comments = row.GetComments();
			foreach (LayoutElementBase comment in comments) 
				rowReferencedElements.Add(comment, currentParagraph);

			List<LayoutElementBase> floatingObjects = row.GetFloatingObjects();
			foreach (LayoutElementBase floatingObject in floatingObjects) 
				rowReferencedElements.Add(floatingObject, currentParagraph);
			if(row.GetParentByType<LayoutFootnote>() == null) {
				List<LayoutElementBase> footnotes = row.GetFootnotes();
				foreach (LayoutElementBase footnote in footnotes)
					rowReferencedElements.Add(footnote, currentParagraph);
			}
		}

		/// <summary>
		/// Only the paragraph frame boxes of the first row are visited here. Only columns inside a
		/// comment also have their sorted elements visited by this override.
		/// </summary>
		protected internal override void VisitColumn(LayoutColumn column) {
			LayoutRow row = column.Rows.First;
			if (row != null) {
				VisitParagraphFrameBoxes(row.GetParentByType<IParagraphFrameContainer>(), row.ModelRow);
			}
			if (column.GetParentByType<LayoutComment>() != null)
				VisitInLayoutOrder(column.SortedLayoutElements.Values);
		}

		/// <summary>
		/// Types other than row, table, frame and floating table are ignored. When the last element
		/// is a row, any paragraph or list tag still open is closed, so it does not spill into the
		/// next container. An empty list closes nothing.
		/// </summary>
		void VisitInLayoutOrder(IList<RangedLayoutElementBase> elements) {
			foreach (RangedLayoutElementBase element in elements) {
				switch (element.Type) {
					case LayoutType.Row:
						VisitRow(element as LayoutRow);
						break;
					case LayoutType.Table:
						VisitTable(element as LayoutTable);
						break;
					case LayoutType.Frame:
						VisitFrame(element as LayoutFrame);
						break;
					case LayoutType.FloatingTable:
						VisitFloatingTable(element as LayoutFloatingTable);
						break;
				}
			}

			if (elements.Count == 0)
				return;
			LayoutRow lastRow = elements[elements.Count - 1] as LayoutRow;
			if (lastRow != null)
				FinishLastRowAccessibleTags(lastRow);
		}

		/// <summary>
		/// Needs exactly two boxes, with a note separator or continuation separator first; the
		/// second box is not checked.
		/// </summary>
		bool IsOnlyNoteSeparatorBoxInRow(LayoutRow row) {
			if (row.Boxes.Count != 2)
				return false;
			Box box = row.Boxes.First;
			if (box.Type == LayoutType.NoteSeparatorBox || box.Type == LayoutType.NoteContinuationSeparatorBox)
				return true;
			else
				return false;
		}

		/// <summary>
		/// A new tag opens when none is open, or when the row starts its paragraph outside a
		/// comment. Continuation rows keep the open tag, and rows in a comment keep the paragraph
		/// VisitComment opened. Language comes from the paragraph's first run: its Bidi culture for
		/// right-to-left text, otherwise its Latin culture.
		/// </summary>
		void BeginParagraph(LayoutRow row) {
			if (!(IsFirstParagraphRow && row.GetParentByType<LayoutComment>() == null) && currentParagraph != null )
				return;

			Paragraph paragraph = row.ModelRow.Paragraph;
			if (paragraph.IsInList()) {
				BeginList(row);
				return;
			}
			TextRunBase textRun = paragraph.PieceTable.Runs[paragraph.FirstRunIndex];
			CultureInfo documentLanguage = textRun.RightToLeft? textRun.LangInfo.Bidi : textRun.LangInfo.Latin;
			Field? tocField = this.GetCurrentTOCField(row);
			if (tocField != null) {
				currentParagraph = BeginAccessibleObject(AccessibleRole.TableOfContentsItem, null, documentLanguage);
				AddTocItem(tocField, currentParagraph);
			} else {
				int outlineLevel = paragraph.OutlineLevel;
				// Outline level 0 means body text; levels above 0 become headings through
				// GetHeadingRole.
				AccessibleRole headingRole = outlineLevel > 0 ? GetHeadingRole(outlineLevel) : AccessibleRole.Paragraph;
				currentParagraph = BeginAccessibleObject(headingRole, null, documentLanguage);
			}
		}

		/// <summary>
		/// Returns the first TOC field, in the piece table's field order, whose result runs overlap
		/// the row's runs. The result spans Start to End - 1. The row matches if it contains the
		/// first result run, contains the last one, or lies inside the result. Example: result runs
		/// 10..19 (End = 20) and row runs 5..12 match, because the row contains run 10.
		/// </summary>
		Field? GetCurrentTOCField(LayoutRow row) { 
			Paragraph paragraph = row.ModelRow.Paragraph;
			foreach (Field field in paragraph.PieceTable.Fields) {
				if (!field.IsToc) 
					continue;
				RunIndex rowStart = row.ModelRow.Boxes.First.StartPos.RunIndex;
				RunIndex rowEnd = row.ModelRow.Boxes.Last.EndPos.RunIndex;
				RunIndex tocFieldResultStart = field.Result.Start;
				RunIndex tocFieldResultEnd = field.Result.End - 1;
				if ((rowStart <= tocFieldResultStart && rowEnd >= tocFieldResultStart) ||
					(rowStart <= tocFieldResultEnd && rowEnd >= tocFieldResultEnd) ||
					(rowStart >= tocFieldResultStart && rowEnd <= tocFieldResultEnd))
					return field;
			}
			return null;
		}

		/// <summary>
		/// Keeps the TOC item tags of one field in creation order. EndTOC later gathers them under
		/// one TableOfContents tag.
		/// </summary>
		void AddTocItem(Field field, ExtendedAccessibleObject accessibleObject) {
			List<IExtendedAccessibleObject>? refList = new List<IExtendedAccessibleObject>();
			if(TocFieldsAccessibleObjects.TryGetValue(field, out refList))
				refList.Add(accessibleObject);
			else
			TocFieldsAccessibleObjects.Add(field, new List<IExtendedAccessibleObject> { accessibleObject });
		}

		/// <summary>
		/// The tag closes only on the paragraph's last row, and not while the paragraph is
		/// registered as continuing. EndTOC runs for every row, because a TOC result can end on any
		/// row.
		/// </summary>
		void EndParagraph(LayoutRow row) {
			Paragraph paragraph = row.ModelRow.Paragraph;
			if (Exporter.CurrentRow.IsLastParagraphRow && !ContinuousLayoutElements.ContainsKey(paragraph)) {
				if (paragraph.IsInList())
					EndList(row);
				else
					EndAccessibleObject(currentParagraph);
				TryMoveAccessibleObject(row);
				currentParagraph = null;
			}
			EndTOC(row);
		}

		/// <summary>
		/// Runs when the row contains the field result's last run (End - 1). An empty
		/// TableOfContents tag is opened and closed, moved relative to the last TOC item, and then
		/// every collected item is reparented under it.
		/// </summary>
		void EndTOC(LayoutRow row) {
			Field? field = GetCurrentTOCField(row);
			if (field != null) {
				RunIndex rowStart = row.ModelRow.Boxes.First.StartPos.RunIndex;
				RunIndex rowEnd = row.ModelRow.Boxes.Last.EndPos.RunIndex;
				RunIndex lastArrow = field.Result.End - 1;
				if (rowStart <= lastArrow && rowEnd >= lastArrow) {
					List<IExtendedAccessibleObject>? refList = new List<IExtendedAccessibleObject>();
					if (TocFieldsAccessibleObjects.TryGetValue(field, out refList)) {
						ExtendedAccessibleObject? dummyTocRowAccessibleObject = BeginAccessibleObject(AccessibleRole.TableOfContents);
						EndAccessibleObject(dummyTocRowAccessibleObject);
						MoveAccessibleObject(dummyTocRowAccessibleObject.LogicalStructureElement, refList[refList.Count - 1].LogicalStructureElement);
						foreach (IExtendedAccessibleObject accessibleObject in refList) {
							MoveAccessibleObjectToNewParent(accessibleObject.LogicalStructureElement, dummyTocRowAccessibleObject.LogicalStructureElement);
						}
					}
				}
			}
		}

		/// <summary>
		/// A cell piece whose content does not start at the cell's range start is a continuation.
		/// Its paragraph tags are reparented under the cell tag registered by the first piece in
		/// VisitTableCell.
		/// </summary>
		void TryMoveAccessibleObject(LayoutRow row) {
			LayoutTableCell tableCell = row.Parent as LayoutTableCell;
			if (tableCell == null)
				return;
			FixedRange contentRange = GetContentRange(tableCell.SortedLayoutElements.Values);
			if (tableCell.Range.Start == contentRange.Start)
				return;
			IExtendedAccessibleObject element;
			if (ContinuousLayoutElements.TryGetValue(tableCell.ModelTableCell.Cell, out element))
				MoveAccessibleObjectToNewParent(currentParagraph.LogicalStructureElement, element.LogicalStructureElement);
		}

		/// <summary>
		/// Levels 1 to 5 map directly. Level 6 and any other value give Heading6; for example,
		/// level 8 gives Heading6.
		/// </summary>
		AccessibleRole GetHeadingRole(int outlineLevel) {
			switch (outlineLevel) {
				case 1:
					return AccessibleRole.Heading1;
				case 2:
					return AccessibleRole.Heading2;
				case 3:
					return AccessibleRole.Heading3;
				case 4:
					return AccessibleRole.Heading4;
				case 5:
					return AccessibleRole.Heading5;
				case 6:
				default:
					return AccessibleRole.Heading6;
			}
		}

		/// <summary>
		/// A list item is closed by unwinding the list stack through EndList. Any other open tag is
		/// closed, and currentParagraph is cleared through EndAccessibleObject's null result.
		/// </summary>
		void FinishLastRowAccessibleTags(LayoutRow lastRow) {
			if (IsHeaderFooter || isRepeatedHeaderRow)
				return;
			if (currentParagraph != null) {
				if (currentParagraph.AccessibleRole == AccessibleRole.ListItem) {
					EndList(lastRow);
					currentParagraph = null;
				} else
					currentParagraph = EndAccessibleObject(currentParagraph);
			}
		}

		/// <summary>
		/// A table split across pages has linked TableViewInfo pieces. Only the first piece opens
		/// the Table tag, and it registers that tag when more pieces follow so later rows can be
		/// reparented into it. A later piece is drawn only when its previous view belongs to the
		/// same Table; otherwise it is not visited.
		/// </summary>
		protected internal override void VisitTable(LayoutTable table) {
			if (IsHeaderFooter || isRepeatedHeaderRow) {
				base.VisitTable(table);
				return;
			}
			TableViewInfo currentView = table.ModelTable;
			TableViewInfo previousView = currentView.PrevTableViewInfo;
			TableViewInfo nextView = currentView.NextTableViewInfo;

			if (previousView == null) {
				ExtendedAccessibleObject beginTable = BeginAccessibleObject(AccessibleRole.Table, currentView.Table.TableProperties.Description);
				if (nextView != null)
					TryAddContinuousLayoutElement(currentView.Table, beginTable);
				base.VisitTable(table);
				EndAccessibleObject(beginTable);
				return;
			}
			if (currentView.Table == previousView.Table)
				base.VisitTable(table);
		}

		protected internal override void VisitTableRow(LayoutTableRow tableRow) {
			// A row registered in ContinuousLayoutElements has a cell that was split across
			// pieces, so its later piece gets no new row tag.
			if (IsHeaderFooter || ContinuousLayoutElements.ContainsKey(tableRow.ModelTableRow.Row) || isRepeatedHeaderRow)
				base.VisitTableRow(tableRow);
			else {
				isRepeatedHeaderRow = tableRow.Parent is LayoutTableHeader;
				AccessibleRole role = isRepeatedHeaderRow ? AccessibleRole.TableHeaderRow : AccessibleRole.TableRow;
				ExtendedAccessibleObject newRow = BeginAccessibleObject(role);
				base.VisitTableRow(tableRow);
				EndAccessibleObject(newRow);
				// On a continued table, the row tag is moved under the Table tag opened on the
				// first piece. On the first piece it already has that parent, so nothing moves.
				TryMoveAccessibleObject(tableRow, newRow);
				isRepeatedHeaderRow = false;
			}
		}

		void TryMoveAccessibleObject(LayoutTableRow tableRow, ExtendedAccessibleObject rowAccessibleObject) {
			LayoutTable table = tableRow.Parent as LayoutTable;
			if (table == null)
				return;
			IExtendedAccessibleObject contToTable;
			if (ContinuousLayoutElements.TryGetValue(table.ModelTable.Table, out contToTable)) {
				MoveAccessibleObjectToNewParent(rowAccessibleObject.LogicalStructureElement, contToTable.LogicalStructureElement);
			}
		}

		/// <summary>
		/// Cell content is visited in layout order, so a paragraph still open at the cell's end is
		/// closed there.
		/// </summary>
		protected internal override void VisitTableCellCore(LayoutTableCell tableCell) {
			VisitInLayoutOrder(tableCell.SortedLayoutElements.Values);
		}

		protected internal override void VisitTableCell(LayoutTableCell tableCell) {
			// Empty cells skip tagging here, which also keeps GetContentRange from indexing an
			// empty list.
			if (IsHeaderFooter || tableCell.SortedLayoutElements.Count == 0 || isRepeatedHeaderRow) {
				base.VisitTableCell(tableCell);
				return;
			}
			// tableCell.Range is compared with the range of content actually in this piece.
			// Example: range start 100 and length 50, with content 100..130 on this piece, gives
			// first (same start) but not last (30 ≠ 50). The cell tag and its row are then
			// registered for later pieces.
			FixedRange contentRange = GetContentRange(tableCell.SortedLayoutElements.Values);
			bool isFirstContRow = ((tableCell.Range.Start == contentRange.Start) && !ContinuousLayoutElements.ContainsKey(tableCell.ModelTableCell.Cell));
			bool isLastContRow = ((tableCell.Range.Length == contentRange.Length));
			if (isFirstContRow) {
				ExtendedTableDataCellAccessibleObject newCell = BeginAccessibleTableCell(tableCell);
				if (!isLastContRow) {
					TryAddContinuousLayoutElement(tableCell.ModelTableCell.Cell, newCell);
					if (tableCell.Parent is LayoutTableRow)
						TryAddContinuousLayoutElement((tableCell.Parent as LayoutTableRow).ModelTableRow.Row, null);
				}
				base.VisitTableCell(tableCell);
				EndAccessibleObject(newCell);
			} else
				base.VisitTableCell(tableCell);
		}

		/// <summary>
		/// The first registration of an element wins; later calls leave the existing tag in place.
		/// </summary>
		void TryAddContinuousLayoutElement(object element, IExtendedAccessibleObject accessibleTableCell) {
			if (!ContinuousLayoutElements.ContainsKey(element))
				ContinuousLayoutElements.Add(element, accessibleTableCell);
		}

		/// <summary>
		/// The range runs from the start of the first element to the end of the last. Example:
		/// first start 40, last start 70 with length 5, gives start 40 and length 35. The list must
		/// not be empty.
		/// </summary>
		FixedRange GetContentRange(IList<RangedLayoutElementBase> elements) {
			int start = elements[0].Range.Start;
			FixedRange lastElementRange = elements[elements.Count - 1].Range;
			int end = lastElementRange.Start + lastElementRange.Length;
			return new FixedRange(start, end - start);
		}

		/// <summary>
		/// The cell tag carries the model cell's row span and column span.
		/// </summary>
		ExtendedTableDataCellAccessibleObject BeginAccessibleTableCell(LayoutTableCell tableCell) {
			ExtendedTableDataCellAccessibleObject cell = new ExtendedTableDataCellAccessibleObject(tableCell);
			cell.RowSpan = tableCell.ModelTableCell.RowSpan;
			cell.ColSpan = tableCell.ModelTableCell.Cell.ColumnSpan;
			Painter.PdfGraphics.BeginExtendedAccessibleObject(cell);
			return cell;
		}

		/// <summary>
		/// The header is visited before the table rows, so its rows are tagged first.
		/// </summary>
		protected internal override void DefaultVisitTable(LayoutTable table) {
			if (IsHeaderFooter || isRepeatedHeaderRow)
				base.DefaultVisitTable(table);
			else {
				if (table.Header != null)
					VisitTableHeader(table.Header);
				VisitLayoutElementsCollection(table.TableRows);
			}
		}

		/// <summary>
		/// The language is set only when a culture is passed and the tag has a logical structure
		/// element.
		/// </summary>
		ExtendedAccessibleObject BeginAccessibleObject(AccessibleRole role, string? description = null, CultureInfo? cultureInfo = null) {
			ExtendedAccessibleObject accessibleObject = new ExtendedAccessibleObject(role, description);
			Painter.PdfGraphics.BeginExtendedAccessibleObject(accessibleObject);
			if(accessibleObject.LogicalStructureElement != null && cultureInfo != null)
			accessibleObject.LogicalStructureElement.LanguageCulture = cultureInfo;

			return accessibleObject;
		}

		/// <summary>
		/// A null argument is ignored. The result is always null, so callers can close a tag and
		/// clear the field holding it in one assignment.
		/// </summary>
		ExtendedAccessibleObject? EndAccessibleObject(IAccessibleObject? accessibleObject) {
			if (accessibleObject != null)
				Painter.PdfGraphics.EndAccessibleObject(accessibleObject);
			return null;
		}

		void MoveAccessibleObject(PdfLogicalStructureElement element, PdfLogicalStructureElement insertAfter){
			Painter.PdfGraphics.MoveElement(element, insertAfter);
		}

		/// <summary>
		/// Detaches the element from its current parent's Kids and appends it last to the new
		/// parent, then updates Parent so both links agree. The element needs a non-null Parent
		/// unless it is already under newParent.
		/// </summary>
		void MoveAccessibleObjectToNewParent(PdfLogicalStructureElement element, PdfLogicalStructureElement newParent) {
			if (element.Parent == newParent)
				return;
			element.Parent.Kids.Remove(element);
			newParent.Kids.Add(element);
			element.Parent = newParent;
		}

		/// <summary>
		/// Frame content goes through VisitInLayoutOrder, so a paragraph left open inside the frame
		/// is closed at its end.
		/// </summary>
		protected internal override void VisitFrame(LayoutFrame frame) {
			VisitInLayoutOrder(frame.SortedLayoutElements.Values);
		}

		protected internal override void VisitInlineDrawingObjectBox(InlineDrawingObjectBox inlineDrawingObjectBox) {
			if (IsHeaderFooter || isRepeatedHeaderRow)
				base.VisitInlineDrawingObjectBox(inlineDrawingObjectBox);
			else
				inlineDrawingObjects.Push(inlineDrawingObjectBox);
		}

		/// <summary>
		/// Only a shape with a text box is wrapped in a Text tag. Other drawings are drawn without
		/// a wrapper tag here, since EndAccessibleObject ignores null.
		/// </summary>
		void ExportInlineDrawingObjectBox(InlineDrawingObjectBox inlineDrawingObjectBox) {
			ModelShape? modelShape = inlineDrawingObjectBox.ModelDrawingBox.GetDrawingObjectRun().DrawingObject as ModelShape;
			AccessibleObject? accessibleObject = null;
			if (modelShape != null && modelShape.TextBox != null)
				accessibleObject = BeginAccessibleObject(AccessibleRole.Text);
			base.VisitInlineDrawingObjectBox(inlineDrawingObjectBox);
			EndAccessibleObject(accessibleObject);
		}

		protected internal override void VisitTextBox(LayoutTextBox textBox) {
			if (IsHeaderFooter || isRepeatedHeaderRow) {
				base.VisitTextBox(textBox);
			}
			else {
				ExtendedAccessibleObject accessibleObject = BeginAccessibleObject(AccessibleRole.Text);
				base.VisitTextBox(textBox);
				EndAccessibleObject(accessibleObject);
				// Background text boxes are moved later in MoveBackgroundTextBoxes. Others are
				// moved next to their anchor paragraph immediately, if that anchor was collected.
				if(textBox.ModelFloatingObject.Placement.DisplayBehindDocumentText) {
					backgroundTextBoxes.Add(textBox, accessibleObject);
				}
				else {
					   ExtendedAccessibleObject? referencedElement;
					if (rowReferencedElements.TryGetValue(textBox, out referencedElement))
						MoveAccessibleObject(accessibleObject.LogicalStructureElement, referencedElement.LogicalStructureElement);
				}
			}
		}

		/// <summary>
		/// Only headers/footers skip the image tag; repeated header rows do not.
		/// </summary>
		protected internal override void VisitFloatingPicture(LayoutFloatingPicture floatingPicture) {
			if (IsHeaderFooter) {
				base.VisitFloatingPicture(floatingPicture);
				return;
			}
			IExtendedAccessibleObject accessibleObject = BeginImageAccessibleObject(floatingPicture.ModelFloatingObject);
			base.VisitFloatingPicture(floatingPicture);
			EndAccessibleObject(accessibleObject);

			ExtendedAccessibleObject? referencedElement;
			if (rowReferencedElements.TryGetValue(floatingPicture, out referencedElement))
				MoveAccessibleObject(accessibleObject.LogicalStructureElement, referencedElement.LogicalStructureElement);
		}

		/// <summary>
		/// Decorative pictures get a plain Graphics tag with no description or link. Others get an
		/// image tag with their description, drawing bounds and an optional link.
		/// </summary>
		IExtendedAccessibleObject BeginImageAccessibleObject(DrawingObjectBox box) {
			if (box.GetDrawingObjectRun().DrawingObjectProperties.Decorative)
				return BeginAccessibleObject(AccessibleRole.Graphics);

			string description = box.GetDrawingObjectRun().DrawingObjectProperties.Description;

			string? url = Exporter.GetUrl(box);
			string anchor = Exporter.GetAnchor(box);

			Rectangle rect = GetDrawingBounds(box.ActualSizeBounds);
			ExtendedImageAccessibleObject image = new ExtendedImageAccessibleObject(description, rect, GetAccessibleLink(url, anchor)); ;
			Painter.PdfGraphics.BeginExtendedAccessibleObject(image);
			return image;
		}

		/// <summary>
		/// A URL is preferred over an anchor. When both are null or empty, no link is attached.
		/// </summary>
		AccessibleLink? GetAccessibleLink(string url, string anchor) {
			if (!string.IsNullOrEmpty(url))
				return new AccessibleLink(url);
			else if (!string.IsNullOrEmpty(anchor))
				return new AccessibleLink(anchor);
			else
				return null;
		}

		/// <summary>
		/// Rows inside the comment reuse the paragraph opened here, because BeginParagraph does not
		/// start a new one in a comment while one is open. Only the outer Text tag is closed here.
		/// </summary>
		protected internal override void VisitComment(LayoutComment comment) {
			ExtendedAccessibleObject commentAccessibleObject = BeginAccessibleObject(AccessibleRole.Text);
			TextRunBase textRun = comment.ModelComment.Comment.PieceTable.Runs.First;
			CultureInfo documentLanguage = textRun.RightToLeft? textRun.LangInfo.Bidi : textRun.LangInfo.Latin;
			currentParagraph = BeginAccessibleObject(AccessibleRole.Paragraph, null, documentLanguage);
			base.VisitComment(comment);
			EndAccessibleObject(commentAccessibleObject);

			ExtendedAccessibleObject? referencedElement;
			if (rowReferencedElements.TryGetValue(comment, out referencedElement))
				MoveAccessibleObject(commentAccessibleObject.LogicalStructureElement, referencedElement.LogicalStructureElement);
		}

		protected internal override void VisitFootnote(LayoutFootnote footnote) {
			ExtendedAccessibleObject footnoteAccessibleObject = BeginAccessibleObject(AccessibleRole.Note);
			// The ID is "Note" followed by the run index of the note's start; for example, run 42
			// gives "Note42".
			footnoteAccessibleObject.LogicalStructureElement.StringID = "Note" + footnote.ModelBox.StartPos.RunIndex.ToString();
			base.VisitFootnote(footnote);
			EndAccessibleObject(footnoteAccessibleObject);
			ExtendedAccessibleObject? referencedElement;
			if (rowReferencedElements.TryGetValue(footnote, out referencedElement))
				MoveAccessibleObject(footnoteAccessibleObject.LogicalStructureElement, referencedElement.LogicalStructureElement);
		}

		/// <summary>
		/// Unlike footnotes, endnote tags are not moved, because rows never collect endnotes as
		/// anchored elements.
		/// </summary>
		protected internal override void VisitEndnote(LayoutEndnote endnote) {
			ExtendedAccessibleObject footnoteAccessibleObject = BeginAccessibleObject(AccessibleRole.Note);
			footnoteAccessibleObject.LogicalStructureElement.StringID = "Note" + endnote.ModelBox.StartPos.RunIndex.ToString();
			base.VisitEndnote(endnote);
			EndAccessibleObject(footnoteAccessibleObject);
		}

		protected internal override void VisitFootnoteContinuationNotice(LayoutFootnoteContinuationNotice footnoteContinuationNotice) {
			ExtendedAccessibleObject footnoteAccessibleObject = BeginAccessibleObject(AccessibleRole.Note);
			footnoteAccessibleObject.LogicalStructureElement.StringID = "Note" + footnoteContinuationNotice.ModelBox.StartPos.RunIndex.ToString();
			base.VisitFootnoteContinuationNotice(footnoteContinuationNotice);
			EndAccessibleObject(footnoteAccessibleObject);
		}

		protected internal override void VisitEndnoteContinuationNotice(LayoutEndnoteContinuationNotice endnoteContinuationNotice) {
			ExtendedAccessibleObject footnoteAccessibleObject = BeginAccessibleObject(AccessibleRole.Note);
			footnoteAccessibleObject.LogicalStructureElement.StringID = "Note" + endnoteContinuationNotice.ModelBox.StartPos.RunIndex.ToString();
			base.VisitEndnoteContinuationNotice(endnoteContinuationNotice);
			EndAccessibleObject(footnoteAccessibleObject);
		}

		/// <summary>
		/// A List tag opens when no list tag is open, or when the top item belongs to the same list
		/// at a shallower level. A ListBody opens when the next paragraph is in the same list at a
		/// deeper level. Every tag opened here is pushed with its list index and level, so EndList
		/// can unwind it.
		/// </summary>
		void BeginList(LayoutRow row) {
			Paragraph paragraph = row.ModelRow.Paragraph;
			NumberingListIndex previousListIndex = paragraph.NumberingListIndex;
			int previousListLevelIndex = paragraph.ListLevelIndex;
			AccessibleListItem? topListItem = AccessibleListItems.Count == 0 ? null : AccessibleListItems.Peek();
			if (topListItem == null || (topListItem.ListLevel < paragraph.ListLevelIndex && topListItem.NumberingListIndex == previousListIndex)) {
				BeginAccessibleListItem(AccessibleRole.List, previousListIndex, previousListLevelIndex);
			}
			BeginAccessibleListItem(AccessibleRole.ListItemBox, previousListIndex, previousListLevelIndex);
			currentParagraph = BeginAccessibleListItem(AccessibleRole.ListItem, previousListIndex, previousListLevelIndex);
			Paragraph? nextParagraph = GetNextParagraph(paragraph);
			if (nextParagraph != null && previousListIndex == nextParagraph.NumberingListIndex && previousListLevelIndex < nextParagraph.ListLevelIndex)
				BeginAccessibleListItem(AccessibleRole.ListBody, previousListIndex, previousListLevelIndex);
		}

		/// <summary>
		/// Decides how many list tags to pop from the next paragraph. A deeper level in the same
		/// list stops at ListBody, and the same or a shallower level stops at ListItemBox. No next
		/// paragraph, or a different list, pops everything including List. Example: stack List0,
		/// ListItemBox0, ListItem0 with the next paragraph at level 0 pops ListItem0 and
		/// ListItemBox0, leaving List0 open.
		/// </summary>
		void EndList(LayoutRow row) {
			Paragraph paragraph = row.ModelRow.Paragraph;
			NumberingListIndex previousListIndex = paragraph.NumberingListIndex;
			int previousListLevelIndex = paragraph.ListLevelIndex;
			Paragraph? nextParagraph = GetNextParagraph(paragraph);

			AccessibleRole itemContainerAccessibleRole = AccessibleRole.List;
			int listStructureBreak = -1;
			if (nextParagraph != null && nextParagraph.NumberingListIndex == previousListIndex) {
				if (nextParagraph.ListLevelIndex > previousListLevelIndex) {
					itemContainerAccessibleRole = AccessibleRole.ListBody;
					listStructureBreak = previousListLevelIndex;
				}
				else {
					itemContainerAccessibleRole = AccessibleRole.ListItemBox;
					if (nextParagraph.ListLevelIndex == previousListLevelIndex)
						listStructureBreak = previousListLevelIndex;
					else
						listStructureBreak = nextParagraph.ListLevelIndex;
				}
			}
			while (AccessibleListItems.Count > 0) {
				AccessibleListItem listItem = AccessibleListItems.Pop();
				EndAccessibleObject(listItem.AccessibleObject);
				AccessibleRole role = listItem.AccessibleObject.AccessibleRole;
				// Popping also stops on a matching container once only one entry remains on the
				// stack.
				if (role == itemContainerAccessibleRole && listStructureBreak >= 0 && (AccessibleListItems.Count == 1 || listItem.ListLevel <= listStructureBreak))
					return;
			}
		}

		/// <summary>
		/// Returns null for the last paragraph of the Exporter's piece table.
		/// </summary>
		Paragraph? GetNextParagraph(Paragraph paragraph) {
			ParagraphCollection paragraphs = Exporter.PieceTable.Paragraphs;
			Paragraph? result = null;
			if (paragraph.Index < new ParagraphIndex(paragraphs.Count - 1)) {
				ParagraphIndex nextIndex = paragraph.Index + 1;
				result = paragraphs[nextIndex];
			}
			return result;
		}

		ExtendedAccessibleObject? BeginAccessibleListItem(AccessibleRole role, NumberingListIndex listIndex, int listLevelIndex) {
			ExtendedAccessibleObject accObj = BeginAccessibleObject(role);
			Exporter.AccessibleListItems.Push(new AccessibleListItem(accObj, listIndex, listLevelIndex));
			return accObj;
		}

		protected internal override void VisitHeader(LayoutHeader header) {
			AccessibleObject _header = BeginAccessibleObject(AccessibleRole.Header);
			base.VisitHeader(header);
			EndAccessibleObject(_header);
		}

		protected internal override void VisitFooter(LayoutFooter footer) {
			// The footer is wrapped in a tag with the Header role.
			AccessibleObject _footer = BeginAccessibleObject(AccessibleRole.Header);
			base.VisitFooter(footer);
			EndAccessibleObject(_footer);
		}
	}
}
