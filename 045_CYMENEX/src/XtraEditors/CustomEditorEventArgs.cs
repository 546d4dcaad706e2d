/*
 * Carries a field name and the repository item chosen for it; the item has a setter, so a handler
 * can swap in a different editor.
 */
using System;
using CYMENEX.XtraEditors.Repository;

namespace CYMENEX.XtraEditors {
	public class CustomEditorEventArgs: EventArgs {
		string fieldName;
		RepositoryItem repositoryItem;
		public CustomEditorEventArgs(string fieldName, RepositoryItem repositoryItem) {
			this.fieldName = fieldName;
			this.repositoryItem = repositoryItem;
		}
		public string FieldName {
			get {
				return fieldName;
			}
		}
		public RepositoryItem RepositoryItem {
			get {
				return repositoryItem;
			}
			set {
				repositoryItem = value;
			}
		}
	}
}
