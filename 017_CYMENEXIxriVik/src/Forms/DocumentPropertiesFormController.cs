/*
 * Backs a document properties dialog. It copies the summary fields, file system details and custom
 * properties of the rich edit control's document model into bindable properties, and lets the user
 * add, change or delete custom properties in an in-memory list. It writes the results back only in
 * ApplyChanges. Selecting a row through PropertyIndex loads that row into the
 * PropertyName/PropertyType/PropertyValue edit fields, and each setter raises change notifications
 * for the dependent Can* flags. The constructor must build the type-caption map before any type is
 * turned into a caption, and must collect bookmark names before custom property items are built.
 */
using CYMENEX.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;

namespace CYMENEX.IxriVik.Forms {
	public class DocumentPropertiesFormController : FormController, System.ComponentModel.INotifyPropertyChanged {
		#region Fields
		/// <summary>
		/// Placeholder stored in the three file time fields when the file does not exist; Accessed
		/// compares against it to report null instead.
		/// </summary>
		const string defaultFileTimeInfo = "(unknown)";
		/// <summary>
		/// Working copy of the custom properties; add, modify and delete change only this list
		/// until ApplyCustomProperties rewrites the document's set.
		/// </summary>
		readonly ObservableCollection<CustomPropertyItem> customProperties = new ObservableCollection<CustomPropertyItem>();
		readonly List<string> predefinedCustomProperties = new List<string>();
		readonly IRichEditControl control;
		/// <summary>
		/// Maps each localized type caption to its enum value, so type conversions in both
		/// directions go through the displayed text.
		/// </summary>
		readonly Dictionary<string, CustomPropertyType> propertyTypeValues = new Dictionary<string, CustomPropertyType>();
		/// <summary>
		/// Bookmark names of the document, sorted; they are the possible link targets and decide
		/// whether a stored link is broken.
		/// </summary>
		readonly List<string> linkContentDataSource = new List<string>();
		bool propertyBooleanValue = true;
		bool isLink = false;
		/// <summary>
		/// -1 means no row is selected.
		/// </summary>
		int propertyIndex = -1;
		/// <summary>
		/// True only while the PropertyIndex setter copies a row into the edit fields;
		/// SetLinkValueType then reads the row's stored value instead of resolving the link again.
		/// </summary>
		bool isPropertyIndexChanging = false;
		#endregion
		public DocumentPropertiesFormController(DocumentPropertiesFormControllerParameters controllerParameters) {
			Guard.ArgumentNotNull(controllerParameters, "controllerParameters");
			this.control = controllerParameters.Control;
			PopulatePropertyTypeValues();
			// The type map must already be filled here, or the caption lookup would return an
			// empty string.
			this.PropertyType = CustomPropertyTypeToString(CustomPropertyType.Text);
			this.PopulatePredefinedCustomProperties();
			// Also fills the bookmark list first, because building each item checks its link
			// target against that list.
			this.PopulateCustomProperties();
			this.UpdateFileInfo();
			this.Title = DocumentProperties.Title;
			this.Subject = DocumentProperties.Subject;
			this.Creator = DocumentProperties.Creator;
			this.Keywords = DocumentProperties.Keywords;
			this.Description = DocumentProperties.Description;
			this.Manager = DocumentProperties.Manager;
			this.Company = DocumentProperties.Company;
			this.Template = DocumentProperties.Template;
			this.LastModifiedBy = DocumentProperties.LastModifiedBy;
			this.Category = DocumentProperties.Category;
			// Dates equal to DateTime.MinValue come back as null rather than as text.
			this.Created = DateTimeToString(DocumentProperties.Created);
			this.Modified = DateTimeToString(DocumentProperties.Modified);
			this.Printed = DateTimeToString(DocumentProperties.LastPrinted);
			this.Revision = DocumentProperties.Revision.ToString();
		}
		#region Properties
		/// <summary>
		/// Read through the control on every access rather than cached.
		/// </summary>
		protected internal Model.DocumentModel DocumentModel { get { return control.InnerControl.DocumentModel; } }
		Model.DocumentProperties DocumentProperties { get { return DocumentModel.DocumentProperties; } }
		string title;
		/// <summary>
		/// Each summary setter here and below ignores an equal value, stores the new one and raises
		/// PropertyChanged with its own name.
		/// </summary>
		public string Title {
			get { return title; }
			set {
				if (Title == value)
					return;
				title = value;
				OnPropertyChanged("Title");
			}
		}
		string subject;
		public string Subject {
			get { return subject; }
			set {
				if (Subject == value)
					return;
				subject = value;
				OnPropertyChanged("Subject");
			}
		}
		string creator;
		public string Creator {
			get { return creator; }
			set {
				if (Creator == value)
					return;
				creator = value;
				OnPropertyChanged("Creator");
			}
		}
		string keywords;
		public string Keywords {
			get { return keywords; }
			set {
				if (Keywords == value)
					return;
				keywords = value;
				OnPropertyChanged("Keywords");
			}
		}
		string description;
		public string Description {
			get { return description; }
			set {
				if (Description == value)
					return;
				description = value;
				OnPropertyChanged("Description");
			}
		}
		string manager;
		public string Manager {
			get { return manager; }
			set {
				if (Manager == value)
					return;
				manager = value;
				OnPropertyChanged("Manager");
			}
		}
		string company;
		public string Company {
			get { return company; }
			set {
				if (Company == value)
					return;
				company = value;
				OnPropertyChanged("Company");
			}
		}
		string template;
		public string Template {
			get { return template; }
			set {
				if (Template == value)
					return;
				template = value;
				OnPropertyChanged("Template");
			}
		}
		string lastModifiedBy;
		public string LastModifiedBy {
			get { return lastModifiedBy; }
			set {
				if (LastModifiedBy == value)
					return;
				lastModifiedBy = value;
				OnPropertyChanged("LastModifiedBy");
			}
		}
		string category;
		public string Category {
			get { return category; }
			set {
				if (Category == value)
					return;
				category = value;
				OnPropertyChanged("Category");
			}
		}
		string created;
		public string Created {
			get { return created; }
			set {
				if (Created == value)
					return;
				created = value;
				OnPropertyChanged("Created");
			}
		}
		string modified;
		public string Modified {
			get { return modified; }
			set {
				if (Modified == value)
					return;
				modified = value;
				OnPropertyChanged("Modified");
			}
		}
		/// <summary>
		/// Null when the file was not found, because FileAccessed then holds the placeholder.
		/// </summary>
		public string Accessed { get { return FileAccessed == defaultFileTimeInfo ? null : FileAccessed; } }
		string printed;
		public string Printed {
			get { return printed; }
			set {
				if (Printed == value)
					return;
				printed = value;
				OnPropertyChanged("Printed");
			}
		}
		string revision;
		public string Revision {
			get { return revision; }
			set {
				if (Revision == value)
					return;
				revision = value;
				OnPropertyChanged("Revision");
			}
		}
		/// <summary>
		/// The file fields are set only by UpdateFileInfo and raise no change notifications; when
		/// the file is missing, name, path and size stay null.
		/// </summary>
		string fileCreated;
		public string FileCreated { get { return fileCreated; } }
		string fileAccessed;
		public string FileAccessed { get { return fileAccessed; } }
		string fileModified;
		public string FileModified { get { return fileModified; } }
		string fileSize;
		public string FileSize { get { return fileSize; } }
		string fileName;
		public string FileName { get { return fileName; } }
		string filePath;
		public string FilePath { get { return filePath; } }
		string fileShortName;
		public string FileShortName { get { return fileShortName; } }
		bool isFileAttributeReadonly;
		public bool IsFileAttributeReadonly { get { return isFileAttributeReadonly; } }
		bool isFileAttributeArchive;
		public bool IsFileAttributeArchive { get { return isFileAttributeArchive; } }
		bool isFileAttributeHidden;
		public bool IsFileAttributeHidden { get { return isFileAttributeHidden; } }
		bool isFileAttributeSystem;
		public bool IsFileAttributeSystem { get { return isFileAttributeSystem; } }
		/// <summary>
		/// The new index is stored even when the document is protected, but the edit fields are
		/// then not reloaded.
		/// </summary>
		internal int PropertyIndex {
			get { return propertyIndex; }
			set {
				if (propertyIndex == value)
					return;
				propertyIndex = value;
				if (!CanEdit)
					return;
				isPropertyIndexChanging = true;
				if (IsPropertyIndexValid) {
					CustomPropertyItem customPropertyItem = CustomPropertiesDataSource[PropertyIndex];
					PropertyName = customPropertyItem.Name;
					PropertyType = CustomPropertyTypeToString(customPropertyItem.Type);
					// Turning IsLink on selects the first bookmark as the value; the lines below
					// then replace it with the row's own target or text.
					IsLink = customPropertyItem.LinkTarget != null;
					if (IsLink)
						PropertyValue = customPropertyItem.LinkTarget;
					else
						PropertyValue = customPropertyItem.Text;
					// Runs after PropertyValue because the boolean setter overwrites the value
					// text with the localized Yes/No caption, and only when the flag actually
					// changes.
					if(customPropertyItem.Type == CustomPropertyType.Boolean)
						PropertyBooleanValue = customPropertyItem.Value.BooleanValue;
				} else
					ResetCurrentPropertyValues();
				isPropertyIndexChanging = false;
			}
		}
		/// <summary>
		/// False while document protection is enforced; every editing flag depends on it.
		/// </summary>
		public bool CanEdit { get { return !DocumentModel.ProtectionProperties.EnforceProtection; } }
		public bool IsPropertyIndexValid { get { return (PropertyIndex >= 0 && PropertyIndex < CustomPropertiesDataSource.Count); } }
		string propertyName;
		/// <summary>
		/// Changing the name can change whether it matches an existing row, so the
		/// add/modify/delete flags are re-announced.
		/// </summary>
		public string PropertyName {
			get {
				return propertyName;
			}
			set {
				if (PropertyName == value)
					return;
				propertyName = value;
				OnPropertyChanged("PropertyName");
				NotifyControlsStateChange();
			}
		}
		string propertyType;
		/// <summary>
		/// Also re-announces which value editor is shown, since that depends on whether the type is
		/// Boolean.
		/// </summary>
		public string PropertyType {
			get {
				return propertyType;
			}
			set {
				if (PropertyType == value)
					return;
				propertyType = value;
				OnPropertyChanged("PropertyType");
				NotifyControlsStateChange();
				OnPropertyChanged("CanShowBooleanProperty");
				OnPropertyChanged("CanShowValueProperty");
			}
		}
		string propertyValue;
		/// <summary>
		/// For a link, each new target retypes the property from the value it resolves to.
		/// </summary>
		public string PropertyValue {
			get {
				return propertyValue;
			}
			set {
				if (PropertyValue == value)
					return;
				propertyValue = value;
				if (IsLink)
					SetLinkValueType();
				OnPropertyChanged("PropertyValue");
				OnPropertyChanged("PropertyBooleanValue");
				NotifyControlsStateChange();
			}
		}
		/// <summary>
		/// Writes the backing value field directly with the localized Yes/No caption, so
		/// SetLinkValueType is not run and PropertyValue is never empty for a boolean.
		/// </summary>
		public bool PropertyBooleanValue {
			get { return propertyBooleanValue; }
			set {
				if (PropertyBooleanValue == value)
					return;
				propertyBooleanValue = value;
				if (value)
					propertyValue = IxriVik.Localization.IxriVikLocalizer.GetString(Localization.IxriVikStringId.Caption_CustomPropertyYes);
				else
					propertyValue = IxriVik.Localization.IxriVikLocalizer.GetString(Localization.IxriVikStringId.Caption_CustomPropertyNo);
				OnPropertyChanged("PropertyValue");
				OnPropertyChanged("PropertyBooleanValue");
				NotifyControlsStateChange();
			}
		}
		/// <summary>
		/// Switching on retypes from the current target and preselects the first bookmark if there
		/// is one; switching off keeps the current value text.
		/// </summary>
		public bool IsLink {
			get {
				return isLink;
			}
			set {
				if (isLink == value)
					return;
				isLink = value;
				if (IsLink) {
					SetLinkValueType();
					if(linkContentDataSource.Count > 0)
						PropertyValue = linkContentDataSource[0];
				}
				OnPropertyChanged("CanShowLinkProperty");
				OnPropertyChanged("PropertyValue");
				OnPropertyChanged("PropertyBooleanValue");
				OnPropertyChanged("ValueTypeName");
				OnPropertyChanged("CanModifyPropertyValue");
				OnPropertyChanged("CanShowValueProperty");
				OnPropertyChanged("CanShowBooleanProperty");
				OnPropertyChanged("CanModifyPropertyType");
				OnPropertyChanged("IsLink");
				OnPropertyChanged("IsValue");
				NotifyControlsStateChange();
			}
		}
		public bool IsValue { get { return !IsLink; } }
		/// <summary>
		/// True only when the selected row links to a bookmark that was absent when the list was
		/// loaded.
		/// </summary>
		public bool IsNotExistLink {
			get {
				if(IsPropertyIndexValid) {
					CustomPropertyItem curItem = CustomPropertiesDataSource[PropertyIndex];
					return curItem.IsNotExistLink;
				}
				return false;
			}
		}
		/// <summary>
		/// The name is matched with the model's name comparer, not by the selected index.
		/// </summary>
		public bool CanDeleteProperty { get { return CanEdit && IsExistingProperty(PropertyName); } }
		/// <summary>
		/// Example: name "Client" with an empty value gives false for Text but true for Boolean,
		/// because a boolean's value comes from its own editor.
		/// </summary>
		public bool CanAddProperty { get { return CanEdit && !String.IsNullOrEmpty(PropertyName) && (!String.IsNullOrEmpty(PropertyValue) || CanShowBooleanProperty) && !IsExistingProperty(PropertyName); } }
		/// <summary>
		/// True when the name matches a row and either the name, the type or the value text differs
		/// from that row.
		/// </summary>
		public bool CanModifyProperty {
			get {
				int index = CalculatePropertyIndex(PropertyName);
				if (index < 0)
					return false;
				CustomPropertyItem curItem = CustomPropertiesDataSource[index];
				// The name is compared here with ==, while the lookup above uses namesComparer, so
				// a name that the comparer matches but that is not spelled identically counts as a
				// change.
				return CanEdit &&  CanModifyPropertyValue && (!(PropertyName == curItem.Name && PropertyType == CustomPropertyTypeToString(curItem.Type)) ||
					 (curItem.LinkTarget == null ? PropertyValue != curItem.Text : PropertyValue != curItem.LinkTarget));
			}
		}
		public bool CanModifyPropertyType { get { return CanEdit && !isLink; } }
		public bool CanModifyIsLinkProperty { get { return CanEdit && linkContentDataSource.Count > 0 && !IsNotExistLink; } }
		public bool CanModifyPropertyValue { get { return CanEdit && !IsNotExistLink; } }
		/// <summary>
		/// The add button is shown unless the name and value are both filled and the name already
		/// exists; CanShowModifyProperty is its exact negation.
		/// </summary>
		public bool CanShowAddProperty { get { return (String.IsNullOrEmpty(PropertyName) || String.IsNullOrEmpty(PropertyValue) || !IsExistingProperty(PropertyName)); } }
		public bool CanShowModifyProperty { get { return !CanShowAddProperty; } }
		/// <summary>
		/// Exactly one of the boolean, value and link editors is reported as shown, because each of
		/// these three flags excludes the others.
		/// </summary>
		public bool CanShowBooleanProperty { get { return StringToCustomDocumentPropertyType(PropertyType) == CustomPropertyType.Boolean && !CanShowLinkProperty; } }
		public bool CanShowValueProperty { get { return !CanShowBooleanProperty && !CanShowLinkProperty; } }
		/// <summary>
		/// A broken link fails CanModifyPropertyValue, so its link editor is hidden and the value
		/// or boolean editor is shown instead.
		/// </summary>
		public bool CanShowLinkProperty { get { return IsLink && CanModifyPropertyValue; } }
		public ObservableCollection<CustomPropertyItem> CustomPropertiesDataSource { get { return customProperties; } }
		public List<string> PredefinedCustomPropertiesDataSource { get { return predefinedCustomProperties; } }
		public IEnumerable<string> PropertyTypesDataSource { get { return propertyTypeValues.Keys; } }
		public List<string> LinkContentDataSource { get { return linkContentDataSource; } }
		#endregion
		#region Methods
		/// <summary>
		/// Sets the type to Text, and to Number only when the value behind the link is a Double; an
		/// empty value leaves the type unchanged.
		/// </summary>
		protected internal void SetLinkValueType() {
			if (String.IsNullOrEmpty(PropertyValue)) return;
			PropertyType = CustomPropertyTypeToString(CustomPropertyType.Text);
			Model.CustomPropertyValue value;
			if (IsPropertyIndexValid && isPropertyIndexChanging)
				value = CustomPropertiesDataSource[PropertyIndex].Value;
			else
				value = GetCustomPropertyValue(PropertyValue);
			if (value.Type == Model.CustomPropertyValueType.Double)
				PropertyType = CustomPropertyTypeToString(CustomPropertyType.Number);
		}
		/// <summary>
		/// The boolean result of the lookup is ignored, so callers get whatever the out parameter
		/// holds.
		/// </summary>
		protected virtual Model.CustomPropertyValue GetCustomPropertyValue(string linkTarget) {
			Model.CustomPropertyValue value;
			Model.CustomProperties.TryGetCustomPropertyValue(DocumentModel, linkTarget, out value);
			return value;
		}
		/// <summary>
		/// Appends bookmark names to the list without clearing it first, then sorts it.
		/// </summary>
		protected internal void PopulateCustomPropertiesLinkContent() {
			foreach(Model.Bookmark bookmark in DocumentModel.GetBookmarks(false))
				linkContentDataSource.Add(bookmark.Name);
			linkContentDataSource.Sort();
		}
		/// <summary>
		/// Bindings re-read the derived flags only when these notifications are raised.
		/// </summary>
		protected void NotifyControlsStateChange() {
			OnPropertyChanged("CanDeleteProperty");
			OnPropertyChanged("CanAddProperty");
			OnPropertyChanged("CanModifyProperty");
			OnPropertyChanged("CanModifyIsLinkProperty");
			OnPropertyChanged("CanShowAddProperty");
			OnPropertyChanged("CanShowModifyProperty");
			OnPropertyChanged("CanShowLinkProperty");
		}
		/// <summary>
		/// Linear search with the model's name comparer; it returns the first match, or -1 when
		/// none matches.
		/// </summary>
		protected internal int CalculatePropertyIndex(string name) {
			int count = CustomPropertiesDataSource.Count;
			for (int i = 0; i < count; i++)
				if (Model.CustomProperties.namesComparer.Equals(CustomPropertiesDataSource[i].Name, name))
					return i;
			return -1;
		}
		/// <summary>
		/// Replaces the row that has the edited name. When CreateProperty returns null (empty
		/// value, or the user declined the warning), nothing changes. The callback is only invoked
		/// when the text cannot be parsed as the chosen type.
		/// </summary>
		public void ModifyProperty(Func<bool> GetShowWarningDialogResult) {
			int index = CalculatePropertyIndex(PropertyName);
			if (index >= 0) {
				CustomPropertyItem value = CreateProperty(GetShowWarningDialogResult);
				if (value != null) {
					CustomPropertiesDataSource[index] = value;
					// Clearing the selection may already reset the fields through the setter; the
					// explicit reset covers the case where the index was already -1.
					PropertyIndex = -1;
					ResetCurrentPropertyValues();
					OnPropertyChanged("CustomPropertiesDataSource");
				}
			}
		}
		/// <summary>
		/// Set by every ResetCurrentPropertyValues call, which also runs after each add, modify and
		/// delete; ApplyCustomProperties rewrites the document only when it is set.
		/// </summary>
		bool modifiedCustomProperties;
		/// <summary>
		/// The value is kept while IsLink is on, so the chosen bookmark stays selected.
		/// </summary>
		protected internal virtual void ResetCurrentPropertyValues() {
			PropertyName = String.Empty;
			modifiedCustomProperties = true;
			if (!IsLink)
				PropertyValue = String.Empty;
		}
		/// <summary>
		/// The bookmark list must be filled before the items are built, because
		/// CreateCustomPropertyItem checks link targets against it.
		/// </summary>
		protected internal void PopulateCustomProperties() {
			PopulateCustomPropertiesLinkContent();
			customProperties.Clear();
			foreach (string name in DocumentModel.CustomProperties.Names)
				customProperties.Add(CreateCustomPropertyItem(name, DocumentModel.CustomProperties[name]));
		}
		protected internal CustomPropertyItem CreateCustomPropertyItem(string name, Model.CustomProperty value) {
			CustomPropertyItem result = new CustomPropertyItem(DocumentModel.GetService<Utils.IExternalResourceImageLoader>());
			result.Name = name;
			result.Value = value.Value;
			result.Type = ObtainValueType(value.Value);
			result.TypeText = CustomPropertyTypeToString(result.Type);
			result.LinkTarget = value.LinkTarget;
			// IsNotExistLink is computed only for linked properties; other items keep its default.
			if (result.LinkTarget != null)
				result.IsNotExistLink = !LinkContentDataSource.Contains(result.LinkTarget);
			return result;
		}
		/// <summary>
		/// Integer and Double both map to Number; any value type not listed here is shown as Text.
		/// </summary>
		protected internal CustomPropertyType ObtainValueType(Model.CustomPropertyValue value) {
			switch(value.Type) {
				case Model.CustomPropertyValueType.DateTime:
					return CustomPropertyType.DateTime;
				case Model.CustomPropertyValueType.Integer:
					return CustomPropertyType.Number;
				case Model.CustomPropertyValueType.Double:
					return CustomPropertyType.Number;
				case Model.CustomPropertyValueType.Boolean:
					return CustomPropertyType.Boolean;
				default:
					return CustomPropertyType.Text;
			}
		}
		/// <summary>
		/// Sorted after localization, so the order follows the localized captions.
		/// </summary>
		protected internal void PopulatePredefinedCustomProperties() {
			this.predefinedCustomProperties.Clear();
			this.predefinedCustomProperties.Add(IxriVik.Localization.IxriVikLocalizer.GetString(Localization.IxriVikStringId.Caption_CustomPropertyCheckedBy));
			this.predefinedCustomProperties.Add(IxriVik.Localization.IxriVikLocalizer.GetString(Localization.IxriVikStringId.Caption_CustomPropertyClient));
			this.predefinedCustomProperties.Add(IxriVik.Localization.IxriVikLocalizer.GetString(Localization.IxriVikStringId.Caption_CustomPropertyDateCompleted));
			this.predefinedCustomProperties.Add(IxriVik.Localization.IxriVikLocalizer.GetString(Localization.IxriVikStringId.Caption_CustomPropertyDepartment));
			this.predefinedCustomProperties.Add(IxriVik.Localization.IxriVikLocalizer.GetString(Localization.IxriVikStringId.Caption_CustomPropertyDestination));
			this.predefinedCustomProperties.Add(IxriVik.Localization.IxriVikLocalizer.GetString(Localization.IxriVikStringId.Caption_CustomPropertyDisposition));
			this.predefinedCustomProperties.Add(IxriVik.Localization.IxriVikLocalizer.GetString(Localization.IxriVikStringId.Caption_CustomPropertyDivision));
			this.predefinedCustomProperties.Add(IxriVik.Localization.IxriVikLocalizer.GetString(Localization.IxriVikStringId.Caption_CustomPropertyDocumentNumber));
			this.predefinedCustomProperties.Add(IxriVik.Localization.IxriVikLocalizer.GetString(Localization.IxriVikStringId.Caption_CustomPropertyEditor));
			this.predefinedCustomProperties.Add(IxriVik.Localization.IxriVikLocalizer.GetString(Localization.IxriVikStringId.Caption_CustomPropertyForwardTo));
			this.predefinedCustomProperties.Add(IxriVik.Localization.IxriVikLocalizer.GetString(Localization.IxriVikStringId.Caption_CustomPropertyGroup));
			this.predefinedCustomProperties.Add(IxriVik.Localization.IxriVikLocalizer.GetString(Localization.IxriVikStringId.Caption_CustomPropertyLanguage));
			this.predefinedCustomProperties.Add(IxriVik.Localization.IxriVikLocalizer.GetString(Localization.IxriVikStringId.Caption_CustomPropertyMailstop));
			this.predefinedCustomProperties.Add(IxriVik.Localization.IxriVikLocalizer.GetString(Localization.IxriVikStringId.Caption_CustomPropertyMatter));
			this.predefinedCustomProperties.Add(IxriVik.Localization.IxriVikLocalizer.GetString(Localization.IxriVikStringId.Caption_CustomPropertyOffice));
			this.predefinedCustomProperties.Add(IxriVik.Localization.IxriVikLocalizer.GetString(Localization.IxriVikStringId.Caption_CustomPropertyOwner));
			this.predefinedCustomProperties.Add(IxriVik.Localization.IxriVikLocalizer.GetString(Localization.IxriVikStringId.Caption_CustomPropertyProject));
			this.predefinedCustomProperties.Add(IxriVik.Localization.IxriVikLocalizer.GetString(Localization.IxriVikStringId.Caption_CustomPropertyPublisher));
			this.predefinedCustomProperties.Add(IxriVik.Localization.IxriVikLocalizer.GetString(Localization.IxriVikStringId.Caption_CustomPropertyPurpose));
			this.predefinedCustomProperties.Add(IxriVik.Localization.IxriVikLocalizer.GetString(Localization.IxriVikStringId.Caption_CustomPropertyReceivedFrom));
			this.predefinedCustomProperties.Add(IxriVik.Localization.IxriVikLocalizer.GetString(Localization.IxriVikStringId.Caption_CustomPropertyRecordedBy));
			this.predefinedCustomProperties.Add(IxriVik.Localization.IxriVikLocalizer.GetString(Localization.IxriVikStringId.Caption_CustomPropertyRecordedDate));
			this.predefinedCustomProperties.Add(IxriVik.Localization.IxriVikLocalizer.GetString(Localization.IxriVikStringId.Caption_CustomPropertyReference));
			this.predefinedCustomProperties.Add(IxriVik.Localization.IxriVikLocalizer.GetString(Localization.IxriVikStringId.Caption_CustomPropertySource));
			this.predefinedCustomProperties.Add(IxriVik.Localization.IxriVikLocalizer.GetString(Localization.IxriVikStringId.Caption_CustomPropertyStatus));
			this.predefinedCustomProperties.Add(IxriVik.Localization.IxriVikLocalizer.GetString(Localization.IxriVikStringId.Caption_CustomPropertyTelephoneNumber));
			this.predefinedCustomProperties.Add(IxriVik.Localization.IxriVikLocalizer.GetString(Localization.IxriVikStringId.Caption_CustomPropertyTypist));
			this.predefinedCustomProperties.Sort();
		}
		/// <summary>
		/// The keys are localized captions; two identical captions would make Add throw.
		/// </summary>
		void PopulatePropertyTypeValues() {
			this.propertyTypeValues.Clear();
			this.propertyTypeValues.Add(IxriVik.Localization.IxriVikLocalizer.GetString(Localization.IxriVikStringId.Caption_CustomPropertyTypeText), CustomPropertyType.Text);
			this.propertyTypeValues.Add(IxriVik.Localization.IxriVikLocalizer.GetString(Localization.IxriVikStringId.Caption_CustomPropertyTypeDateTime), CustomPropertyType.DateTime);
			this.propertyTypeValues.Add(IxriVik.Localization.IxriVikLocalizer.GetString(Localization.IxriVikStringId.Caption_CustomPropertyTypeNumber), CustomPropertyType.Number);
			this.propertyTypeValues.Add(IxriVik.Localization.IxriVikLocalizer.GetString(Localization.IxriVikStringId.Caption_CustomPropertyTypeBoolean), CustomPropertyType.Boolean);
		}
		/// <summary>
		/// Reverse lookup by linear scan; it returns an empty string when no caption maps to the
		/// value.
		/// </summary>
		public string CustomPropertyTypeToString(CustomPropertyType value) {
			foreach (string key in propertyTypeValues.Keys)
				if (propertyTypeValues[key] == value)
					return key;
			return String.Empty;
		}
		/// <summary>
		/// Deletes by name rather than by the selected index. IsLink is cleared first so the
		/// following reset also empties the value.
		/// </summary>
		public void DeleteProperty() {
			int index = CalculatePropertyIndex(PropertyName);
			if (index >= 0) {
				CustomPropertiesDataSource.RemoveAt(index);
				PropertyIndex = -1;
				IsLink = false;
				ResetCurrentPropertyValues();
				OnPropertyChanged("CustomPropertiesDataSource");
			}
		}
		protected internal bool IsExistingProperty(string name) {
			return CalculatePropertyIndex(name) >= 0;
		}
		/// <summary>
		/// It does not check for a duplicate name itself; CanAddProperty is false in that case.
		/// </summary>
		public void AddProperty(Func<bool> GetShowWarningDialogResult) {
			CustomPropertyItem value = CreateProperty(GetShowWarningDialogResult);
			if (value != null) {
				CustomPropertiesDataSource.Add(value);
				PropertyIndex = -1;
				ResetCurrentPropertyValues();
				OnPropertyChanged("CustomPropertiesDataSource");
			}
		}
		/// <summary>
		/// A Boolean type takes its value from PropertyBooleanValue and ignores the link setting.
		/// Other types need a non-empty value and return null without one.
		/// </summary>
		protected internal CustomPropertyItem CreateProperty(Func<bool> GetShowWarningDialogResult) {
			CustomPropertyItem result = new CustomPropertyItem(DocumentModel.GetService<Utils.IExternalResourceImageLoader>());
			result.Name = PropertyName;
			result.Type = StringToCustomDocumentPropertyType(PropertyType);
			result.TypeText = PropertyType.ToString();
			if (result.Type == CustomPropertyType.Boolean)
				result.Value = PropertyBooleanValue;
			else {
				if (String.IsNullOrEmpty(PropertyValue))
					return null;
				// The link's current value is read from the document; if that lookup fails, Value
				// keeps its default.
				if (IsLink) {
					result.LinkTarget = PropertyValue;
					Model.CustomPropertyValue linkTargetValue;
					if (Model.CustomProperties.TryGetCustomPropertyValue(DocumentModel, result.LinkTarget, out linkTargetValue))
						result.Value = linkTargetValue;
				} else {
					Model.CustomPropertyValue value = ParsePropertyValue(PropertyValue, StringToCustomDocumentPropertyType(PropertyType));
					// Example: type Number with "12abc" cannot be parsed; if the callback returns
					// true it is stored as Text "12abc", otherwise null is returned and nothing is
					// added.
					if(value.IsEmpty) {
						bool GetShowDialogResult = GetShowWarningDialogResult();
						if (GetShowDialogResult) {
							value = PropertyValue;
							result.Type = CustomPropertyType.Text;
							result.TypeText = CustomPropertyTypeToString(result.Type);
						} else
							return null;
					} 
					result.Value = value;
				}
			}
			return result;
		}
		/// <summary>
		/// Number tries uint first: "42" gives int 42, "3000000000" exceeds int.MaxValue and
		/// becomes double 3e9, and "-5" fails the uint parse and becomes double -5.0. Parsing uses
		/// the current culture. A type without a case here, such as Boolean, yields an empty value.
		/// </summary>
		protected Model.CustomPropertyValue ParsePropertyValue(string text, CustomPropertyType type) {
			uint uintValue;
			DateTime dateTimeValue;
			switch (type) {
				case CustomPropertyType.Text:
					return text;
				case CustomPropertyType.Number:
					if (uint.TryParse(text, out uintValue) && uintValue <= int.MaxValue)
						return (int)uintValue;
					double doubleValue;
					if (double.TryParse(text, out doubleValue))
						return doubleValue;
					break;
				case CustomPropertyType.DateTime:
					if (DateTime.TryParse(text, out dateTimeValue))
						return dateTimeValue;
					break;
			}
			return new Model.CustomPropertyValue();
		}
		/// <summary>
		/// An unknown caption falls back to Text.
		/// </summary>
		public CustomPropertyType StringToCustomDocumentPropertyType(string value) {
			CustomPropertyType cpt;
			if (propertyTypeValues.TryGetValue(value, out cpt))
				return cpt;
			return CustomPropertyType.Text;
		}
		/// <summary>
		/// A missing file, or a null name, for which File.Exists returns false, only sets the
		/// placeholders. A bad path leaves the directory empty, and any exception while reading the
		/// file details is swallowed, so the fields from that point on keep their earlier values.
		/// </summary>
		protected internal void UpdateFileInfo() {
			string fileName = DocumentModel.DocumentSaveOptions.CurrentFileName;
			if (!File.Exists(fileName)) {
				this.fileCreated = defaultFileTimeInfo;
				this.fileAccessed = defaultFileTimeInfo;
				this.fileModified = defaultFileTimeInfo;
			} else {
				this.fileName = Path.GetFileNameWithoutExtension(fileName);
				try {
					this.filePath = Path.GetDirectoryName(Path.GetFullPath(fileName));
				} catch {
					this.filePath = String.Empty;
				}
				try {
					FileInfo fileInfo = new FileInfo(fileName);
					this.fileCreated = DateTimeToString(fileInfo.CreationTime);
					this.fileAccessed = DateTimeToString(fileInfo.LastAccessTime);
					this.fileModified = DateTimeToString(fileInfo.LastWriteTime);
					this.fileSize = FileSizeToString(fileInfo.Length);
					this.isFileAttributeReadonly = (fileInfo.Attributes & FileAttributes.ReadOnly) != 0;
					this.isFileAttributeArchive = (fileInfo.Attributes & FileAttributes.Archive) != 0;
					this.isFileAttributeHidden = (fileInfo.Attributes & FileAttributes.Hidden) != 0;
					this.isFileAttributeSystem = (fileInfo.Attributes & FileAttributes.System) != 0;
					// The short name is only queried on Windows; elsewhere it is empty.
					if (Data.Utils.PlatformHelpers.IsWindows)
						this.fileShortName = Path.GetFileName(Office.PInvoke.Win32.GetShortPathName(fileName));
					else
						this.fileShortName = String.Empty;
				} catch {
				}
			}
		}
		/// <summary>
		/// Uses the current culture's long date and long time patterns.
		/// </summary>
		public static string DateTimeToString(DateTime value) {
			return value == DateTime.MinValue ? null : value.ToLongDateString() + " " + value.ToLongTimeString();
		}
		/// <summary>
		/// Example: 1536 gives "1.5 KB (1,536 " followed by the localized bytes caption and ")",
		/// with the group separator of the current culture.
		/// </summary>
		protected internal string FileSizeToString(long value) {
			return FileSizeToStringOptimal(value) + String.Format(" ({0:#,##0} {1})", value, IxriVik.Localization.IxriVikLocalizer.GetString(Localization.IxriVikStringId.Caption_Bytes));
		}
		/// <summary>
		/// Divides by 1024 until the value is below 1024 or the last unit is reached: 500 gives
		/// "500 bytes", 1536 gives "1.5 KB", 1048576 gives "1 MB".
		/// </summary>
		protected internal string FileSizeToStringOptimal(long value) {
			string[] fileSizeDimentions = new string[] { "bytes", "KB", "MB", "GB", "TB", "PB", "EB" };
			int dimentionIndex = 0;
			double fileSizeValue = value;
			while (fileSizeValue >= 1024 && (dimentionIndex + 1) < fileSizeDimentions.Length) {
				dimentionIndex++;
				fileSizeValue /= 1024;
			}
			return String.Format("{0:0.##} {1}", fileSizeValue, fileSizeDimentions[dimentionIndex]);
		}
		/// <summary>
		/// The finally block ends the control's update even when applying a property throws.
		/// </summary>
		public override void ApplyChanges() {
			control.BeginUpdate();
			try {
				ApplyDocumentProperties();
				ApplyCustomProperties();
			} finally {
				control.EndUpdate();
			}
		}
		/// <summary>
		/// Only these eight summary fields are written; template, last modified by, dates and
		/// revision are display-only.
		/// </summary>
		void ApplyDocumentProperties() {
			DocumentProperties.BeginUpdate();
			try {
				DocumentProperties.SetTitle(Title);
				DocumentProperties.SetSubject(Subject);
				DocumentProperties.SetCreator(Creator);
				DocumentProperties.SetKeywords(Keywords);
				DocumentProperties.SetDescription(Description);
				DocumentProperties.SetManager(Manager);
				DocumentProperties.SetCompany(Company);
				DocumentProperties.SetCategory(Category);
			} finally {
				DocumentProperties.EndUpdate();
			}
		}
		/// <summary>
		/// When the list changed, every custom property in the document is cleared and rewritten
		/// from the list in order, links included; the flag is then cleared so a second apply does
		/// not rewrite them again.
		/// </summary>
		void ApplyCustomProperties() {
			Model.CustomProperties props = control.InnerControl.DocumentModel.CustomProperties;
			props.BeginUpdate();
			try {
				if(modifiedCustomProperties) {
					props.Reset();
					int count = CustomPropertiesDataSource.Count;
					for(int i = 0; i < count; i++) {
						CustomPropertyItem item = CustomPropertiesDataSource[i];
						props[item.Name] = new Model.CustomProperty(item.Value, item.LinkTarget);
					}
					modifiedCustomProperties = false;
				}
			} finally {
				props.EndUpdate();
			}
		}
		#endregion
		#region INotifyPropertyChanged Members
		/// <summary>
		/// Explicit backing delegate for the PropertyChanged event accessors.
		/// </summary>
		System.ComponentModel.PropertyChangedEventHandler onPropertyChanged;
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
			add { onPropertyChanged += value; }
			remove { onPropertyChanged -= value; }
		}
		/// <summary>
		/// Raised synchronously on the calling thread; it does nothing when there are no
		/// subscribers.
		/// </summary>
		protected void OnPropertyChanged(string propertyName) {
			if (onPropertyChanged != null)
				onPropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
		}
		#endregion
	}
}
