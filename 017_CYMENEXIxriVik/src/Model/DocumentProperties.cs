/*
 * Stores a document's descriptive metadata (title, author fields, dates, revision number,
 * application name and similar). It keeps that metadata current when the owning document model is
 * created, has its content set, is saved or is printed, but only while the model's behavior
 * options enable auto-update. Values are written in three ways: the internal setters and the
 * export interface write fields directly, CopyFrom and Reset overwrite them in bulk, and the
 * public SetX methods route each change through a history item on the model. Save and print notify
 * listeners through the Changed event; inside a BeginUpdate/EndUpdate batch that notification is
 * held back and raised once at the end. The batch also brackets an update on the document model.
 */
#region Using Directives

using System;
using System.IO;
using CYMENEX.IxriVik.Services;
using CYMENEX.IxriVik.Model.History;
using CYMENEX.Office.History;
using CYMENEX.Utils;

#endregion

namespace CYMENEX.IxriVik.Model {
	#region DocumentProperties
	public class DocumentProperties : IBatchUpdateHandler, IBatchUpdateable, RichEdit.Export.IDocumentProperties, RichEdit.Export.IResettable {
		public static readonly DateTime MinDocumentPropertiesDate = new DateTime(1900, 1, 1);
		#region Fields
		readonly DocumentModel documentModel;
		/// <summary>
		/// Records that OnChanged fired while a batch was open. It is cleared when the outermost
		/// batch starts and read when that batch ends, so one Changed event stands for any number
		/// of changes in the batch.
		/// </summary>
		bool deferredChanged;
		readonly BatchUpdateHelper batchUpdateHelper;
        string category;
        string contentStatus;
        string contentType;
        DateTime created;
        string creator;
        string description;
        string identifier;
        string keywords;
        string language;
        string lastModifiedBy;
        DateTime lastPrinted;
        DateTime modified;
		/// <summary>
		/// Value the revision count restarts from on creation, on content set and on save-as. It is
		/// static and internal, so changing it affects every instance.
		/// </summary>
		internal static int defaultRevisionValue = 1;
        int revision;
        string subject;
        string title;
        string version;
        string application;
        string appVersion;
		/// <summary>
		/// Filled lazily by RichEditApplicationName and shared by all instances.
		/// </summary>
		static string richEditApplicationName;
        string company;
        string manager;
        string template;
		#endregion
		public DocumentProperties(DocumentModel documentModel) {
			Guard.ArgumentNotNull(documentModel, "documentModel");
			this.documentModel = documentModel;
			this.batchUpdateHelper = new BatchUpdateHelper(this);
		}
		#region Properties
		internal DocumentModel DocumentModel { get { return documentModel; }}
		#region RichEditApplicationName
		/// <summary>
		/// Assigns the built-in name on the first read that finds the field null or empty, and
		/// returns the cached value afterwards.
		/// </summary>
		internal static string RichEditApplicationName {
			get {
				if (String.IsNullOrEmpty(richEditApplicationName))
					richEditApplicationName = "CYMENEX Office File API/24.1.3.0";
				return richEditApplicationName;
			}
		}
		#endregion
		#region RichEditShortVersion
		internal static string RichEditShortVersion { get { return "24.1"; } }
		#endregion
		#region EffectiveApplicationName
		/// <summary>
		/// Application name written on save. It is the stored Application when
		/// CustomApplicationAndVersion is set, even if that value is null; otherwise it is the
		/// built-in name, so a name read from a file is replaced unless the flag is on.
		/// </summary>
		internal string EffectiveApplicationName {
			get { 
				if (this.CustomApplicationAndVersion)
					return Application;
				else
					return RichEditApplicationName;
			}
		}
		#endregion
		#region EffectiveAppVersion
		/// <summary>
		/// Version counterpart of EffectiveApplicationName. It chooses between AppVersion and the
		/// built-in short version using the same flag.
		/// </summary>
		internal string EffectiveAppVersion {
			get {
				if (this.CustomApplicationAndVersion)
					return AppVersion;
				else
					return RichEditShortVersion;
			}
		}
		#endregion
        #region Category
        /// <summary>
        /// Metadata properties are public to read but internal to write. These setters record no
        /// history and raise no Changed event, unlike the SetX methods below.
        /// </summary>
        public string Category {
            get { return category; }
            internal set { category = value; }
        }
        #endregion
        #region ContentStatus
        public string ContentStatus {
            get { return contentStatus; }
            internal set { contentStatus = value; }
        }
        #endregion
        #region ContentType
        public string ContentType {
            get { return contentType; }
            internal set { contentType = value; }
        }
        #endregion
        #region Created
        public DateTime Created {
            get { return created; }
            internal set { created = value; }
        }
        #endregion
        #region Creator
        public string Creator {
            get { return creator; }
            internal set { creator = value; }
        }
        #endregion
        #region Description
        public string Description {
            get { return description; }
            internal set { description = value; }
        }
        #endregion
        #region Identifier
        public string Identifier {
            get { return identifier; }
            internal set { identifier = value; }
        }
        #endregion
        #region Keywords
        public string Keywords {
            get { return keywords; }
            internal set { keywords = value; }
        }
        #endregion
        #region Language
        public string Language {
            get { return language; }
            internal set { language = value; }
        }
        #endregion
        #region LastModifiedBy
        public string LastModifiedBy {
            get { return lastModifiedBy; }
            internal set { lastModifiedBy = value; }
        }
        #endregion
        #region LastPrinted
        public DateTime LastPrinted {
            get { return lastPrinted; }
            internal set { lastPrinted = value; }
        }
        #endregion
        #region Modified
        public DateTime Modified {
            get { return modified; }
            internal set { modified = value; }
        }
        #endregion
        #region Revision
        public int Revision {
            get { return revision; }
            internal set { revision = value; }
        }
        #endregion
        #region Subject
        public string Subject {
            get { return subject; }
            internal set { subject = value; }
        }
        #endregion
        #region Title
        public string Title {
            get { return title; }
            internal set { title = value; }
        }
        #endregion
        #region Version
        public string Version {
            get { return version; }
            internal set { version = value; }
        }
        #endregion
        #region Application
        public string Application {
            get { return application; }
            internal set { application = value; }
        }
        #endregion
        #region AppVersion
        public string AppVersion {
            get { return appVersion; }
            internal set { appVersion = value; }
        }
        #endregion
        #region Company
        public string Company {
            get { return company; }
            internal set { company = value; }
        }
        #endregion
        #region Manager
        public string Manager {
            get { return manager; }
            internal set { manager = value; }
        }
        #endregion
        #region Template
        public string Template {
            get { return template; }
            internal set { template = value; }
        }
        #endregion
        #region CustomApplicationAndVersion
        /// <summary>
        /// When true, saving keeps the stored Application and AppVersion instead of stamping the
        /// built-in ones.
        /// </summary>
        internal bool CustomApplicationAndVersion { get; set; }
        #endregion
        /// <summary>
        /// Read from the model's behavior options on each access, so toggling the option affects
        /// the next create, content set, save or print.
        /// </summary>
        public bool AutoUpdate { get { return this.documentModel.BehaviorOptions.DocumentPropertiesAutoUpdate; } }
		#endregion
        #region CopyFrom
        /// <summary>
        /// Overwrites every metadata value, including the custom-application flag, directly from
        /// info. The owning model, Changed handlers and batch state are left as they were, and no
        /// history is recorded.
        /// </summary>
        public void CopyFrom(DocumentProperties info) {
            this.category = info.category;
            this.contentStatus = info.contentStatus;
            this.contentType = info.contentType;
            this.created = info.created;
            this.creator = info.creator;
            this.description = info.description;
            this.identifier = info.identifier;
            this.keywords = info.keywords;
            this.language = info.language;
            this.lastModifiedBy = info.lastModifiedBy;
            this.lastPrinted = info.lastPrinted;
            this.modified = info.modified;
            this.revision = info.revision;
            this.subject = info.subject;
            this.title = info.title;
            this.version = info.version;
            this.application = info.application;
            this.appVersion = info.appVersion;
            this.company = info.company;
            this.manager = info.manager;
            this.template = info.template;
            this.CustomApplicationAndVersion = info.CustomApplicationAndVersion;
        }
        #endregion
        #region OnCreate
        /// <summary>
        /// When auto-update is on, stamps the current user as creator and the built-in application
        /// name and version. It then lets Initialize set the creation time and starting revision;
        /// no Changed event is raised here.
        /// </summary>
        protected internal virtual void OnCreate() {
            if (!this.AutoUpdate)
                return;
            this.Creator = ObtainCurrentUserName();
            this.Application = RichEditApplicationName;
            this.AppVersion = RichEditShortVersion;
			this.Initialize();
        }
        #endregion
        #region OnBeginSetContent
        /// <summary>
        /// Only restarts Created and Revision; other values such as Creator are left for the
        /// incoming content to set.
        /// </summary>
        protected internal virtual void OnBeginSetContent() {
            if (this.AutoUpdate)
                this.Initialize();
        }
        #endregion
        #region Initialize
        /// <summary>
        /// Sets Created from GetCurrentDateTime, so a registered date-time service controls the
        /// stamp, and restarts Revision at defaultRevisionValue.
        /// </summary>
        protected internal virtual void Initialize() {
            this.Created = GetCurrentDateTime();
			this.Revision = defaultRevisionValue;
        }
        #endregion
        #region Reset
        /// <summary>
        /// Clears every value to null, DateTime.MinValue, zero or false. Revision becomes 0, not
        /// defaultRevisionValue, and nothing is recorded in history or announced through Changed.
        /// </summary>
        public virtual void Reset() {
            this.Category = null;
            this.ContentStatus = null;
            this.ContentType = null;
            this.Created = DateTime.MinValue;
            this.Creator = null;
            this.Description = null;
            this.Identifier = null;
            this.Keywords = null;
            this.Language = null;
            this.LastModifiedBy = null;
            this.LastPrinted = DateTime.MinValue;
            this.Modified = DateTime.MinValue;
            this.Revision = 0;
            this.Subject = null;
            this.Title = null;
            this.Version = null;
            this.Application = null;
            this.AppVersion = null;
            this.Company = null;
            this.Manager = null;
            this.Template = null;
            this.CustomApplicationAndVersion = false;
        }
        #endregion
        #region OnSave
        /// <summary>
        /// Updates save-related metadata when auto-update is on. The revision only grows once an
        /// earlier save has recorded a modifier: a new document saves with Revision 1 and gains a
        /// LastModifiedBy, and the next save gives 2. On save-as the revision first restarts at 1
        /// and then becomes 2 if LastModifiedBy was already set. An existing Creator survives
        /// save-as; only a null one is filled.
        /// </summary>
        protected internal virtual void OnSave(bool isSaveAs) {
			if (!AutoUpdate)
				return;
			if (isSaveAs) {
				this.Creator = this.Creator ?? ObtainCurrentUserName();
				this.Created = GetCurrentDateTime();
				this.Revision = defaultRevisionValue;
			}
			// This test must run before LastModifiedBy is assigned at the end of this method;
			// otherwise every save, including the first, would add one.
			if (this.LastModifiedBy != null)
				this.Revision++;
			this.Modified = GetCurrentDateTime();
			this.LastModifiedBy = ObtainCurrentUserName();
			// Replaces Application and AppVersion with the effective values, so without the custom
			// flag an application name loaded from a file does not survive the save.
			this.Application = this.EffectiveApplicationName;
			this.AppVersion = this.EffectiveAppVersion;
			// Listeners are notified once for the whole save; inside a batch the notification
			// waits until the batch ends.
			OnChanged();
        }
        #endregion
        #region ObtainCurrentUserName
        /// <summary>
        /// Virtual hook that asks the document model for the user name. OnCreate and OnSave both
        /// take their user stamps from it.
        /// </summary>
        protected internal virtual string ObtainCurrentUserName() {
            return this.documentModel.ObtainCurrentUserName();
        }
        #endregion
        #region OnPrint
        /// <summary>
        /// Stamps LastPrinted and notifies listeners, but only when auto-update is on.
        /// </summary>
        protected internal virtual void OnPrint() {
            if (!this.AutoUpdate)
                return;
            this.LastPrinted = GetCurrentDateTime();
			OnChanged();
		}
        #endregion
        #region GetCurrentDateTime
        /// <summary>
        /// Prefers an IDateTimeService registered on the model, which lets the time source be
        /// replaced. Without one it falls back to the local DateTime.Now.
        /// </summary>
        protected internal virtual DateTime GetCurrentDateTime() {
			IDateTimeService service = this.documentModel.GetService<IDateTimeService>();
			if (service == null)
				return DateTime.Now;
            return service.GetCurrentDateTime();
        }
        #endregion
        #region AddPropertyHistoryItem
        /// <summary>
        /// Shared body of every SetX method. Object.Equals handles nulls and compares boxed values,
        /// so setting a title to the value it already has records nothing, while changing it from
        /// "A" to null records one item. Otherwise the item gets the new value, the old value read
        /// from the field at call time, and the setter callback. It is added to the model's history
        /// and then executed; this method never assigns the field itself.
        /// </summary>
        void AddPropertyHistoryItem<T>(T newValue, T oldValue, Action<T> setFieldValue) {
            if (Object.Equals(newValue, oldValue) || this.documentModel == null)
                return;
            RichEditHistoryItem historyItem = new ChangeDocumentPropertiesHistoryItem<T>(this.documentModel.MainPieceTable, newValue, oldValue, setFieldValue);
            this.documentModel.History.Add(historyItem);
			historyItem.Execute();
        }
        #endregion
        #region SetCategory
        /// <summary>
        /// Each SetX method passes the current field as the old value and a lambda that writes
        /// through the internal property setter, so the change goes through the history item rather
        /// than a direct assignment.
        /// </summary>
        public void SetCategory(string value) {
            AddPropertyHistoryItem(value, category, stringValue => Category = stringValue);
        }
        #endregion
        #region SetContentStatus
        public void SetContentStatus(string value) {
            AddPropertyHistoryItem(value, contentStatus, stringValue => ContentStatus = stringValue);
        }
        #endregion
        #region SetContentType
        public void SetContentType(string value) {
            AddPropertyHistoryItem(value, contentType, stringValue => ContentType = stringValue);
        }
        #endregion
        #region SetCreated
        public void SetCreated(DateTime value) {
            AddPropertyHistoryItem(value, created, dateTimeValue => Created = dateTimeValue);
        }
        #endregion
        #region SetCreator
        public void SetCreator(string value) {
            AddPropertyHistoryItem(value, creator, stringValue => Creator = stringValue);
        }
        #endregion
        #region SetDescription
        public void SetDescription(string value) {
            AddPropertyHistoryItem(value, description, stringValue => Description = stringValue);
        }
        #endregion
        #region SetIdentifier
        public void SetIdentifier(string value) {
            AddPropertyHistoryItem(value, identifier, stringValue => Identifier = stringValue);
        }
        #endregion
        #region SetKeywords
        public void SetKeywords(string value) {
            AddPropertyHistoryItem(value, keywords, stringValue => Keywords = stringValue);
        }
        #endregion
        #region SetLanguage
        public void SetLanguage(string value) {
            AddPropertyHistoryItem(value, language, stringValue => Language = stringValue);
        }
        #endregion
        #region SetLastModifiedBy
        public void SetLastModifiedBy(string value) {
            AddPropertyHistoryItem(value, lastModifiedBy, stringValue => LastModifiedBy = stringValue); 
        }
        #endregion
        #region SetLastPrinted
        public void SetLastPrinted(DateTime value) {
            AddPropertyHistoryItem(value, lastPrinted, dateTimeValue => LastPrinted = dateTimeValue);
        }
        #endregion
        #region SetModified
        public void SetModified(DateTime value) {
            AddPropertyHistoryItem(value, modified, dateTimeValue => Modified = dateTimeValue);
        }
        #endregion
        #region SetRevision
        public void SetRevision(int value) {
            AddPropertyHistoryItem(value, revision, intValue => Revision = intValue);
        }
        #endregion
        #region SetSubject
        public void SetSubject(string value) {
            AddPropertyHistoryItem(value, subject, stringValue => Subject = stringValue);
        }
        #endregion
        #region SetTitle
        public void SetTitle(string value) {
            AddPropertyHistoryItem(value, title, stringValue => Title = stringValue);
        }
        #endregion
        #region SetVersion
        public void SetVersion(string value) {
            AddPropertyHistoryItem(value, version, stringValue => Version = stringValue);
        }
        #endregion
        #region SetApplication
        public void SetApplication(string value) {
            AddPropertyHistoryItem(value, application, stringValue => Application = stringValue);
        }
        #endregion
        #region SetAppVersion
        public void SetAppVersion(string value) {
            AddPropertyHistoryItem(value, appVersion, stringValue => AppVersion = stringValue);
        }
        #endregion
        #region SetCompany
        public void SetCompany(string value) {
            AddPropertyHistoryItem(value, company, stringValue => Company = stringValue);
        }
        #endregion
        #region SetManager
        public void SetManager(string value) {
            AddPropertyHistoryItem(value, manager, stringValue => Manager = stringValue);
        }
        #endregion
        #region SetTemplate
        public void SetTemplate(string value) {
            AddPropertyHistoryItem(value, template, stringValue => Template = stringValue);
        }
        #endregion
        #region SetCustomApplicationAndVersion
        /// <summary>
        /// Internal counterpart for the custom-application flag, recorded in history the same way
        /// as the public setters.
        /// </summary>
        internal void SetCustomApplicationAndVersion(bool value) {
            AddPropertyHistoryItem(value, CustomApplicationAndVersion, boolValue => CustomApplicationAndVersion = boolValue);
        }
        #endregion
        /// <summary>
        /// Compares the same values CopyFrom copies, using value equality for strings and dates.
        /// The owning model and event handlers are not compared, and a null or
        /// non-DocumentProperties argument yields false.
        /// </summary>
        public override bool Equals(object obj) {
			DocumentProperties info = obj as DocumentProperties;
			if (info == null)
				return false;
			if (Category != info.Category) return false;
			if (ContentStatus != info.ContentStatus) return false;
			if (ContentType != info.ContentType) return false;
			if (Created != info.Created) return false;
			if (Creator != info.Creator) return false;
			if (Description != info.Description) return false;
			if (Identifier != info.Identifier) return false;
			if (Keywords != info.Keywords) return false;
			if (Language != info.Language) return false;
			if (LastModifiedBy != info.LastModifiedBy) return false;
			if (LastPrinted != info.LastPrinted) return false;
			if (Modified != info.Modified) return false;
			if (Revision != info.Revision) return false;
			if (Subject != info.Subject) return false;
			if (Title != info.Title) return false;
			if (Version != info.Version) return false;
			if (Application != info.Application) return false;
			if (AppVersion != info.AppVersion) return false;
			if (Company != info.Company) return false;
			if (Manager != info.Manager) return false;
			if (Template != info.Template) return false;
			if (CustomApplicationAndVersion != info.CustomApplicationAndVersion) return false;
			return true;
        }
		public override int GetHashCode() {
			return base.GetHashCode();
		}
		/// <summary>
		/// Raised after save or print change metadata; direct property writes, CopyFrom, Reset and
		/// the SetX methods in this class do not raise it.
		/// </summary>
		internal event EventHandler Changed { add { onChanged += value; } remove { onChanged -= value; } }
		EventHandler onChanged;
		/// <summary>
		/// Defers the event while a batch is open; otherwise raises it at once.
		/// </summary>
		protected internal virtual void OnChanged() {
			if (this.batchUpdateHelper.IsUpdateLocked)
				deferredChanged = true;
			else
				RaiseChanged();
		}
		/// <summary>
		/// Sends this instance as sender with empty event arguments, and does nothing when there
		/// are no subscribers.
		/// </summary>
		protected void RaiseChanged() {
			if (onChanged != null)
				onChanged(this, EventArgs.Empty);
		}
		#region IBatchUpdateable implementation
		/// <summary>
		/// Batch control is delegated to BatchUpdateHelper, which calls the IBatchUpdateHandler
		/// members below as the batch starts, ends or is cancelled.
		/// </summary>
		public void BeginUpdate() {
			this.batchUpdateHelper.BeginUpdate();
		}
		public void EndUpdate() {
			this.batchUpdateHelper.EndUpdate();
		}
		public void CancelUpdate() {
			this.batchUpdateHelper.CancelUpdate();
		}
		BatchUpdateHelper IBatchUpdateable.BatchUpdateHelper { get { return batchUpdateHelper; } }
		public bool IsUpdateLocked { get { return this.batchUpdateHelper.IsUpdateLocked; } }
		/// <summary>
		/// Opening the batch also opens an update on the document model and forgets any deferred
		/// change left from an earlier cancelled batch.
		/// </summary>
		void IBatchUpdateHandler.OnFirstBeginUpdate() {
			this.documentModel.BeginUpdate();
			this.deferredChanged = false;
		}
		void IBatchUpdateHandler.OnBeginUpdate() { }
		void IBatchUpdateHandler.OnEndUpdate() { }
		/// <summary>
		/// Closes the model update before raising the single deferred Changed event, so handlers
		/// run after the model has left its update state.
		/// </summary>
		void IBatchUpdateHandler.OnLastEndUpdate() {
			this.documentModel.EndUpdate();
			if (this.deferredChanged)
				RaiseChanged();
		}
		void IBatchUpdateHandler.OnCancelUpdate() { }
		/// <summary>
		/// Cancelling closes the model update but never raises Changed, even if changes were
		/// deferred.
		/// </summary>
		void IBatchUpdateHandler.OnLastCancelUpdate() {
			this.documentModel.EndUpdate();
		}
		#endregion
        #region IDocumentProperties members
        /// <summary>
        /// Explicit interface members for export code. They forward to the internal setters, so
        /// values written here bypass history and events.
        /// </summary>
        string RichEdit.Export.IDocumentProperties.Category { get { return Category; } set { Category = value; } }
        string RichEdit.Export.IDocumentProperties.ContentStatus { get { return ContentStatus; } set { ContentStatus = value; } }
        string RichEdit.Export.IDocumentProperties.ContentType { get { return ContentType; } set { ContentType = value; } }
        DateTime RichEdit.Export.IDocumentProperties.Created { get { return Created; } set { Created = value; } }
        string RichEdit.Export.IDocumentProperties.Creator { get { return Creator; } set { Creator = value; } }
        string RichEdit.Export.IDocumentProperties.Description { get { return Description; } set { Description = value; } }
        string RichEdit.Export.IDocumentProperties.Identifier { get { return Identifier; } set { Identifier = value; } }
        string RichEdit.Export.IDocumentProperties.Keywords { get { return Keywords; } set { Keywords = value; } }
        string RichEdit.Export.IDocumentProperties.Language { get { return Language; } set { Language = value; } }
        string RichEdit.Export.IDocumentProperties.LastModifiedBy { get { return LastModifiedBy; } set { LastModifiedBy = value; } }
        DateTime RichEdit.Export.IDocumentProperties.LastPrinted { get { return LastPrinted; } set { LastPrinted = value; } }
        DateTime RichEdit.Export.IDocumentProperties.Modified { get { return Modified; } set { Modified = value; } }
        int RichEdit.Export.IDocumentProperties.Revision { get { return Revision; } set { Revision = value; } }
        string RichEdit.Export.IDocumentProperties.Subject { get { return Subject; } set { Subject = value; } }
        string RichEdit.Export.IDocumentProperties.Title { get { return Title; } set { Title = value; } }
        string RichEdit.Export.IDocumentProperties.Version { get { return Version; } set { Version = value; } }
        #endregion
        #region IResettable Members
        /// <summary>
        /// Forwards to the public Reset, so interface callers get the same clearing.
        /// </summary>
        void RichEdit.Export.IResettable.Reset() {
            Reset();
        }
        #endregion
	}
	#endregion
}
