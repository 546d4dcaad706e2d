/*
 * Event data carrying the change information for custom run properties.
 */
using System;
namespace CYMENEX.IxriVik.Model {
	public class CustomRunPropertiesChangedEventArgs : EventArgs {
		public ICustomRunPropertiesChangedInfo ChangedInfo { get; set; }
	}
}
