/*
 * Exposes one named entry of a CustomFieldCollection as a writable property of type object, so
 * code working through the PropertyDescriptor model can read and write custom field values.
 */
using System;
using System.ComponentModel;

namespace CYMENEX.XtraScheduler.Internal {
	public class CustomFieldPropertyDescriptor : PropertyDescriptor {
		CustomFieldCollection customFields;
		public CustomFieldPropertyDescriptor(MemberDescriptor descr) : base(descr) {}
		public CustomFieldPropertyDescriptor(string name, Attribute[] attrs) : base(name, attrs) {}
		public CustomFieldPropertyDescriptor(MemberDescriptor descr, Attribute[] attrs) : base(descr, attrs){}
		/// <summary>
		/// Only this constructor supplies the collection that GetValue and SetValue use.
		/// </summary>
		public CustomFieldPropertyDescriptor(string name, CustomFieldCollection customFields, Attribute[] attrs) : base(name, attrs){ 
			this.customFields = customFields; 
		}
		public override Type ComponentType {
			get { throw new NotImplementedException(); }
		}
		public override bool IsReadOnly {
			get { return false; }
		}
		public override Type PropertyType {
			get { return typeof(object); }
		}
		public override bool CanResetValue(object component) {
			throw new NotImplementedException();
		}
		/// <summary>
		/// The component argument is ignored; the value comes from the collection given to the
		/// constructor, looked up by this descriptor's Name.
		/// </summary>
		public override object GetValue(object component) {
			return customFields[Name];
		}
		public override void ResetValue(object component) {
			throw new NotImplementedException();
		}
		public override void SetValue(object component, object value) {
			customFields[Name] = value;
		}
		public override bool ShouldSerializeValue(object component) {
			throw new NotImplementedException();
		}
	}
}
