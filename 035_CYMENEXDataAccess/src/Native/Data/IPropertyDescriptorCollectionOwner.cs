/*
 * A contract that exposes a PropertyDescriptorCollection through a single Properties getter.
 */
using System.ComponentModel;
namespace CYMENEX.DataAccess.Native.Data {
	public interface IPropertyDescriptorCollectionOwner {
		PropertyDescriptorCollection Properties { get; }
	}
}
