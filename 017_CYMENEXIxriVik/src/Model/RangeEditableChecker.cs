/*
 * Decides whether a log-position range of one piece table may be edited under document protection.
 * Without protection, everything is editable. In the reviewing pane, a range permission must
 * contain the range. Under form-filling protection, sections that allow free editing, or a single
 * editable content control, grant access. Comments and notes are checked against permissions of
 * the main piece table, and other text needs a granted range permission that contains it.
 * IsRangeContainsNotEditableContentControls separately reports content controls that block
 * changing a run range.
 */
using System.Collections.Generic;
using CYMENEX.Drawing;
using CYMENEX.Utils;
using CYMENEX.Office.Core;
using CYMENEX.IxriVik.Native;
using System.Linq;

namespace CYMENEX.IxriVik.Model {
	#region RangeEditableChecker
	internal class RangeEditableChecker {
		readonly PieceTable pieceTable;
		public RangeEditableChecker(PieceTable pieceTable) {
			this.pieceTable = pieceTable;
		}
		DocumentModel DocumentModel { get { return pieceTable.DocumentModel; } }
		/// <summary>
		/// The checks run in order and the first that applies decides; the section check is the
		/// exception, because it can only grant and otherwise falls through.
		/// </summary>
		public bool CanEditRange(DocumentLogPosition start, DocumentLogPosition end) {
			if (!DocumentModel.IsDocumentProtectionEnabled)
				return true;
			if (DocumentModel.IsReviewingPane)
				return CheckPermissionsForReviewPane(pieceTable.RangePermissions, start, end);
			if (ShouldCheckSectionPermission() && CanEditSectionsInRange(start, end))
				return true;
			if (pieceTable.IsComment)
				return CheckPermissionsForComment();
			if (pieceTable.IsNote)
				return CheckPermissionsForNote();
			return CheckPermissionsForDocument(pieceTable.RangePermissions, start, end);
		}
		/// <summary>
		/// Returns true when any control in the run range cannot be deleted, or when the range
		/// starts inside the first control or ends inside the last one and that control cannot be
		/// edited.
		/// </summary>
		internal bool IsRangeContainsNotEditableContentControls(RunInfo info) {
			List<ContentControlBase> controls = pieceTable.GetContentControlsFromRange(info.NormalizedStart.RunIndex, info.NormalizedEnd.RunIndex);
			if (controls.Count == 0)
				return false;
			for (int i = 0; i < controls.Count; i++) {
				ContentControlBase control = controls[i];
				if (control.ControlCantBeDeleted)
					return true;
			}
			ContentControlBase first = controls.First();
			if (first.StartRunIndex < info.NormalizedStart.RunIndex && !CanEditContentControl(first))
				return true;
			ContentControlBase last = controls.Last();
			if (last.EndRunIndex > info.NormalizedEnd.RunIndex)
				return !CanEditContentControl(last);
			return false;
		}
		/// <summary>
		/// Checkbox, picture and drop-down list controls, and controls with read-only content,
		/// count as not editable; any other control is editable.
		/// </summary>
		private bool CanEditContentControl(ContentControlBase control) {
			if (control.Type == ContentControlType.Checkbox)
				return false;
			if (control.Type == ContentControlType.Picture)
				return false;
			if (control.Type == ContentControlType.DropDownList)
				return false;
			if (control.ContentIsReadonly)
				return false;
			return true;
		}
		private bool ShouldCheckSectionPermission() {
			return DocumentModel.ProtectionProperties.ProtectionType == DocumentProtectionType.FillingInForms;
		}
		private bool CanEditSectionsInRange(DocumentLogPosition start, DocumentLogPosition end) {
			if (IsSelectionCompletelyInEditableContentControl(start, end))
				return true;
			if (pieceTable.IsMain) {
				// Maps both ends to sections and refuses if any section between them allows
				// editing of form fields only; a collapsed range needs just one lookup.
				SectionIndex firstSectionIndex = pieceTable.LookupSectionIndexByParagraphIndex(pieceTable.FindParagraphIndex(start));
				SectionIndex lastSectionIndex = start == end ? firstSectionIndex : pieceTable.LookupSectionIndexByParagraphIndex(pieceTable.FindParagraphIndex(end));
				for (SectionIndex i = firstSectionIndex; i <= lastSectionIndex; i++) {
					if (DocumentModel.Sections[i].GeneralSettings.OnlyAllowEditingOfFormFields)
						return false;
				}
				return true;
			}
			else if (pieceTable.IsHeaderFooter) {
				SectionIndex sectionIndex = DocumentModel.GetActiveSectionIndex();
				return !DocumentModel.Sections[sectionIndex].GeneralSettings.OnlyAllowEditingOfFormFields;
			}
			else {
				// Other content is judged by the section holding its anchor: the referenced
				// comment's start, the note reference, or the text box position. Zero is used when
				// none applies, and a comment without a CommentContentType is allowed.
				DocumentLogPosition position = DocumentLogPosition.Zero;
				if (pieceTable.IsComment) {
					CommentContentType commentContentType = pieceTable.ContentType as CommentContentType;
					if (commentContentType == null)
						return true;
					position = commentContentType.ReferenceComment.Start;
				}
				if (pieceTable.IsNote) {
					Note note = (Note)pieceTable.ContentType;
					position = note.GetReferenceDocumentLogPosition();
				}
				if (pieceTable.IsTextBox) {
					ShapeTextBoxContentType txBxContentType = (ShapeTextBoxContentType)pieceTable.ContentType;
					position = txBxContentType.PieceTableObject.GetPosition().LogPosition;
				}
				SectionIndex sectionIndex = DocumentModel.FindSectionIndex(position);
				return !DocumentModel.Sections[sectionIndex].GeneralSettings.OnlyAllowEditingOfFormFields;
			}
		}
		private bool IsSelectionCompletelyInEditableContentControl(DocumentLogPosition start, DocumentLogPosition end) {
			// The length is end - start + 1, so a collapsed selection still covers one position.
			// Exactly one control must be found, and it must be editable.
			RunInfo documentInfo = pieceTable.FindRunInfo(start, end - start + 1);
			List<ContentControlBase> controls = pieceTable.GetContentControlsFromRange(documentInfo.NormalizedStart.RunIndex, documentInfo.NormalizedEnd.RunIndex);
			if (controls.Count != 1)
				return false;
			return CanEditContentControl(controls[0]);
		}
		bool CheckPermissionsForComment() {
			switch (DocumentModel.ProtectionProperties.ProtectionType) {
				case DocumentProtectionType.None:
				case DocumentProtectionType.AllowComments:
				case DocumentProtectionType.TrackedChanges:
					return true;
				default:
					// For any other protection type, the active comment's whole range must
					// intersect a granted permission of the main piece table.
					int commentIndex = pieceTable.FindActiveCommentIndex();
					DocumentLogPosition commentStart = pieceTable.CalculateCommentStart(commentIndex);
					DocumentLogPosition commentEnd = pieceTable.CalculateCommentEnd(commentIndex);
					return CheckPermissionsCore(DocumentModel.MainPieceTable.RangePermissions, commentStart, commentEnd, CheckIntersectsWithPermission);
			}
		}
		bool CheckPermissionsForNote() {
			Note note = (Note)pieceTable.ContentType;
			DocumentLogPosition position = note.GetReferenceDocumentLogPosition();
			// A note is editable only when its reference position lies inside a granted permission
			// of the main piece table.
			return CheckPermissionsForDocument(DocumentModel.MainPieceTable.RangePermissions, position, position);
		}
		bool CheckPermissionsForReviewPane(RangePermissionCollection permissions, DocumentLogPosition start, DocumentLogPosition end) {
			// The end is pulled back by one but not below start: for 10..15 the range checked is
			// 10..14, while 10..10 stays 10..10.
			return CheckPermissionsCore(permissions, start, Algorithms.Max(start, end - 1), CheckInsidePermission);
		}
		bool CheckPermissionsForDocument(RangePermissionCollection permissions, DocumentLogPosition start, DocumentLogPosition end) {
			return CheckPermissionsCore(permissions, start, end, CheckInsidePermission);
		}
		bool CheckPermissionsCore(RangePermissionCollection permissions, DocumentLogPosition start, DocumentLogPosition end, System.Func<RangePermission, DocumentLogPosition, DocumentLogPosition, bool> check) {
			int count = permissions.Count;
			for (int i = 0; i < count; i++)
				if (check(permissions[i], start, end))
					return true;
			return false;
		}
		bool CheckInsidePermission(RangePermission rangePermission, DocumentLogPosition start, DocumentLogPosition end) {
			// Clamps the end to the permission's own document end, and the permission's piece
			// table must also grant it.
			return rangePermission.Contains(start, Algorithms.Min(end, rangePermission.PieceTable.DocumentEndLogPosition)) && rangePermission.PieceTable.IsPermissionGranted(rangePermission);
		}
		bool CheckIntersectsWithPermission(RangePermission rangePermission, DocumentLogPosition start, DocumentLogPosition end) {
			// Intersection is enough here, and the grant is checked against this checker's own
			// piece table.
			return rangePermission.IntersectsWith(start, end) && pieceTable.IsPermissionGranted(rangePermission);
		}
	}
	#endregion
}
