/*
 * Maps four AppointmentStatus fields (Id, DisplayName, MenuCaption, Brush) to data-source member
 * names for an AppointmentStatusDataStorage. The constructor registers each field by a string key.
 * Every public property then goes through base helpers keyed by that string to get or set its
 * member, converter or conversion behavior. CreateMapping turns a key into a concrete mapping
 * object, and ObjectStorage returns the storage passed in at construction.
 */
using System.ComponentModel;
using System.Drawing.Design;
using CYMENEX.XtraScheduler.Design;
using CYMENEX.XtraScheduler.Native;
namespace CYMENEX.XtraScheduler {
	#region StatusMappingInfo
	/// <summary>
	/// The type editor is referenced by an assembly-qualified name string and resolved when it is
	/// needed, not at compile time.
	/// </summary>
	[Editor("CYMENEX.XtraScheduler.Design.StatusMappingInfoTypeEditor,CYMENEX.XtraScheduler.Design", typeof(UITypeEditor))]
	public class StatusMappingInfo : MappingInfoBase<AppointmentStatus> {
		/// <summary>
		/// Assigned once in the constructor and handed out through ObjectStorage.
		/// </summary>
		readonly AppointmentStatusDataStorage itemStorage;
		BrushSavingType brushSaving;
		/// <summary>
		/// These keys are the same strings used by every accessor below and by the case labels in
		/// CreateMapping, so they must stay in step. The empty default matches the DefaultValue("")
		/// attributes.
		/// </summary>
		public StatusMappingInfo(AppointmentStatusDataStorage itemStorage) {
			this.itemStorage = itemStorage;
			RegisterMappingProperty("Id", "");
			RegisterMappingProperty("DisplayName", "");
			RegisterMappingProperty("MenuCaption", "");
			RegisterMappingProperty("Brush", "");
		}
		#region Id
		[TypeConverter(typeof(AppointmentStatusColumnNameConverter))]
		[DefaultValue("")]
		[Description("Gets or sets the data source field that stores unique Status IDs. This mapping is required.")]
		public string Id {
			get { return GetMappingMember("Id", false); }
			set { SetMappingMember("Id", value); }
		}
		/// <summary>
		/// Hidden from the property grid and excluded from designer serialization, so converters
		/// and conversion behaviors are configured only in code.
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
		[TypeConverter(typeof(AppointmentStatusColumnNameConverter))]
		[DefaultValue("")]
		[Description("Gets or sets the data source field that stores Statuses’ primary names. These names are displayed at runtime in the Edit Appointment dialog.")]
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
		[TypeConverter(typeof(AppointmentStatusColumnNameConverter))]
		[DefaultValue("")]
		[Description("Gets or sets the data source field that stores Statuses’ secondary names. These names are displayed at runtime in the “Show Time As” sub-menu item in the Appointment context menu.")]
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
		#region Brush
		[TypeConverter(typeof(AppointmentStatusColumnNameConverter))]
		[DefaultValue("")]
		[Description("Gets or sets the data source field that stores brush values. These values specify the Appointments’ side strips.")]
		public string Brush {
			get { return GetMappingMember("Brush", false); }
			set { SetMappingMember("Brush", value); }
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public ISchedulerMappingConverter BrushConverter {
			get { return GetMappingConverter("Brush", false); }
			set { SetMappingConverter("Brush", value); }
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public MappingConversionBehavior BrushConversionBehavior {
			get { return GetMappingConversionBehavior("Brush"); }
			set { SetMappingConversionBehavior("Brush", value); }
		}
		#endregion
		/// <summary>
		/// Setting the same value again returns before RaiseChanged, so listeners see only actual
		/// changes.
		/// </summary>
		internal BrushSavingType BrushSaving {
			get { return brushSaving; }
			set {
				if (brushSaving == value)
					return;
				brushSaving = value;
				RaiseChanged();
			}
		}
		protected override IPersistentObjectStorage<AppointmentStatus> ObjectStorage { get { return itemStorage; } }
		/// <summary>
		/// Id is the only required mapping; DisplayName, MenuCaption and Brush may be left empty.
		/// </summary>
		public override string[] GetRequiredMappingNames() {
			return new string[] { "Id" };
		}
		/// <summary>
		/// Returns a new mapping object for each recognised key and null for any other string.
		/// </summary>
		protected internal override MappingBase CreateMapping(string mappingName) {
			switch (mappingName) {
				case "Id":
					return new AppointmentStatusIdMapping();
				case "DisplayName":
					return new AppointmentStatusDisplayNameMapping();
				case "MenuCaption":
					return new AppointmentStatusMenuCaptionMapping();
				case "Brush":
					return new AppointmentStatusBrushMapping();
				default:
					return null;
			}
		}
		/// <summary>
		/// A new token-info object is created on each call.
		/// </summary>
		protected internal override MappingsTokenInfos GetMappingsTokenInfos() {
			return new AppointmentStatusMappingsTokenInfos();
		}
	}
	#endregion
}
