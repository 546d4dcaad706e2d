/*
 * Declares a cloneable byte-array data holder with a change event. A separate Undo and Redo
 * contract receives the container to act on.
 */
using System;
using CYMENEX.Office;
using CYMENEX.Office.History;

namespace CYMENEX.IxriVik.Model {
	public interface IDataContainer : ICloneable<IDataContainer> {
		void SetData(byte[] data);
		byte[] GetData();
		event DataContainerPropertiesChangedEventHandler PropertiesChanged;
	}

	public interface IDataContainerPropertiesChangedInfo {
		void Undo(IDataContainer dataContainer);
		void Redo(IDataContainer dataContainer);
	}
}
