/*
 * Gives a scheduler control's filter machinery a criteria and the columns that criteria may name.
 * SetFilter stores the criteria after resetting the fit predicate. Columns come first from the
 * standard and custom field mappings, each wrapped in CustomPropertyDescriptor. Next come the
 * subclass's own property descriptors whose names are not already taken. Subclasses supply those
 * descriptors and a copy of the helper.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using CYMENEX.Data.Filtering;

namespace CYMENEX.XtraScheduler.Native {
	public abstract class SchedulerFilterHelper : CYMENEX.Data.Filtering.ControlFilterHelper, IControlFilterColumnsProvider {
		#region Fields
		CriteriaOperator filter;
		protected MappingCollection customFieldMappings;
		#endregion

		protected SchedulerFilterHelper(MappingCollection mappings, MappingCollection customFieldMappings) {
			this.Mappings = mappings;
			this.customFieldMappings = customFieldMappings;
		}

		#region Properties
		protected MappingCollection Mappings { get; private set; }
		#endregion

		public void SetFilter(CriteriaOperator filter) {
			// The predicate is reset before the new criteria is stored, so nothing derived from
			// the previous criteria is reused.
			ResetFilterFitPredicate();
			this.filter = filter;
		}

		protected override CriteriaOperator GetFilterCriteria() {
			return filter;
		}
		protected override IControlFilterColumnsProvider GetFilterColumnsProvider() {
			return this;
		}
		protected virtual PropertyDescriptorCollection GetColumnDescriptorsCore() {
			List<PropertyDescriptor> descriptors = new List<PropertyDescriptor>();
			HashSet<string> names = new HashSet<string>();
			// Mappings are added without a duplicate check, and their names are recorded. If a
			// mapping named "Subject" exists and GetPropertyDescriptors also returns "Subject",
			// only the mapping's descriptor is kept.
			foreach (MappingBase mapping in Mappings.Concat(customFieldMappings)) {
				names.Add(mapping.Name);
				descriptors.Add(new CustomPropertyDescriptor(mapping));
			}

			// Descriptors whose names are already used are skipped, so mappings take priority and
			// each remaining name appears once.
			foreach (PropertyDescriptor pd in GetPropertyDescriptors()) {
				if(names.Contains(pd.Name))
					continue;
				names.Add(pd.Name);
				descriptors.Add(pd);
			}
			return new PropertyDescriptorCollection(descriptors.ToArray());
		}

		protected abstract PropertyDescriptorCollection GetPropertyDescriptors();

		PropertyDescriptorCollection IControlFilterColumnsProvider.GetColumnDescriptors() {
			return GetColumnDescriptorsCore();
		}

		public abstract SchedulerFilterHelper CreateCopy();
	}

	/// <summary>
	/// Exposes one mapping as a writable property of a persistent object. Reads and writes go
	/// through the mapping; reset does nothing and serialization is never requested.
	/// </summary>
	public class CustomPropertyDescriptor : PropertyDescriptor {
		MappingBase customFieldMapping;

		public CustomPropertyDescriptor(MappingBase customFieldMapping)
			: base(customFieldMapping.Name, null) {
			this.customFieldMapping = customFieldMapping;
		}

		public override Type ComponentType {
			get { return typeof(PersistentObject); }
		}
		public override bool IsReadOnly {
			get { return false; }
		}
		public override Type PropertyType {
			get { return customFieldMapping.Type; }
		}
		public override bool CanResetValue(object component) {
			return false;
		}
		public override object GetValue(object component) {
			return customFieldMapping.GetValue(component);
		}
		public override void ResetValue(object component) {
		}
		public override void SetValue(object component, object value) {
			customFieldMapping.SetValue(component, value);
		}
		public override bool ShouldSerializeValue(object component) {
			return false;
		}
	}
}
