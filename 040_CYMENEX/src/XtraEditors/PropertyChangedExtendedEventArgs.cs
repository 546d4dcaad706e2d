/*
 * Property-change data that also names a nested property path. NestedPropertiesNames splits that
 * path on dots and throws if it is null.
 */
using System.ComponentModel;

namespace CYMENEX.XtraEditors {
	public class PropertyChangedExtendedEventArgs : PropertyChangedEventArgs {
		public PropertyChangedExtendedEventArgs(string propertyName, string nestedPropertyName) : base(propertyName) {
			NestedPropertyName = nestedPropertyName;
		}
		public string NestedPropertyName { get; }
		public string[] NestedPropertiesNames => NestedPropertyName.Split('.');
	}
}
