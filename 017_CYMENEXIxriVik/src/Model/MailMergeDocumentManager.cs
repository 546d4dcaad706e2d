/*
 * Defines a DocumentModel subclass, marked obsolete in favour of DocumentModel itself. It builds
 * its base with the rich-edit document format dependencies and adds one mail-merge field info
 * collection per instance, exposed through a getter-only property.
 */
using System;
using CYMENEX.Data;
using CYMENEX.IxriVik.Commands.Internal;
using CYMENEX.IxriVik.API.Internal;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.ClipboardInternal;
using CYMENEX.IxriVik.Layout.Engine;
using CYMENEX.IxriVik.Api.Layout;
using CYMENEX.IxriVik.Utils;
using CYMENEX.IxriVik.Design;

namespace CYMENEX.IxriVik.Model {
	[System.Obsolete("Use the DocumentModel class instead.")]
	public class MailMergeDocumentManager : DocumentModel {
		readonly MailMergeFieldInfoCollection fieldInfoCollection = new MailMergeFieldInfoCollection();
		public MailMergeDocumentManager()
			: base(RichEditDocumentFormatsDependecies.CreateDocumentFormatsDependecies()) {
		}
		public MailMergeFieldInfoCollection FieldInfoCollection { get { return fieldInfoCollection; } }
	}
}
