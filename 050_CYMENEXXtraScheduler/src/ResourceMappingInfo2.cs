/*
 * Resource mapping info that uses a ResourceDataStorage supplied at construction as its object
 * storage. It also keeps a color-saving setting that raises a change notification only when the
 * value actually changes.
 */
using CYMENEX.XtraScheduler.Design;
using CYMENEX.XtraScheduler.Native;
namespace CYMENEX.XtraScheduler {
	internal class ResourceMappingInfo2 : ResourceMappingInfo {
		readonly ResourceDataStorage itemStorage;
		DXColorSavingType colorSavingType;
		public ResourceMappingInfo2(ResourceDataStorage itemStorage) {
			this.itemStorage = itemStorage;
		}
		internal DXColorSavingType ColorSavingType {
			get { return colorSavingType; }
			set {
				if (colorSavingType == value)
					return;
				colorSavingType = value;
				RaiseChanged();
			}
		}
		protected override IPersistentObjectStorage<Resource> ObjectStorage { get { return itemStorage; } }
	}
}
