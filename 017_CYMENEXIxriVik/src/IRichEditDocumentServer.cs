/*
 * Declares the central document server contract for loading, saving, editing and mail-merging rich
 * text documents. Content can be reached as whole-document text or byte properties, one per
 * format, or through the Stream and byte[] overloads of LoadDocument and SaveDocument. Most format
 * properties have a matching Changed event. The server is also a service container, so features
 * are fetched or swapped with GetService and ReplaceService, and it is disposable, with IsDisposed
 * reporting that state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using CYMENEX.Office;
using CYMENEX.Utils;
using CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.Internal;

namespace CYMENEX.IxriVik {
	#region IRichEditDocumentServer
	/// <summary>
	/// IServiceContainer already extends IServiceProvider, so listing both adds no members.
	/// GetService&lt;T&gt; and ReplaceService&lt;T&gt; below sit beside the container and accept
	/// only reference types.
	/// </summary>
	public interface IRichEditDocumentServer : IBatchUpdateable, IServiceContainer, IServiceProvider, IDisposable {
		#region Properties
		bool IsDisposed { get; }
		CYMENEX.IxriVik.Model.DocumentModelAccessor Model { get; }
		float DpiX { get; }
		float DpiY { get; }
		bool Modified { get; set; }
		/// <summary>
		/// Every property from RtfText to DotBytes has a matching ...Changed event among the events
		/// below, while Text has none.
		/// </summary>
		string Text { get; set; }
		string RtfText { get; set; }
		string HtmlText { get; set; }
		string MhtText { get; set; }
		string WordMLText { get; set; }
		byte[] OpenXmlBytes { get; set; }
		byte[] DocmBytes { get; set; }
		byte[] DotxBytes { get; set; }
		byte[] DotmBytes { get; set; }
		byte[] FlatOpcBytes { get; set; }
		byte[] FlatOpcTemplateBytes { get; set; }
		byte[] FlatOpcMacroEnabledBytes { get; set; }
		byte[] FlatOpcMacroEnabledTemplateBytes { get; set; }
		byte[] OpenDocumentBytes { get; set; }
		byte[] DocBytes { get; set; }
		byte[] DotBytes { get; set; }
		Document Document { get; }
		DocumentUnit Unit { get; set; }
		DocumentLayoutUnit LayoutUnit { get; set; }
		RichEditControlOptionsBase Options { get; }
		InnerRichEditDocumentServer InnerServer { get; }
		ICollection<IHyphenationDictionary> HyphenationDictionaries { get; }
		#endregion
		#region Events
		event EventHandler SelectionChanged;
		event EventHandler DocumentLoaded;
		event EventHandler EmptyDocumentCreated;
		event CancelEventHandler DocumentClosing;
		event EventHandler ContentChanged;
		event EventHandler RtfTextChanged;
		event EventHandler HtmlTextChanged;
		event EventHandler MhtTextChanged;
		event EventHandler WordMLTextChanged;
		event EventHandler OpenXmlBytesChanged;
		event EventHandler DocmBytesChanged;
		event EventHandler DotxBytesChanged;
		event EventHandler DotmBytesChanged;
		event EventHandler FlatOpcBytesChanged;
		event EventHandler FlatOpcTemplateBytesChanged;
		event EventHandler FlatOpcMacroEnabledBytesChanged;
		event EventHandler FlatOpcMacroEnabledTemplateBytesChanged;
		event EventHandler OpenDocumentBytesChanged;
		event EventHandler DocBytesChanged;
		event EventHandler DotBytesChanged;
		event EventHandler ModifiedChanged;
		event EventHandler UnitChanging;
		event EventHandler UnitChanged;
		event EventHandler DocumentPropertiesChanged;
		event EventHandler CustomPropertiesChanged;
		event EventHandler DocumentEncryptionChanged;
		event CalculateDocumentVariableEventHandler CalculateDocumentVariable;
		event TrackedMovesConflictEventHandler TrackedMovesConflict;
		event BeforeImportEventHandler BeforeImport;
		event BeforeExportEventHandler BeforeExport;
		event EventHandler AfterExport;
		event EventHandler InitializeDocument;
		event MailMergeStartedEventHandler MailMergeStarted;
		event MailMergeRecordStartedEventHandler MailMergeRecordStarted;
		event MailMergeRecordFinishedEventHandler MailMergeRecordFinished;
		event MailMergeFinishedEventHandler MailMergeFinished;
		/// <summary>
		/// Encryption problems surface through three separate events, each with its own handler
		/// type: password requested, password check failed and integrity check failed.
		/// </summary>
		event EncryptedFilePasswordRequestedEventHandler EncryptedFilePasswordRequested;
		event EncryptedFilePasswordCheckFailedEventHandler EncryptedFilePasswordCheckFailed;
		event EncryptedFileIntegrityCheckFailedEventHandler EncryptedFileIntegrityCheckFailed;
		event EventHandler<BeforeEncodingDetectionEventArgs> BeforeEncodingDetection;
		#endregion
		/// <summary>
		/// The suppressed analysis rule is the one against default parameters, which this method
		/// uses.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1026")]
		bool CreateNewDocument(bool raiseDocumentClosing = false);
		bool LoadDocument(Stream stream, DocumentFormat documentFormat);
		/// <summary>
		/// SaveDocument has four forms: it writes into a caller-supplied Stream or returns a byte
		/// array, each with or without EncryptionSettings.
		/// </summary>
		void SaveDocument(Stream stream, DocumentFormat documentFormat);
		void SaveDocument(Stream stream, DocumentFormat documentFormat, EncryptionSettings encryptionSettings);
		byte[] SaveDocument(DocumentFormat documentFormat);
		byte[] SaveDocument(DocumentFormat documentFormat, EncryptionSettings encryptionSettings);
		bool LoadDocumentTemplate(Stream stream, DocumentFormat documentFormat);
		MailMergeOptions CreateMailMergeOptions();
		void MailMerge(Document document);
		void MailMerge(MailMergeOptions options, Document targetDocument);
		/// <summary>
		/// EditorBrowsable(Never) and Browsable(false) hide this overload from code completion and
		/// designers, and Obsolete warns callers at build time, pointing them to the other
		/// MailMerge overloads.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[Obsolete("This method has become obsolete. Use another MailMerge method overload with appropriate parameters instead.")]
		void MailMerge(IRichEditDocumentServer documentServer);
		/// <summary>
		/// This overload is hidden and flagged in the same way as the one above, for the
		/// options-plus-target-server form.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[Obsolete("This method has become obsolete. Use another MailMerge method overload with appropriate parameters instead.")]
		void MailMerge(MailMergeOptions options, IRichEditDocumentServer targetDocumentServer);
		/// <summary>
		/// The remaining targets are a file name or a Stream with an explicit format, each with or
		/// without MailMergeOptions. CreateMailMergeOptions returns that options type.
		/// </summary>
		void MailMerge(string fileName, DocumentFormat format);
		void MailMerge(Stream stream, DocumentFormat format);
		void MailMerge(MailMergeOptions options, string fileName, DocumentFormat format);
		void MailMerge(MailMergeOptions options, Stream stream, DocumentFormat format);
		T GetService<T>() where T : class;
		/// <summary>
		/// Takes and returns the same T, with the same class constraint as GetService&lt;T&gt;.
		/// </summary>
		T ReplaceService<T>(T newService) where T : class;
	}
	#endregion
}
