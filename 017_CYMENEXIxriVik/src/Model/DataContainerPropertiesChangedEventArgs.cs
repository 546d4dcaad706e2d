/*
 * Event data carrying the change information for data container properties.
 */
using System;
namespace CYMENEX.IxriVik.Model {
	public class DataContainerPropertiesChangedEventArgs : EventArgs {
		public IDataContainerPropertiesChangedInfo ChangedInfo { get; set; }
	}
}
