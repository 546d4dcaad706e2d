/*
 * Event payloads for defined names at two scopes. The sheet-level clear carries only the
 * worksheet. The workbook-level add, remove, clear and rename payloads carry the workbook, which
 * their base requires to be non-null, plus the affected name where there is one.
 */
namespace CYMENEX.SyvoRia.Model {
	using CYMENEX.Utils;

	public class DefinedNameWorksheetCollectionClearEventArgs : WorksheetsObjectChangedEventArgsBase {
		public DefinedNameWorksheetCollectionClearEventArgs(Worksheet worksheet)
			: base(worksheet) {
		}
	}

	public class DefinedNameAddEventArgs : WorkbooksObjectChangedEventArgsBase {
		public DefinedNameAddEventArgs(DocumentModel workbook, DefinedName definedName)
			: base(workbook) {
			Guard.ArgumentNotNull(definedName, nameof(definedName));
			this.DefinedName = definedName;
		}
		public DefinedName DefinedName { get; }
	}

	public class DefinedNameRemoveEventArgs : WorkbooksObjectChangedEventArgsBase {
		public DefinedNameRemoveEventArgs(DocumentModel workbook, DefinedName definedName)
			: base(workbook) {
			Guard.ArgumentNotNull(definedName, nameof(definedName));
			this.DefinedName = definedName;
		}
		public DefinedName DefinedName { get; }
	}

	public class DefinedNameWorkbookCollectionClearEventArgs : WorkbooksObjectChangedEventArgsBase {
		public DefinedNameWorkbookCollectionClearEventArgs(DocumentModel workbook) : base(workbook) {
		}
	}

	public class AfterDefinedNameRenamedEventArgs : WorkbooksObjectChangedEventArgsBase {
		/// <summary>
		/// The rename payload keeps the name object together with both name strings, and none of
		/// the three is checked for null, unlike the add and remove payloads.
		/// </summary>
		public AfterDefinedNameRenamedEventArgs(DocumentModel workbook, DefinedName name, string oldName, string newName)
			: base(workbook) {
			this.DefinedName = name;
			OldName = oldName;
			NewName = newName;
		}
		public DefinedName DefinedName { get; }
		public string OldName { get; }
		public string NewName { get; }
	}
}
