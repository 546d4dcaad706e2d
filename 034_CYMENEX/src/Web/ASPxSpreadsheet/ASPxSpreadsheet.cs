/*
 * A server-side spreadsheet control that binds to a shared work session identified by a Guid and
 * reaches the loaded workbook through that session. Settings live in a string-keyed dictionary,
 * and the setters for read-only mode, autosave and the autosave timeout push their values into the
 * current session. Opening a document runs through OpenCore, ChangeDocumentWorkSession and
 * SetSessionGuid, which detaches from the previous session, stores the new Guid and resyncs
 * settings. Most accessors go through GetCurrentWorkSessions, which creates an empty session when
 * no Guid is assigned, so merely reading Document or DocumentId can open one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using CYMENEX.Drawing;
using CYMENEX.Spreadsheet;
using CYMENEX.Spreadsheet.Functions;
using CYMENEX.Utils;
using CYMENEX.Web.ASPxSpreadsheet.Internal;
using CYMENEX.Web.ASPxSpreadsheet.Internal.JSONTypes;
using CYMENEX.Web.ASPxSpreadsheet.Localization;
using CYMENEX.Web.Office;
using CYMENEX.Web.Office.Internal;
using CYMENEX.SyvoRia;
using CYMENEX.SyvoRia.Internal;
using Microsoft.AspNetCore.Html;

namespace CYMENEX.Web.ASPxSpreadsheet {
	public class ASPxSpreadsheet : OfficeWorkSessionControl, IAutoSaveControl {
		protected internal const string SpreadsheetResourcePrefix = "CYMENEX.AspNetCore.Spreadsheet.";
		/// <summary>
		/// Backing store for every setting below; a key that was never set is not present, so the
		/// getter returns the caller's default without storing it.
		/// </summary>
		Dictionary<string, object> properties = new Dictionary<string, object>();
		/// <summary>
		/// Guid.Empty means no work session is attached; WorkSessionGuidAssigned tests exactly
		/// this.
		/// </summary>
		Guid workSessionGuid = Guid.Empty;
		/// <summary>
		/// Nesting counter for the saving-call lock, which counts as locked while the value is
		/// above zero.
		/// </summary>
		int raiseSavingCallLockCount;
		public SpreadsheetViewSettings SettingsView { get; } = new SpreadsheetViewSettings();
		public string ID { get; set; }
		public string ClientID { get => ID; }
		public virtual bool IsInternalServiceCallback() {
			return false;
		}
		public void ResetControlHierarchy() {
		}
		protected void AssignedSettingsToInnerCont() {
		}
		public void RaiseWorksessionChanged() {
		}
		protected internal void LayoutChanged() {
		}
		protected bool IsMvcResourcesRender() {
			return false;
		}
		/// <summary>
		/// The stored value is cast to T, so a key must be read with the type it was written with;
		/// "AutoSaveTimeout", for example, is read back as a TimeSpan.
		/// </summary>
		public T GetProperty<T>(string key, T defaultValue) {
			if(properties.ContainsKey(key))
				return (T)properties[key];
			return defaultValue;
		}
		/// <summary>
		/// Overwrites an existing key or adds a new one; no change notification happens here, so
		/// setters that need side effects call them themselves.
		/// </summary>
		public void SetProperty<T>(string key, T value) {
			if(properties.ContainsKey(key))
				properties[key] = value;
			else
				properties.Add(key, value);
		}
		/// <summary>
		/// The typed Get/Set wrappers below all forward to GetProperty and SetProperty using the
		/// key exactly as given.
		/// </summary>
		string GetStringProperty(string key, string defaultValue) {
			return GetProperty(key, defaultValue);
		}
		void SetStringProperty(string key, string defaultValue, string value) {
			SetProperty(key, value);
		}
		bool GetBoolProperty(string key, bool defaultValue) {
			return GetProperty(key, defaultValue);
		}
		void SetBoolProperty(string key, bool defaultValue, bool value) {
			SetProperty(key, value);
		}
		object GetEnumProperty(string key, object defaultValue) {
			return GetProperty(key, defaultValue);
		}
		void SetEnumProperty(string key, object defaultValue, object value) {
			SetProperty(key, value);
		}
		object GetObjectProperty(string key, object defaultValue) {
			return GetProperty(key, defaultValue);
		}
		void SetObjectProperty(string key, object defaultValue, object value) {
			SetProperty(key, value);
		}
		/// <summary>
		/// Runs once, before the type is first used, registering the Office components; Azure
		/// compatibility is switched on when an Azure environment is detected and is never switched
		/// off here.
		/// </summary>
		static ASPxSpreadsheet() {
			OfficeRegistrationHelper.Register();
			if(!AzureCompatibility.Enable) {
				AzureCompatibility.Enable = OfficeUtils.IsAzureEnvironment();
			}
		}
		protected Guid WorkSessionGuid { get { return workSessionGuid; } }
		protected bool WorkSessionGuidAssigned() {
			return !WorkSessionGuid.Equals(Guid.Empty);
		}
		/// <summary>
		/// Guid.Empty together with an empty content container asks WorkSessions for a fresh
		/// session holding a blank document.
		/// </summary>
		protected void CreateNewWorkSession() {
			OpenWorkSession(Guid.Empty, DocumentContentContainer.Empty, ClientID);
		}
		[
		Description("Provides access to a workbook loaded into the control."),
		AutoFormatDisable,
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public IWorkbook Document {
			// May create a work session as a side effect; returns null only when no session could
			// be checked out.
			get {
				SpreadsheetWorkSession workSession = GetCurrentWorkSessions();
				LayoutChanged();
				return workSession != null ? workSession.WebSpreadsheetControl.InnerControl.Document : null;
			}
		}
		[
		Description("Specifies the unique identifier of the active document."),
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public string DocumentId {
			get {
				SpreadsheetWorkSession workSession = GetCurrentWorkSessions();
				return workSession != null ? workSession.DocumentPathOrID : null;
			}
			// Assigning the current value is a no-op; any other value must pass the uniqueness
			// check before it replaces the session's path or ID.
			set {
				if(value == DocumentId)
					return;
				WorkSessions.CheckDocumentIsUnique(value);
				GetCurrentWorkSessions().DocumentPathOrID = value;
			}
		}
		[
		DefaultValue(""),
		Description("Specifies the work directory."),
		NotifyParentProperty(true),
		Category("Misc"),
		AutoFormatDisable,
		Localizable(false)
		]
		public string WorkDirectory {
			// Empty by default, which HasWorkDirectory treats as having no work folder.
			get { return GetStringProperty("WorkDirectory", string.Empty); }
			set { SetStringProperty("WorkDirectory", string.Empty, value); }
		}

		[
		Category("Behavior"),
		DefaultValue(false),
		Description("Gets or sets a value indicating whether an end-user can change the Spreadsheet’s contents at runtime."),
		AutoFormatDisable
		]
		public bool ReadOnly {
			get { return GetBoolProperty("ReadOnly", false); }
			// When no session is attached yet the push to the inner control does nothing, and the
			// value takes effect later through PrepareInnerControl once a document opens.
			set {
				SetBoolProperty("ReadOnly", false, value);
				AssignReadOnlyToInnerControl();
			}
		}
		[
		Category("Behavior"),
		DefaultValue(true),
		Description("Gets or sets a value that specifies whether a confirmation alert should be displayed when any unsaved changes are going to be lost due to an end-user action."),
		AutoFormatDisable,
		NotifyParentProperty(true)
		]
		public bool ShowConfirmOnLosingChanges {
			get { return GetBoolProperty("ShowConfirmOnLosingChanges", true); }
			set {
				if(value == ShowConfirmOnLosingChanges) return;
				SetBoolProperty("ShowConfirmOnLosingChanges", true, value);
			}
		}
		[
		Category("Behavior"),
		DefaultValue(""),
		Description("Gets or sets the text of the confirmation message that is displayed when any unsaved data changes are going to be lost."),
		AutoFormatDisable,
		Localizable(true),
		NotifyParentProperty(true)
		]
		public string ConfirmOnLosingChanges {
			get { return GetStringProperty("ConfirmOnLosingChanges", string.Empty); }
			set {
				if(value == ConfirmOnLosingChanges) return;
				SetStringProperty("ConfirmOnLosingChanges", string.Empty, value);
			}
		}
		[
		Category("Appearance"),
		DefaultValue(true),
		Description("Gets or sets a value that specifies the Formula Bar’s visibility."),
		AutoFormatEnable
		]
		public bool ShowFormulaBar {
			// The client only receives showFormulaBar when it is false, so the default of true
			// means no entry at all.
			get { return GetBoolProperty("ShowFormulaBar", true); }
			set {
				SetBoolProperty("ShowFormulaBar", true, value);
				LayoutChanged();
			}
		}
		[
		Category("Appearance"),
		DefaultValue(false),
		Description("Specifies whether or not the ASPxSpreadsheet control is used in full-screen mode."),
		AutoFormatEnable
		]
		public bool FullscreenMode {
			get { return GetBoolProperty("FullscreenMode", false); }
			set {
				SetBoolProperty("FullscreenMode", false, value);
			}
		}
		[
		Category("Behavior"),
		DefaultValue(AutoSaveMode.Disabled),
		Description("Specifies whether the autosave mode is enabled."),
		AutoFormatDisable,
		NotifyParentProperty(true)
		]
		public AutoSaveMode AutoSaveMode {
			get { return (AutoSaveMode)GetEnumProperty("AutoSaveMode", AutoSaveMode.Disabled); }
			set {
				// Computed before storing because it compares against the old value: Disabled to
				// Enabled starts processing and syncs, Enabled to Enabled or anything to Disabled
				// only stores.
				bool startWork = value == AutoSaveMode.Enabled && AutoSaveMode != value;
				SetEnumProperty("AutoSaveMode", AutoSaveMode.Disabled, value);
				if(startWork) {
					WorkSessionProcessing.Start();
					SyncWorkSessionSettings();
				}
			}
		}

		[
		DefaultValue(typeof(TimeSpan), "00:05:00"), 
		Description("Gets or sets the timeout for auto-saving."),
		NotifyParentProperty(true),
		Category("Behavior"),
		AutoFormatDisable
		]
		public TimeSpan AutoSaveTimeout {
			get { return (TimeSpan)GetObjectProperty("AutoSaveTimeout", AutoSaveDefaultSettings.DefaultAutoSaveTimeout); }
			set {
				SetObjectProperty("AutoSaveTimeout", AutoSaveDefaultSettings.DefaultAutoSaveTimeout, value);
				// Pushed to the attached session, if any; with no session the value is picked up
				// at the next sync.
				SyncWorkSessionSettings();
			}
		}
		/// <summary>
		/// A temporary WebSpreadsheetControl is created only to reach the global custom function
		/// collection; the Contains check keeps the same function from being registered twice.
		/// </summary>
		public static void RegisterGlobalCustomFunction(ICustomFunction customFunction) {
			WebSpreadsheetControl webSpreadsheetControl = new WebSpreadsheetControl();
			if(!webSpreadsheetControl.Document.Functions.GlobalCustomFunctions.Contains(customFunction))
				webSpreadsheetControl.Document.Functions.GlobalCustomFunctions.Add(customFunction);
		}
		/// <summary>
		/// Static, so handlers are shared by every control instance rather than tied to one.
		/// </summary>
		static event CellValueChangedEventHandler CellValueChangedCore;
		[
		Description("Occurs after the cell content has been changed via the ASPxSpreadsheet UI.")
		]
		public static event CellValueChangedEventHandler CellValueChanged {
			add {
				// A handler already in the invocation list is ignored, so subscribing it twice
				// still gives one call per raise.
				if(CellValueChangedCore == null || !CellValueChangedCore.GetInvocationList().Contains(value))
					CellValueChangedCore += value;
			}
			remove {
				CellValueChangedCore -= value;
			}
		}
		static event InitializeDocumentEventHandler InitializeDocumentCore;
		[
		Description("Occurs before a document is loaded. Handle this event to set initial document settings.")
		]
		public static event InitializeDocumentEventHandler InitializeDocument {
			add {
				if(InitializeDocumentCore == null || !InitializeDocumentCore.GetInvocationList().Contains(value))
					InitializeDocumentCore += value;
			}
			remove {
				InitializeDocumentCore -= value;
			}
		}
		/// <summary>
		/// Does nothing when there are no subscribers.
		/// </summary>
		internal static void RaiseCellValueChanged(IDocumentInfo documentInfo, SpreadsheetCellEventArgs e) {
			if(CellValueChangedCore != null)
				CellValueChangedCore(documentInfo, e);
		}
		internal static void RaiseInitializeDocument(IDocumentInfo documentInfo, SpreadsheetInitializeDocumentEventArgs e) {
			if(InitializeDocumentCore != null)
				InitializeDocumentCore(documentInfo, e);
		}
		/// <summary>
		/// Acts only when a Guid is assigned, so syncing never creates a work session by itself.
		/// </summary>
		protected void SyncWorkSessionSettings() {
			if(WorkSessionGuidAssigned()) {
				SpreadsheetWorkSession workSession = GetCurrentWorkSessions();
				if(workSession != null)
					workSession.SyncSettingWithControl(this);
			}
		}
		/// <summary>
		/// Order matters: the old Guid is detached first (Guid.Empty on first attach), then the new
		/// one is stored and settings are synced to it; passing the current Guid returns early with
		/// no detach or resync.
		/// </summary>
		protected void SetSessionGuid(Guid sessionGuid, bool raiseWorkSessionChanged) {
			if(workSessionGuid == sessionGuid)
				return;
			EnsurePageUnloadHandled();
			WorkSessions.OnControlDetachFromWorkSession(workSessionGuid);
			workSessionGuid = sessionGuid;
			SyncWorkSessionSettings();
			if(raiseWorkSessionChanged)
				RaiseWorksessionChanged();
		}
		/// <summary>
		/// EnsureWorkSession guarantees a Guid before checkout, so callers get the session for that
		/// Guid and treat a null result as no session.
		/// </summary>
		protected internal SpreadsheetWorkSession GetCurrentWorkSessions() {
			if(IsMvcResourcesRender())
				return null;
			EnsureWorkSession();
			return (SpreadsheetWorkSession)WorkSessions.CheckOutWorkSession(WorkSessionGuid);
		}
		protected void EnsureWorkSession() {
			if(!WorkSessionGuidAssigned() && !IsMvcResourcesRender()) {
				CreateNewWorkSession();
			}
			EnsurePageUnloadHandled();
		}
		protected void EnsurePageUnloadHandled() {
		}
		public void New() {
			CreateNewWorkSession();
		}
		/// <summary>
		/// Saves to the session's own file, creating an empty session first when none is attached.
		/// </summary>
		public void Save() {
			GetCurrentWorkSessions().SaveInTheSameFile();
		}
		public void SaveCopy(string documentPath) {
			// Document.Path is captured before saving and written back to the save options'
			// CurrentFileName afterwards, so the document keeps pointing at its original file
			// rather than the copy.
			var originalPath = Document.Path;
			Document.SaveDocument(documentPath);
			Document.Options.Save.CurrentFileName = originalPath;
		}
		public void SaveCopy(Stream stream, DocumentFormat format) {
			Document.SaveDocument(stream, format);
		}
		public byte[] SaveCopy(DocumentFormat format) {
			return Document.SaveDocument(format);
		}
		public void Open(string pathToDocument) {
			DocumentContentContainer documentContentContainer = new DocumentContentContainer(pathToDocument);
			OpenCore(documentContentContainer);
		}
		public void Open(string pathToDocument, DocumentFormat format) {
			DocumentContentContainer documentContentContainer = new DocumentContentContainer(pathToDocument, format.ToString());
			OpenCore(documentContentContainer);
		}
		/// <summary>
		/// When DocumentManager already holds a spreadsheet with this ID, the control joins its
		/// session and the content accessor is never invoked; only an unknown ID reads the stream
		/// and opens it.
		/// </summary>
		public void Open(string documentId, DocumentFormat format, Func<Stream> contentAccessorByStream) {
			if(!ConnectToOpenedDocumentById(documentId)) {
				DocumentContentContainer documentContentContainer = new DocumentContentContainer(contentAccessorByStream.Invoke(), format.ToString(), documentId);
				OpenCore(documentContentContainer);
			}
		}
		public void Open(string documentId, DocumentFormat format, Func<byte[]> contentAccessorByBytes) {
			if(!ConnectToOpenedDocumentById(documentId)) {
				DocumentContentContainer documentContentContainer = new DocumentContentContainer(contentAccessorByBytes.Invoke(), format.ToString(), documentId);
				OpenCore(documentContentContainer);
			}
		}
		public void Open(string documentId, Func<Stream> contentAccessorByStream) {
			if(!ConnectToOpenedDocumentById(documentId)) {
				DocumentContentContainer documentContentContainer = new DocumentContentContainer(contentAccessorByStream.Invoke(), documentId);
				OpenCore(documentContentContainer);
			}
		}
		public void Open(string documentId, Func<byte[]> contentAccessorByBytes) {
			if(!ConnectToOpenedDocumentById(documentId)) {
				DocumentContentContainer documentContentContainer = new DocumentContentContainer(contentAccessorByBytes.Invoke(), documentId);
				OpenCore(documentContentContainer);
			}
		}		
		/// <summary>
		/// Attaches directly to the session recorded in documentInfo without loading any content.
		/// </summary>
		public void Open(SpreadsheetDocumentInfo documentInfo) {
			SetSessionGuid(documentInfo.WorkSessionGuid, true);
		}
		protected void OpenCore(DocumentContentContainer documentContentContainer) {
			// When IsInternalServiceCallback reports true, nothing is opened and the control
			// hierarchy is left as is.
			if(!IsInternalServiceCallback()) {
				OpenWorkSession(WorkSessionGuid, documentContentContainer, ClientID);
				ResetControlHierarchy();
			}
		}
		protected void OpenWorkSession(Guid sessionGuidId, DocumentContentContainer documentContentContainer, string clientId) {
			ChangeDocumentWorkSession(sessionGuidId, documentContentContainer);
			PrepareInnerControl();
		}
		protected void ChangeDocumentWorkSession(Guid sessionGuidId, DocumentContentContainer documentContentContainer) {
			ChangeDocumentWorkSession(sessionGuidId, documentContentContainer, true);
		}
		/// <summary>
		/// True asks WorkSessions to open a session, supplying a factory that builds a
		/// SpreadsheetWorkSession for the chosen Guid; false goes through SaveAsWorkSession
		/// instead; either way the resulting Guid is attached with the change raised.
		/// </summary>
		protected void ChangeDocumentWorkSession(Guid sessionGuidId, DocumentContentContainer documentContentContainer, bool reasonIsOpening) {
			bool reasonIsSaveAs = !reasonIsOpening;
			Guid newSessionGuid = sessionGuidId;
			if(reasonIsOpening) {
				newSessionGuid = WorkSessions.OpenWorkSession(sessionGuidId, documentContentContainer, newGuid => new SpreadsheetWorkSession(documentContentContainer, newGuid));
			} else if(reasonIsSaveAs) {
				newSessionGuid = WorkSessions.SaveAsWorkSession(sessionGuidId, documentContentContainer);
			}
			SetSessionGuid(newSessionGuid, true);
		}
		protected bool ConnectToOpenedDocumentById(string documentId) {
			// The as cast means a document of another type with the same ID counts as not found;
			// the change notification is suppressed during internal service callbacks.
			SpreadsheetDocumentInfo documentInfo = DocumentManager.FindDocument(documentId) as SpreadsheetDocumentInfo;
			bool result = documentInfo != null;
			if(documentInfo != null)
				SetSessionGuid(documentInfo.WorkSessionGuid, !IsInternalServiceCallback());
			return result;
		}
		protected InnerSpreadsheetControl GetInnerControl() {
			SpreadsheetWorkSession workSession = GetCurrentWorkSessions();
			return workSession != null ? workSession.WebSpreadsheetControl.InnerControl : null;
		}
		protected void AssignReadOnlyToInnerControl() {
			if(WorkSessionGuidAssigned()) {
				InnerSpreadsheetControl innerControl = GetInnerControl();
				// Either flag makes the inner control read-only: ReadOnly false with view mode
				// Reading still gives IsReadOnly true.
				if(innerControl != null)
					innerControl.IsReadOnly = ReadOnly || SettingsView.Mode == SpreadsheetViewMode.Reading;
			}
		}
		/// <summary>
		/// Called after every open so a newly attached session picks up the current read-only
		/// state.
		/// </summary>
		protected void PrepareInnerControl() {
			AssignReadOnlyToInnerControl();
			AssignedSettingsToInnerCont();
		}

		/// <summary>
		/// Uses IDictionary.Add, so the dictionary must not already hold these keys; confirmUpdate
		/// is added only when confirmation is on, and listSeparator only when an inner control
		/// exists.
		/// </summary>
		void GetCommonCreateClientObjectProperties(IDictionary properties) {
			properties.Add("sessionGuid", WorkSessionGuid.ToString());
			if(ShowConfirmOnLosingChanges)
				properties.Add("confirmUpdate", GetConfirmUpdate());
			properties.Add("tileSize", new JSONCellPosition(SpreadsheetTileHelper.TileColumnCount, SpreadsheetTileHelper.TileRowCount));
			properties.Add("visibleRangePadding", new JSONCellPosition(SpreadsheetTileHelper.WindowHorizontalPadding, SpreadsheetTileHelper.WindowVerticalPadding));
			if(!ShowFormulaBar)
				properties.Add("showFormulaBar", false);
			InnerSpreadsheetControl innerControl = GetInnerControl();
			if(innerControl != null) {
				properties.Add("listSeparator", innerControl.DocumentModel.DataContext.GetListSeparator());
			}
		}
		protected string GetConfirmUpdate() {
			// Custom text wins when non-empty; otherwise the localized default message is used.
			return !string.IsNullOrEmpty(ConfirmOnLosingChanges) ? ConfirmOnLosingChanges : ASPxSpreadsheetLocalizer.GetString(ASPxSpreadsheetStringId.ConfirmOnLosingChanges);
		}
		protected internal void GetCreateClientObjectPropertiesInternal(IDictionary properties) {
			// Nothing is written until a session Guid exists; after that, the flags hasWorkFolder,
			// isInFullScreenMode and viewMode are added only when they differ from their defaults,
			// with the view mode sent as its integer value.
			if(WorkSessionGuid != Guid.Empty) {
				GetCommonCreateClientObjectProperties(properties);
				if(!HasWorkDirectory()) {
					properties.Add("hasWorkFolder", false);
				}
				if(FullscreenMode) {
					properties.Add("isInFullScreenMode", true);
				}
				if(SettingsView.Mode != SpreadsheetViewMode.Normal) {
					properties.Add("viewMode", (int)SettingsView.Mode);
				}
			}
		}

		protected bool HasWorkDirectory() {
			return !string.IsNullOrEmpty(WorkDirectory);
		}

		#region Lock Raise Saving call
		/// <summary>
		/// Each LockRaiseSavingCall needs a matching unlock: two locks followed by one unlock leave
		/// the count at 1, still locked.
		/// </summary>
		protected void LockRaiseSavingCall() {
			raiseSavingCallLockCount++;
		}
		protected void UnlockRaiseSavingCall() {
			raiseSavingCallLockCount--;
		}
		protected bool RaiseSavingCallIsLocked() {
			return raiseSavingCallLockCount > 0;
		}
		#endregion

		Guid CYMENEX.Web.Office.OfficeWorkSessionControl.GetWorkSessionID() {
			return WorkSessionGuid;
		}
		/// <summary>
		/// Attaches with the change notification suppressed, unlike Open(SpreadsheetDocumentInfo),
		/// which raises it.
		/// </summary>
		void CYMENEX.Web.Office.OfficeWorkSessionControl.AttachToWorkSession(Guid workSessionID) {
			SetSessionGuid(workSessionID, false);
		}
	}
}
