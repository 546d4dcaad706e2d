/*
 * Adapts a model CustomProperties store to the document custom-property interfaces. The typed Add
 * overloads and the string indexer turn CLR values into CustomProperty objects, and the indexer
 * getter unwraps them back to plain values. Invalidate permanently disables the checked members.
 * Bookmarks become properties tied to a bookmark name, with their value looked up in the document
 * model.
 */
#region #Using
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using CYMENEX.IxriVik.Utils;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.Localization;
using CYMENEX.IxriVik.Services.Implementation;
using CYMENEX.Utils;
#endregion
namespace CYMENEX.IxriVik.API.Native.Implementation {
	#region NativeCustomProperties
	public class NativeCustomProperties : DocumentCustomProperties, ReadOnlyDocumentCustomProperties {
		#region Fields
		readonly CustomProperties customProperties;
		/// <summary>
		/// Starts true and only Invalidate changes it, so a wrapper cannot be made valid again.
		/// </summary>
		bool isValid = true;
		#endregion
		internal NativeCustomProperties(CustomProperties customProperties) {
			Guard.ArgumentNotNull(customProperties, "customProperties");
			this.customProperties = customProperties;
		}
		#region DocumentCustomProperties Members
		void DocumentCustomProperties.Add(string name, string value) {
			this.customProperties.Properties.Add(name, new CustomProperty(value));
		}
		void DocumentCustomProperties.Add(string name, int value) {
			this.customProperties.Properties.Add(name, new CustomProperty(value));
		}
		void DocumentCustomProperties.Add(string name, double value) {
			this.customProperties.Properties.Add(name, new CustomProperty(value));
		}
		void DocumentCustomProperties.Add(string name, DateTime value) {
			this.customProperties.Properties.Add(name, new CustomProperty(value));
		}
		void DocumentCustomProperties.Add(string name, bool value) {
			this.customProperties.Properties.Add(name, new CustomProperty(value));
		}
		/// <summary>
		/// Goes through the Bookmark overload of GetCustomProperty, so a bookmark that is not a
		/// NativeBookmark yields a null property.
		/// </summary>
		void DocumentCustomProperties.Add(string name, Bookmark value) {
			this.customProperties.Properties.Add(name, GetCustomProperty(value));
		}
		void DocumentCustomProperties.Remove(string name) {
			this.customProperties.Properties.Remove(name);
		}
		#endregion
		internal CustomProperties CustomProperties { get { return this.customProperties; } }
		public int Count { get { CheckValid(); return customProperties.Count; } }
		[SuppressMessage("Microsoft.Design", "CA1043:UseIntegralOrStringArgumentForIndexers")]
		public object this[string name] {
			// An unknown name gives null rather than an exception; otherwise the stored value is
			// unwrapped to a plain object.
			get {
				CheckValid();
				CustomProperty property = customProperties[name];
				if (property == null)
					return null;
				else
					return property.Value.GetValue();
			}
			set { customProperties[name] = GetCustomProperty(value); }
		}
		/// <summary>
		/// Tests exact boxed types in a fixed order, and any value that matches none is stored as
		/// its ToString() text. A long 5 becomes the string "5", and a float is not taken as a
		/// double here. A null value maps to a null property.
		/// </summary>
		CustomProperty GetCustomProperty(object value) {
			if (value == null)
				return null;
			if (value is string)
				return new CustomProperty((string)value);
			if (value is int)
				return new CustomProperty((int)value);
			if (value is double)
				return new CustomProperty((double)value);
			if (value is DateTime)
				return new CustomProperty((DateTime)value);
			if (value is bool)
				return new CustomProperty((bool)value);
			if (value is Bookmark)
				return GetCustomProperty((Bookmark)value);
			return new CustomProperty(value.ToString());
		}
		CustomProperty GetCustomProperty(Bookmark value) {
			NativeBookmark nativeBookmark = value as NativeBookmark;
			if (nativeBookmark == null) return null;
			string text = nativeBookmark.Document.GetText(nativeBookmark.Range);
			CustomPropertyValue customPropertyValue;
			// The value is looked up by the bookmark's name in that bookmark's document model, and
			// the new property also records the name, linking it to the bookmark.
			CustomProperties.TryGetCustomPropertyValue(nativeBookmark.Document.PieceTable.DocumentModel, nativeBookmark.Name, out customPropertyValue);
			return new CustomProperty(customPropertyValue, value.Name);
		}
		public IEnumerable<string> Names { get { CheckValid(); return customProperties.Names; } }
		public void Clear() {
			CheckValid();
			customProperties.Reset();
		}
		internal void Invalidate() {
			isValid = false;
		}
		protected void CheckValid() {
			if (!isValid)
				RichEditExceptions.ThrowInvalidOperationException(IxriVikStringId.Msg_UseInvalidCustomProperties);
		}
	}
	#endregion
}
