/*
 * Holds a pivot table's UI settings: a source data name, a flag and an ordered list of named
 * top-level entities. CopyFromNoHistory overwrites all three from another instance.
 */
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Model {
	public class PivotTableUISettings {
		public PivotTableUISettings() {
		}
		public string SourceDataName { get; set; }
		public bool RelNeededHidden { get; set; }
		public void CopyFromNoHistory(PivotTableUISettings from) {
			this.SourceDataName = from.SourceDataName;
			this.RelNeededHidden = from.RelNeededHidden;
			// Entities has no setter, so the existing collection is refilled in place.
			this.Entities.CopyFromNoHistory(from.Entities);
		}
		public FieldListActiveTabTopLevelEntityCollection Entities { get; } = new FieldListActiveTabTopLevelEntityCollection();
	}
	public class FieldListActiveTabTopLevelEntityCollection : List<FieldListActiveTabTopLevelEntity> {
		public void CopyFromNoHistory(FieldListActiveTabTopLevelEntityCollection from) {
			// Clearing first keeps old entries from staying; the entity objects are then shared
			// with the source, not cloned.
			Clear();
			from.ForEach(Add);
		}
	}
	public class FieldListActiveTabTopLevelEntity {
		public FieldListActiveTabTopLevelEntity(string name, FieldListActiveTabTopLevelEntityType type) {
			Name = name;
			Type = type;
		}
		public string Name { get; }
		public FieldListActiveTabTopLevelEntityType Type { get; }
	}
}
