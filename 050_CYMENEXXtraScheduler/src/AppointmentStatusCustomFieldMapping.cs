/*
 * Binds named custom fields of AppointmentStatus objects to data-source members, and keeps them in
 * a collection whose lookups and Add use this concrete mapping type. All constructors and
 * accessors defer to the generic base classes.
 */
using System.ComponentModel;
using CYMENEX.XtraScheduler.Design;
namespace CYMENEX.XtraScheduler {
	public class AppointmentStatusCustomFieldMapping : CustomFieldMappingBase<AppointmentStatus> {
		public AppointmentStatusCustomFieldMapping() {
		}
		public AppointmentStatusCustomFieldMapping(string name, string member)
			: base(name, member) {
		}
		public AppointmentStatusCustomFieldMapping(string name, string member, FieldValueType valueType)
			: base(name, member, valueType) {
		}
		/// <summary>
		/// Overridden only to attach the column-name converter and designer attributes; the value
		/// itself stays in the base property.
		/// </summary>
		[TypeConverter(typeof(AppointmentStatusColumnNameConverter))]
		[DefaultValue("")]
		[NotifyParentProperty(true)]
		public override string Member {
			get { return base.Member; }
			set { base.Member = value; }
		}
	}
	public class AppointmentStatusCustomFieldMappingCollection : CustomFieldMappingCollectionBase<AppointmentStatus> {
		/// <summary>
		/// The explicit cast throws InvalidCastException if the base collection holds an entry of
		/// some other mapping type.
		/// </summary>
		public new AppointmentStatusCustomFieldMapping this[int index] {
			get { return (AppointmentStatusCustomFieldMapping)base[index]; }
		}
		public new AppointmentStatusCustomFieldMapping this[string name] {
			get { return (AppointmentStatusCustomFieldMapping)base[name]; }
		}
		/// <summary>
		/// This typed Add takes only this mapping type, so entries added through it always pass the
		/// casts in the indexers above.
		/// </summary>
		public int Add(AppointmentStatusCustomFieldMapping mapping) {
			return base.Add(mapping);
		}
	}
}
