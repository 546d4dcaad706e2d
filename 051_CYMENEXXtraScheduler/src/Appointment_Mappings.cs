/*
 * Describes how appointment dependency objects bind to a data source. A mapping info object holds
 * three named mappings, Type, ParentId and DependentId, and each has a data member name, an
 * optional converter and a conversion behavior. A separate collection holds extra custom field
 * mappings. Every public property reads and writes through the base class by a string key. That
 * key is registered in the constructor, used in the accessors and matched in CreateMapping, so all
 * three places must spell it the same way or a property loses its link to its mapping.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using CYMENEX.XtraScheduler.Internal;
using CYMENEX.XtraScheduler.Design;
using CYMENEX.XtraScheduler.Native;
using System.Security;
namespace CYMENEX.XtraScheduler {
	#region AppointmentDependencyCustomFieldMappingCollection
	/// <summary>
	/// Narrows the base custom field collection to the dependency mapping type; both indexers cast
	/// whatever the base returns, so they assume every stored item is an
	/// AppointmentDependencyCustomFieldMapping.
	/// </summary>
	public class AppointmentDependencyCustomFieldMappingCollection : CustomFieldMappingCollectionBase<AppointmentDependency> {
		public new AppointmentDependencyCustomFieldMapping this[int index] { get { return (AppointmentDependencyCustomFieldMapping)base[index]; } }
		public new AppointmentDependencyCustomFieldMapping this[string name] { get { return (AppointmentDependencyCustomFieldMapping)base[name]; } }
		/// <summary>
		/// Typed overload that forwards to the base Add and returns the index the base reports.
		/// </summary>
		public int Add(AppointmentDependencyCustomFieldMapping mapping) {
			return base.Add(mapping);
		}
	}
	#endregion
	#region AppointmentDependencyCustomFieldMapping
	public class AppointmentDependencyCustomFieldMapping : CustomFieldMappingBase<AppointmentDependency> {
		public AppointmentDependencyCustomFieldMapping()
			: base() {
		}
		public AppointmentDependencyCustomFieldMapping(string name, string member)
			: base(name, member) {
		}
		public AppointmentDependencyCustomFieldMapping(string name, string member, FieldValueType valueType)
			: base(name, member, valueType) {
		}
		/// <summary>
		/// Overridden only to attach design-time attributes, including the column name converter;
		/// get and set pass straight through to the base.
		/// </summary>
		[TypeConverter(typeof(AppointmentDependencyColumnNameConverter)), Description("Gets or sets the name of the member in a data source which should be mapped to a specific property.")
			, DefaultValue(""), NotifyParentProperty(true) ]
		public override string Member { get { return base.Member; } set	{ base.Member = value; } }
	}
	#endregion
	#region AppointmentDependencyMappingInfo
	[Editor("CYMENEX.XtraScheduler.Design.AppointmentDependencyMappingInfoTypeEditor,CYMENEX.XtraScheduler.Design", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral")]
	public class AppointmentDependencyMappingInfo : MappingInfoBase<AppointmentDependency> {
		/// <summary>
		/// Registers all three mapping names with an empty member, so each mapping starts unbound
		/// until a field name is assigned.
		/// </summary>
		public AppointmentDependencyMappingInfo()
			: base() {
			this.RegisterMappingProperty("Type", "");
			this.RegisterMappingProperty("ParentId", "");
			this.RegisterMappingProperty("DependentId", "");
		}
		#region Type
		/// <summary>
		/// Type has a member name, a converter and a conversion behavior, all keyed by the string
		/// "Type"; the ParentId and DependentId groups below follow the same pattern with their own
		/// keys.
		/// </summary>
		[TypeConverter(typeof(AppointmentDependencyColumnNameConverter)), Description("Gets or sets the data field which an AppointmentDependency’s Type property is bound to.")
			, DefaultValue(""), NotifyParentProperty(true)]
		[AutoFormatDisable]
		public virtual string Type { get { return GetMappingMember("Type", false); } set { SetMappingMember("Type", value); } }
		/// <summary>
		/// The converter and conversion behavior are hidden from the property grid and excluded
		/// from designer serialization, so the designer persists only the member name.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public ISchedulerMappingConverter TypeConverter { get { return GetMappingConverter("Type", false); } set { SetMappingConverter("Type", value); } }
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public MappingConversionBehavior TypeConversionBehavior { get { return GetMappingConversionBehavior("Type"); } set { SetMappingConversionBehavior("Type", value); } }
		#endregion
		#region ParentId
		[TypeConverter(typeof(AppointmentDependencyColumnNameConverter)), Description("Gets or sets the data field which an AppointmentDependency’s ParentId property is bound to.")
			, DefaultValue(""), NotifyParentProperty(true)]
		[AutoFormatDisable]
		public virtual string ParentId { get { return GetMappingMember("ParentId", false); } set { SetMappingMember("ParentId", value); } }
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public ISchedulerMappingConverter ParentIdConverter { get { return GetMappingConverter("ParentId", false); } set { SetMappingConverter("ParentId", value); } }
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public MappingConversionBehavior ParentIdConversionBehavior { get { return GetMappingConversionBehavior("ParentId"); } set { SetMappingConversionBehavior("ParentId", value); } }
		#endregion
		#region DependentId
		[TypeConverter(typeof(AppointmentDependencyColumnNameConverter)), Description("Gets or sets the data field which an AppointmentDependency’s DependentId property is bound to.")
			, DefaultValue(""), NotifyParentProperty(true)]
		[AutoFormatDisable]
		public virtual string DependentId { get { return GetMappingMember("DependentId", false); } set { SetMappingMember("DependentId", value); } }
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public ISchedulerMappingConverter DependentIdConverter { get { return GetMappingConverter("DependentId", false); } set { SetMappingConverter("DependentId", value); } }
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public MappingConversionBehavior DependentIdConversionBehavior { get { return GetMappingConversionBehavior("DependentId"); } set { SetMappingConversionBehavior("DependentId", value); } }
		#endregion
		/// <summary>
		/// Factory keyed by the registered names: it returns a new concrete mapping for each of the
		/// three known names and null for any other name, so a name added to the constructor
		/// without a case here yields no mapping object.
		/// </summary>
		protected internal override MappingBase CreateMapping(string mappingName)
		{
			switch (mappingName) {
				case "Type":
					return new AppointmentDependencyTypeMapping();
				case "ParentId":
					return new AppointmentDependencyParentIdMapping();
				case "DependentId":
					return new AppointmentDependencyDependentIdMapping();
				default:
					return null;
			}
		}
		/// <summary>
		/// Lists ParentId and DependentId but not Type, so Type may stay unmapped while the other
		/// two are reported as required.
		/// </summary>
		public override string[] GetRequiredMappingNames() { 
			return new string[] { "ParentId", "DependentId" }; 
		}
		/// <summary>
		/// Returns a new token info object on each call.
		/// </summary>
		protected internal override MappingsTokenInfos GetMappingsTokenInfos()
		{
			return new AppointmentDependencyMappingsTokenInfos();
		}
	}
	#endregion
}
