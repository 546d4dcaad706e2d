/*
 * Immutable payload recording which DocumentModelChangeType came with setting the document
 * content.
 */
using System;

namespace CYMENEX.SyvoRia.Model {
	public class DocumentContentSettedEventArgs : EventArgs {
		public DocumentContentSettedEventArgs(DocumentModelChangeType changeType) {
			this.ChangeType = changeType;
		}
		#region Properties
		public DocumentModelChangeType ChangeType { get; }
		#endregion
	}
}
