/*
 * Maps four AppointmentLabel fields (Id, DisplayName, MenuCaption, Color) to data-source member
 * names for an AppointmentLabelDataStorage. The constructor registers each field by a string key.
 * Each public property then reads or writes its member, converter or conversion behavior through
 * base helpers keyed by that same string. CreateMapping turns a key into a concrete mapping
 * object, and ObjectStorage exposes the storage passed in at construction.
 */
using System.ComponentModel;
using System.Drawing.Design;
using CYMENEX.XtraScheduler.Design;
using CYMENEX.XtraScheduler.Native;
namespace CYMENEX.XtraScheduler {
	#region LabelMappingInfo
	/// <summary>
	/// The editor type is named by an assembly-qualified string, so it is loaded by name and the
	/// design assembly need not be referenced at compile time.
	/// </summary>
	[Editor("CYMENEX.XtraScheduler.Design.LabelMappingInfoTypeEditor,CYMENEX.XtraScheduler.Design", typeof(UITypeEditor))]
	public class LabelMappingInfo : MappingInfoBase<AppointmentLabel> {
		/// <summary>
		/// Set once in the constructor and returned unchanged by ObjectStorage.
		/// </summary>
		readonly AppointmentLabelDataStorage itemStorage;
		DXColorSavingType colorSaving;
		/// <summary>
		/// The four keys must match the strings used by the property accessors and the case labels
		/// in CreateMapping, so renaming one means renaming all. The empty default agrees with the
		/// DefaultValue("") attributes on the properties.
		/// </summary>
		public LabelMappingInfo(AppointmentLabelDataStorage itemStorage) {
			this.itemStorage = itemStorage;
			RegisterMappingProperty("Id", "");
			RegisterMappingProperty("DisplayName", "");
			RegisterMappingProperty("MenuCaption", "");
			RegisterMappingProperty("Color", "");
		}
		#region Id
		[TypeConverter(typeof(AppointmentLabelColumnNameConverter))]
		[DefaultValue("")]
		[Description("Gets or sets the data source field that stores unique Label IDs. This mapping is required.")]
		public string Id {
			get { return GetMappingMember("Id", false); }
			set { SetMappingMember("Id", value); }
		}
		/// <summary>
		/// The converter and conversion behavior are hidden from the property grid and from
		/// designer code serialization, so they can only be set in code.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public ISchedulerMappingConverter IdConverter {
			get { return GetMappingConverter("Id", false); }
			set { SetMappingConverter("Id", value); }
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public MappingConversionBehavior IdConversionBehavior {
			get { return GetMappingConversionBehavior("Id"); }
			set { SetMappingConversionBehavior("Id", value); }
		}
		#endregion
		#region DisplayName
		[TypeConverter(typeof(AppointmentLabelColumnNameConverter))]
		[DefaultValue("")]
		[Description("Gets or sets the data source field that stores Labels’ primary names. These names are displayed at runtime in the Edit Appointment dialog.")]
		public string DisplayName {
			get { return GetMappingMember("DisplayName", false); }
			set { SetMappingMember("DisplayName", value); }
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public ISchedulerMappingConverter DisplayNameConverter {
			get { return GetMappingConverter("DisplayName", false); }
			set { SetMappingConverter("DisplayName", value); }
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public MappingConversionBehavior DisplayNameConversionBehavior {
			get { return GetMappingConversionBehavior("DisplayName"); }
			set { SetMappingConversionBehavior("DisplayName", value); }
		}
		#endregion
		#region MenuCaption
		[TypeConverter(typeof(AppointmentLabelColumnNameConverter))]
		[DefaultValue("")]
		[Description("Gets or sets the data source field that stores Labels’ secondary names. These names are displayed at runtime in the “Label As” sub-menu item in the Appointment context menu.")]
		public string MenuCaption {
			get { return GetMappingMember("MenuCaption", false); }
			set { SetMappingMember("MenuCaption", value); }
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public ISchedulerMappingConverter MenuCaptionConverter {
			get { return GetMappingConverter("MenuCaption", false); }
			set { SetMappingConverter("MenuCaption", value); }
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public MappingConversionBehavior MenuCaptionConversionBehavior {
			get { return GetMappingConversionBehavior("MenuCaption"); }
			set { SetMappingConversionBehavior("MenuCaption", value); }
		}
		#endregion
		#region Color
		[TypeConverter(typeof(AppointmentLabelColumnNameConverter))]
		[DefaultValue("")]
		[Description("Gets or sets the data source field that stores color values. These values specify the Appointments’ background colors.")]
		public string Color {
			get { return GetMappingMember("Color", false); }
			set { SetMappingMember("Color", value); }
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public ISchedulerMappingConverter ColorConverter {
			get { return GetMappingConverter("Color", false); }
			set { SetMappingConverter("Color", value); }
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public MappingConversionBehavior ColorConversionBehavior {
			get { return GetMappingConversionBehavior("Color"); }
			set { SetMappingConversionBehavior("Color", value); }
		}
		#endregion
		/// <summary>
		/// Reassigning the current value returns early, so RaiseChanged fires only on a real
		/// change.
		/// </summary>
		internal DXColorSavingType ColorSaving {
			get { return colorSaving; }
			set {
				if (colorSaving == value)
					return;
				colorSaving = value;
				RaiseChanged();
			}
		}
		protected override IPersistentObjectStorage<AppointmentLabel> ObjectStorage { get { return itemStorage; } }
		/// <summary>
		/// Only Id is listed as required, so DisplayName, MenuCaption and Color may stay unmapped.
		/// </summary>
		public override string[] GetRequiredMappingNames() {
			return new string[] { "Id" };
		}
		/// <summary>
		/// Any key outside the four registered ones yields null. Each call builds a new mapping
		/// object.
		/// </summary>
		protected internal override MappingBase CreateMapping(string mappingName) {
			switch (mappingName) {
				case "Id":
					return new AppointmentLabelIdMapping();
				case "DisplayName":
					return new AppointmentLabelDisplayNameMapping();
				case "MenuCaption":
					return new AppointmentLabelMenuCaptionMapping();
				case "Color":
					// ColorSaving is an enum, so its value at the time of this call is copied onto
					// the new color mapping. Later changes to ColorSaving are not pushed to
					// mappings already created by this method.
					return new AppointmentLabelColorMapping() { ColorSaving = ColorSaving };
				default:
					return null;
			}
		}
		/// <summary>
		/// Returns a fresh token-info instance on every call.
		/// </summary>
		protected internal override MappingsTokenInfos GetMappingsTokenInfos() {
			return new AppointmentLabelMappingsTokenInfos();
		}
	}
	#endregion
}
