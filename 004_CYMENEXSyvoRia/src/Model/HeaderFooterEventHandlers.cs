/*
 * Header/footer payloads: one pairs a new text value with its HeaderFooterType, and the other
 * names only the type whose pictures were removed. Neither constructor checks its arguments.
 */
using System;

namespace CYMENEX.SyvoRia.Model {
	public class HeaderFooterValueChangedEventArgs : EventArgs {
		public HeaderFooterValueChangedEventArgs(string value, HeaderFooterType type) {
			Value = value;
			Type = type;
		}
		#region Properties
		public HeaderFooterType Type { get; }
		public string Value { get; }
		#endregion
	}
	public class HFPictureCollectionRemoveEventArgs : EventArgs {
		public HFPictureCollectionRemoveEventArgs(HeaderFooterType type) {
			this.Type = type;
		}
		#region Properties
		public HeaderFooterType Type { get; }
		#endregion
	}
}
