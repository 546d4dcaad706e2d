/*
 * Adapts the generic source object manager to appointment statuses. Mappings, custom field
 * mappings and the data source come from the AppointmentStatusDataStorage, and a data helper is
 * chosen by the kind of source: DataTable, IEnumerable, BindingSource or ITypedList. The four
 * standard fields Id, DisplayName, MenuCaption and Brush are mapped to columns. New items come
 * from the storage's status collection and are inserted, or replace an existing item, by index.
 * Before loading, the storage's changed-mappings flag is reset. After loading in batch mode, the
 * owning storage is told that statuses were loaded.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.XtraScheduler.Internal.Implementations;

namespace CYMENEX.XtraScheduler.Internal {
	#region AppointmentStatusSourceObjectManager
	internal class AppointmentStatusSourceObjectManager : SourceObjectManager<AppointmentStatus, AppointmentStatusDataStorage, StatusMappingInfo, AppointmentStatusCustomFieldMappingCollection, IAppointmentStatusDataHelper> {
		public AppointmentStatusSourceObjectManager(AppointmentStatusDataStorage itemStorage) : base(itemStorage) {
		}
		public override StatusMappingInfo Mappings { get { return ItemStorage.Mappings; } }
		public override AppointmentStatusCustomFieldMappingCollection CustomFieldMappings { get { return ItemStorage.CustomFieldMappings; } }
		internal override bool MappingsAreChanged { get { return ItemStorage.MappingsAreChanged; } }
		protected override object OriginalSource { get { return ItemStorage.DataSource; } }
		/// <summary>
		/// This name must match the "Id" used in AddActualMappings, GetUnboundActualMappings and
		/// CreateMappingCore.
		/// </summary>
		protected override string IdMappingName { get { return "Id"; } }
		protected override IAppointmentStatusDataHelper CreateDataHelper(DataTable dataTable) {
			return new AppointmentStatusDataTableDataHelper(dataTable);
		}
		protected override IAppointmentStatusDataHelper CreateDataHelper(IEnumerable enumerable) {
			return new AppointmentStatusEnumerableDataHelper(enumerable);
		}
		protected override IAppointmentStatusDataHelper CreateDataHelper(BindingSource source, string dataMember) {
			return new AppointmentStatusBindingSourceDataHelper(source, dataMember, this);
		}
		protected override IAppointmentStatusDataHelper CreateDataHelper(ITypedList typedList) {
			return new AppointmentStatusTypedListDataHelper(typedList);
		}
		/// <summary>
		/// Each entry pairs a standard field name with the user's column mapping, its converter and
		/// its conversion behavior.
		/// </summary>
		protected override void AddActualMappings() {
			AddMapping(ActualMappings, "Id", Mappings.Id, Mappings.IdConverter, Mappings.IdConversionBehavior);
			AddMapping(ActualMappings, "DisplayName", Mappings.DisplayName, Mappings.DisplayNameConverter, Mappings.DisplayNameConversionBehavior);
			AddMapping(ActualMappings, "MenuCaption", Mappings.MenuCaption, Mappings.MenuCaptionConverter, Mappings.MenuCaptionConversionBehavior);
			AddMapping(ActualMappings, "Brush", Mappings.Brush, Mappings.BrushConverter, Mappings.BrushConversionBehavior);
		}
		/// <summary>
		/// Used when no columns are bound: the same four standard names are added without column
		/// mappings.
		/// </summary>
		protected override ActualMappingCollection GetUnboundActualMappings() {
			ActualMappingCollection result = new ActualMappingCollection();
			AddUnboundMapping(result, "Id");
			AddUnboundMapping(result, "DisplayName");
			AddUnboundMapping(result, "MenuCaption");
			AddUnboundMapping(result, "Brush");
			return result;
		}
		protected override MappingBase CreateMappingCore(string name) {
			// A null or empty name yields no mapping. Any other name that is not a standard field
			// falls through to a custom field mapping.
			if(string.IsNullOrEmpty(name)) return null;
			switch(name) {
				case "Id": return new AppointmentStatusIdMapping();
				case "DisplayName": return new AppointmentStatusDisplayNameMapping();
				case "MenuCaption": return new AppointmentStatusMenuCaptionMapping();
				case "Brush":
					// The Brush mapping copies the BrushSaving mode. Its SourceType is filled in
					// only when IsReady is true and a data field named like Mappings.Brush exists;
					// otherwise SourceType keeps its default.
					AppointmentStatusBrushMapping result = new AppointmentStatusBrushMapping() { BrushSavingType = Mappings.BrushSaving };
					if(IsReady) {
						DataFieldInfo field = GetDataFields().FirstOrDefault(f => f.Name == Mappings.Brush);
						if(field != null)
							result.SourceType = field.Type;
					}
					return result;
			}
			return new AppointmentCustomFieldMapping();
		}
		protected override AppointmentStatus CreateObjectItem() {
			return ItemStorage.Items.CreateNewStatus("");
		}
		protected override object RaiseCreateSourceObject(AppointmentStatus item) {
			return ItemStorage.Storage.RaiseCreateSourceObject(item);
		}
		/// <summary>
		/// With replace true, the item at index is overwritten. With replace false, the item is
		/// inserted at index and later items shift by one.
		/// </summary>
		protected override void PutItemToCollection(int index, AppointmentStatus item, bool replace) {
			if(replace)
				ItemStorage.Items.SetItemValue(index, item);
			else
				ItemStorage.Items.Insert(index, item);
		}
		protected override bool BeforeLoadObjects() {
			// The flag is cleared first; the base implementation then decides whether loading goes
			// ahead.
			ItemStorage.MappingsAreChanged = false;
			return base.BeforeLoadObjects();
		}
		protected override void AfterLoadObjects() {
			// Outside batch mode this step sends no notification.
			if(!BatchMode)
				return;
			ItemStorage.Storage.OnStatusesLoaded();
		}
	}
	#endregion
}
