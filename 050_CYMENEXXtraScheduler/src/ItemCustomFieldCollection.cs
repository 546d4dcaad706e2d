/*
 * Custom-field collection for a persistent item that wraps each add, remove and value change in a
 * changing/changed notification pair, where the changing step can veto the change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYMENEX.XtraScheduler.Native;

namespace CYMENEX.XtraScheduler {
	public class ItemCustomFieldCollection : CustomFieldCollection {
		public ItemCustomFieldCollection() {
		}
		public ItemCustomFieldCollection(IPersistentObject owner)
			: base(owner) {
		}
		/// <summary>
		/// When RaiseProperyChanging returns false nothing is added and -1 is returned; otherwise
		/// the base index comes back after the changed notification.
		/// </summary>
		public override int Add(CustomField field) {
			if (!RaiseProperyChanging(field.Name, null, field.Value)) 
				return -1;
			int result = base.Add(field);
			RaiseProperyChanged(field.Name);
			return result;
		}
		public override void Clear() {
			// Walks a copy because Remove alters Fields; a vetoed removal leaves that field in
			// place.
			foreach (CustomField field in new List<CustomField>(this.Fields))
				this.Remove(field);
		}
		protected internal override void Remove(CustomField field) {
			if (!RaiseProperyChanging(field.Name, field.Value, null))
				return;
			base.Remove(field);
			RaiseProperyChanged(field.Name);
		}
		/// <summary>
		/// Makes target match this by name. For example, this {A,B} and target {B,C} removes C,
		/// adds a copy of A and assigns B's value. ToList gathers the stale fields before any are
		/// removed.
		/// </summary>
		protected internal override void CloneTo(CustomFieldCollection target) {
			foreach (CustomField field in target.Fields.Except(this.Fields, new CustomFieldNameEqualityComparer()).ToList())
				target.Remove(field);
			foreach (CustomField field in this.Fields) {
				if (target.GetFieldByName(field.Name) == null)
					target.Add(new CustomField(field.Name, field.Value));
				else
					target[field.Name] = this[field.Name];
			}
		}
		/// <summary>
		/// An unknown name goes through Add, so the same veto applies.
		/// </summary>
		protected override void SetFieldValue(string fieldName, object value) {
			CustomField field = GetFieldByName(fieldName);
			if (field == null) {
				Add(new CustomField { Name = fieldName, Value = value });
				return;
			}
			AssignCustomFieldValue(field, value);
		}
		protected internal override void RaiseEvents(CustomField field, CustomField oldValue) {
			// A veto puts the old value back into the field.
			if (!RaiseProperyChanging(field.Name, oldValue.Value, field.Value)) {
				field.Value = oldValue.Value;
				return;
			}
			RaiseProperyChanged(field.Name);
		}
		class CustomFieldNameEqualityComparer : IEqualityComparer<CustomField> {
			/// <summary>
			/// Matches fields by name only and ignores their values.
			/// </summary>
			public bool Equals(CustomField x, CustomField y) {
				return x.Name.Equals(y.Name);
			}
			public int GetHashCode(CustomField obj) {
				return obj.Name.GetHashCode();
			}
		}
	}
}
