/*
 * Keeps the tab order of every sheet in a workbook, both worksheets and chartsheets, and keeps the
 * type-specific lists DocumentModel.Sheets and DocumentModel.Chartsheets in step through two
 * nested visitors. Inserting takes two phases. Insert places the sheet only in its typed list and
 * records it as pending, and ApplyInserting later adds it to the tab order. Move reorders both the
 * tab order and the matching typed list, and the CanRemove overloads defer to the typed
 * collections. The remaining classes are event argument carriers holding a sheet name with old and
 * new values, or progress figures.
 */
namespace CYMENEX.SyvoRia.Model {
	using System;
	using CYMENEX.SyvoRia.Localization;
	using System.Collections.Generic;
	using Office;
	using Point = System.Drawing.Point;
	using Size = System.Drawing.Size;
	using CYMENEX.SyvoRia.Utils;
	using CYMENEX.Data;
	/// <summary>
	/// An index here is a tab position across all sheet kinds, so it usually differs from the same
	/// sheet's index in its typed list.
	/// </summary>
	public class SheetOrderCollection : WorksheetCollectionBase<InternalSheetBase> {
		readonly DocumentModel documentModel;
		readonly SheetRemoveHelper removeHelper;
		readonly SheetInsertHelper insertHelper;
		public SheetOrderCollection(DocumentModel documentModel)
			: base(documentModel) {
			this.documentModel = documentModel;
			this.removeHelper = new SheetRemoveHelper(DocumentModel);
			this.insertHelper = new SheetInsertHelper(DocumentModel);
		}
		public DocumentModel DocumentModel { get { return documentModel; } }
		public Worksheet TryGetWorksheetByIndex(int index) {
			return TryGetItemByIndexCore<Worksheet>(index);
		}
		public Chartsheet TryGetChartsheetByIndex(int index) {
			return TryGetItemByIndexCore<Chartsheet>(index);
		}
		/// <summary>
		/// Returns null both for an out-of-range index and for a sheet at that position that is not
		/// of type T.
		/// </summary>
		T TryGetItemByIndexCore<T>(int index) where T : InternalSheetBase {
			if (index < 0 || index >= Count)
				return null;
			return this[index] as T;
		}
		/// <summary>
		/// Scans from the end and removes only the first match found, which is the last sheet with
		/// that id. Nothing happens if no sheet matches.
		/// </summary>
		public void RemoveBySheetId(int sheetId) {
			for (int i = Count - 1; i >= 0; i--) {
				if (this[i].SheetId == sheetId) {
					RemoveAt(i);
					return;
				}
			}
		}
		/// <summary>
		/// Does not add the sheet here. The helper puts it into its typed list and keeps index and
		/// sheet pending until ApplyInserting runs.
		/// </summary>
		public override void Insert(int index, InternalSheetBase sheet) {
			this.insertHelper.Insert(index, sheet);
		}
		/// <summary>
		/// Does nothing when no insert is pending, and clears the pending state afterwards, so a
		/// repeated call adds nothing.
		/// </summary>
		protected internal void ApplyInserting() {
			this.insertHelper.InsertCore();
		}
		/// <summary>
		/// Calls base.Insert directly so the overridden Insert, which would insert into the typed
		/// list again, is bypassed.
		/// </summary>
		protected internal void InsertCore(int index, InternalSheetBase sheet) {
			base.Insert(index, sheet);
		}
		/// <summary>
		/// Throws if the sheet belongs to another workbook or fewer than two sheets exist, and
		/// returns silently if the sheet is absent or already at newIndex. For example, with order
		/// [W1, C1, W2], moving W2 to 0 gives [W2, W1, C1], and zero worksheets precede index 0, so
		/// Sheets.Move(0, W2) follows.
		/// </summary>
		public void Move(int newIndex, InternalSheetBase sheet) {
			if (!ReferenceEquals(sheet.Workbook, DocumentModel))
				SpreadsheetExceptions.ThrowInvalidOperationException(SyvoRiaStringId.Msg_ErrorWorksheetToBeDeletedNotFound);
			if (Count < 2)
				SpreadsheetExceptions.ThrowInvalidOperationException(SyvoRiaStringId.Msg_ErrorDeleteSingularWorksheet);
			int oldIndex = IndexOf(sheet);
			if (oldIndex < 0)
				return;
			if (oldIndex == newIndex)
				return;
			// Uses the base methods, so the typed lists are not touched until the switch below.
			base.RemoveAt(oldIndex);
			base.Insert(newIndex, sheet);
			switch (sheet.SheetType) {
				case SheetType.ChartSheet:
					DocumentModel.Chartsheets.Move(GetSheetCountBeforeByType(newIndex, SheetType.ChartSheet), (Chartsheet)sheet);
					break;
				case SheetType.RegularWorksheet:
					DocumentModel.Sheets.Move(GetSheetCountBeforeByType(newIndex, SheetType.RegularWorksheet), (Worksheet)sheet);
					break;
			}
		}
		/// <summary>
		/// Sets UseNotification so the visitor asks the matching typed collection, then returns
		/// what that collection reports.
		/// </summary>
		public IModelErrorInfo CanRemove(InternalSheetBase sheet) {
			this.removeHelper.UseNotification = true;
			sheet.Visit(this.removeHelper);
			return this.removeHelper.Result;
		}
		/// <summary>
		/// Compares only the count against the number of visible sheets. With 3 visible sheets,
		/// removing 3 gives SingularWorksheetCanNotBeDeleted, while removing 2 gives null.
		/// </summary>
		public IModelErrorInfo CanRemove(int sheetsCount) {
			if (sheetsCount >= this.DocumentModel.GetVisibleSheets().Count)
				return new ModelErrorInfo(ModelErrorType.SingularWorksheetCanNotBeDeleted);
			return null;
		}
		/// <summary>
		/// The count check runs first, then each sheet is visited in turn, and the first non-null
		/// result is returned.
		/// </summary>
		public IModelErrorInfo CanRemove(IList<InternalSheetBase> selectedSheets) {
			var canRemoveResult = CanRemove(selectedSheets.Count);
			if(canRemoveResult != null)
				return canRemoveResult;
			this.removeHelper.UseNotification = true;
			foreach (var i in selectedSheets) {
				i.Visit(this.removeHelper);
				if (this.removeHelper.Result != null)
					return this.removeHelper.Result;
			}
			return null;
		}
		/// <summary>
		/// Counts sheets of the given type at tab positions 0 through index - 1.
		/// </summary>
		int GetSheetCountBeforeByType(int index, SheetType sheetType) {
			int count = 0;
			for (int i = 0; i < index; i++)
				if (this[i].SheetType == sheetType)
					count++;
			return count;
		}
		/// <summary>
		/// Result is null whenever UseNotification is false.
		/// </summary>
		class SheetRemoveHelper : ISheetVisitor {
			readonly DocumentModel documentModel;
			public SheetRemoveHelper(DocumentModel documentModel) {
				this.documentModel = documentModel;
			}
			public bool UseNotification { get; set; }
			public IModelErrorInfo Result { get; private set; }
			void ISheetVisitor.Visit(Worksheet worksheet) {
				if (UseNotification)
					Result = documentModel.Sheets.CanRemove(worksheet);
				else
					Result = null;
			}
			void ISheetVisitor.Visit(Chartsheet chartsheet) {
				Result = UseNotification ? documentModel.Chartsheets.CanRemove(chartsheet) : null;
			}
		}
		/// <summary>
		/// An index of -1 or a null sheet means no insert is pending.
		/// </summary>
		class SheetInsertHelper : ISheetVisitor {
			readonly DocumentModel documentModel;
			int index;
			InternalSheetBase sheet;
			public SheetInsertHelper(DocumentModel documentModel) {
				this.documentModel = documentModel;
				this.index = -1;
			}
			DocumentModel DocumentModel { get { return this.documentModel; } }
			public void Insert(int index, InternalSheetBase sheet) {
				this.index = index;
				this.sheet = sheet;
				sheet.Visit(this);
			}
			public void InsertCore() {
				if (this.index == -1 || this.sheet == null)
					return;
				DocumentModel.SheetOrderCollection.InsertCore(index, sheet);
				this.index = -1;
				this.sheet = null;
			}
			/// <summary>
			/// The new sheet is not yet in the tab order, so the search finds the worksheet
			/// currently at or after the target position. For example, with order [W1, C1, W2] and
			/// an insert at 1, W2 is found at Sheets index 1, so the new sheet becomes Sheets[1].
			/// If no later worksheet exists, it is appended.
			/// </summary>
			void ISheetVisitor.Visit(Worksheet worksheet) {
				Worksheet nextSheet = GetNextSheet<Worksheet>(this.index);
				int sheetIndex = nextSheet != null ? DocumentModel.Sheets.IndexOf(nextSheet) : DocumentModel.SheetCount;
				DocumentModel.Sheets.Insert(sheetIndex, worksheet);
			}
			void ISheetVisitor.Visit(Chartsheet chartsheet) {
				Chartsheet nextSheet = GetNextSheet<Chartsheet>(this.index);
				int sheetIndex = nextSheet != null ? DocumentModel.Chartsheets.IndexOf(nextSheet) : DocumentModel.Chartsheets.Count;
				DocumentModel.Chartsheets.Insert(sheetIndex, chartsheet);
			}
			/// <summary>
			/// Returns the first sheet of type T at or after startIndex in the tab order, or null
			/// if there is none.
			/// </summary>
			T GetNextSheet<T>(int startIndex) where T : InternalSheetBase {
				SheetOrderCollection sheetOrder = DocumentModel.SheetOrderCollection;
				for (int i = startIndex; i < sheetOrder.Count; i++) {
					T sheet = sheetOrder[i] as T;
					if (sheet != null)
						return sheet;
				}
				return null;
			}
		}
	}
	/// <summary>
	/// Tells handlers whether binding notifications should be suppressed for this content change.
	/// </summary>
	public class DocumentContentChangedEventArgs : EventArgs {
		readonly bool suppressBindingNotifications;
		public DocumentContentChangedEventArgs(bool suppressBindingNotifications) {
			this.suppressBindingNotifications = suppressBindingNotifications;
		}
		public bool SuppressBindingNotifications { get { return suppressBindingNotifications; } }
	}
	public class SheetVisibleStateChangedEventArgs : Spreadsheet.SheetEventArgsBase {
		readonly SheetVisibleState oldValue;
		readonly SheetVisibleState newValue;
		public SheetVisibleStateChangedEventArgs(string sheetName, SheetVisibleState oldValue, SheetVisibleState newValue) : base(sheetName) {
			this.oldValue = oldValue;
			this.newValue = newValue;
		}
		public SheetVisibleState OldValue { get { return oldValue; } }
		public SheetVisibleState NewValue { get { return newValue; } }
	}
	public class SheetTabColorChangedEventArgs : Spreadsheet.SheetEventArgsBase {
		readonly System.Drawing.Color oldValue;
		readonly System.Drawing.Color newValue;
		public SheetTabColorChangedEventArgs(string sheetName, System.Drawing.Color oldValue, System.Drawing.Color newValue) : base(sheetName) {
			this.oldValue = oldValue;
			this.newValue = newValue;
		}
		public System.Drawing.Color OldValue { get { return oldValue; } }
		public System.Drawing.Color NewValue { get { return newValue; } }
	}
	public class SheetTabSelectedChangedEventArgs : Spreadsheet.SheetEventArgsBase {
		public SheetTabSelectedChangedEventArgs(string sheetName, bool oldValue, bool newValue):base(sheetName) {
			this.OldValue = oldValue;
			this.NewValue = newValue;
		}
		public bool OldValue { get; }
		public bool NewValue { get; }
	}
	public class CellRemovingEventArgs: Spreadsheet.SheetEventArgsBase {
		readonly CellKey key;
		public CellRemovingEventArgs(string sheetName, CellKey key) : base(sheetName) {
			this.key = key;
		}
		public CellKey Key { get { return key; } }
	}
	/// <summary>
	/// Carries an operation's display name together with its progress range and starting value.
	/// </summary>
	public class OperationStartedEventArgs : EventArgs {
		public OperationStartedEventArgs(string displayName, int minProgress, int maxProgress, int currentProgress) {
			DisplayName = displayName;
			MinProgress = minProgress;
			MaxProgress = maxProgress;
			CurrentProgress = currentProgress;
		}
		public string DisplayName { get; private set; }
		public int MinProgress { get; private set; }
		public int MaxProgress { get; private set; }
		public int CurrentProgress { get; private set; }
	}
	/// <summary>
	/// Carries only the current progress value of a running operation.
	/// </summary>
	public class ProgressTrackingEventArgs : EventArgs {
		public ProgressTrackingEventArgs(int currentProgress) {
			CurrentProgress = currentProgress;
		}
		public int CurrentProgress { get; private set; }
	}
}
