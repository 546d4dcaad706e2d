/*
 * Copies values in both directions between persistent scheduler objects and data-source rows,
 * using a list of mappings. FillPersistentObject reads each mapping's Member from the data object
 * and passes the value to the mapping. FillDataObject does the reverse, but only for mappings
 * marked CommitToDataSource. Reads and writes go through the optional delegates first, then
 * through a DataRowView column or reflection. Two lookup caches sit beside the list: one keyed by
 * Member, kept in step by the insert, remove and clear hooks, and one keyed by item property name,
 * filled only through AddByItemPropertyName. The appointment subclass lets Type and RecurrenceInfo
 * be filled ahead of the other mappings.
 */
using System;
using System.Collections.Generic;

using System.ComponentModel;
using System.Data;
using System.Linq;

namespace CYMENEX.XtraScheduler.Internal {
	#region ActualMappingCollection
	public class ActualMappingCollection : MappingCollection {
		/// <summary>
		/// Keyed by each mapping's Member, so when two mappings share a Member only the one
		/// inserted last is found by GetByMember.
		/// </summary>
		Dictionary<string, MappingBase> memberCache;
        Dictionary<string, MappingBase> propertyNameCache;

		/// <summary>
		/// Both caches are created on first access instead of in a constructor.
		/// </summary>
		Dictionary<string, MappingBase> MemberCache { get { return memberCache ?? (memberCache = new Dictionary<string, MappingBase>()); } }
        Dictionary<string, MappingBase> PropertyNameCache { get { return propertyNameCache ?? (propertyNameCache = new Dictionary<string, MappingBase>()); } }

		/// <summary>
		/// When set, this delegate replaces the DataRowView and reflection read path, and a false
		/// result from it makes the caller skip that mapping.
		/// </summary>
		internal GetSourceObjectPropertyValueActionDelegate GetSourceObjectPropertyValueAction { get; set; }
		internal Action<object, string, object> SetSourceObjectPropertyValueAction { get; set; }

        public override void FillPersistentObject(IPersistentObject item, object dataObject) {
            foreach (MappingBase mapping in this)
                SetItemValueWithMapping(item, dataObject, mapping);
		}
        public override void FillDataObject(object dataObject, IPersistentObject item) {
            foreach (MappingBase mapping in this) {
                if (mapping.CommitToDataSource) {
                    // Here the item is the row context, the reverse of the fill direction, where
                    // the data object is the context.
                    mapping.SetRowDataContext(item);
                    try {
                        object propertyValue = mapping.GetValue(item);
                        SetSourceObjectPropertyValueCore(dataObject, mapping.Member, propertyValue);
                    }
                    catch(Exception e) {
                        throw new ActualMappingException(mapping.Name, e);
                    }
                    finally {
                        // Clearing in finally means the row context is detached even when reading
                        // or writing the value throws.
                        mapping.ClearRowDataContext();
                    }
                }
            }
        }
        public MappingBase GetByItemPropertyName(string propertyName) {
            return PropertyNameCache.Get(propertyName);
        }
        public virtual void AddByItemPropertyName(string propertyName, MappingBase value) {
            // The duplicate check runs before Add, so a clashing name throws without the mapping
            // ever entering the collection.
            EnsureUniquePropertyName(propertyName);
            // A negative result from Add means the mapping was not added, so the name is not
            // registered either.
            if (Add(value) < 0)
                return;
            PropertyNameCache.Add(propertyName, value);
        }
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public override int Add(MappingBase value) {
			return base.Add(value);
		}
		public MappingBase GetByMember(string member) {
			return MemberCache.Get(member);
		}
		protected override void OnInsertComplete(int index, MappingBase value) {
			base.OnInsertComplete(index, value);
			// Indexer assignment rather than Add, so a repeated Member overwrites the cache entry
			// instead of throwing.
			MemberCache[value.Member] = value;
		}
        protected override void OnRemoveComplete(int index, MappingBase value) {
			base.OnRemoveComplete(index, value);
			MemberCache.Remove(value.Member);
		}
		protected override void OnClearComplete() {
			base.OnClearComplete();
			MemberCache.Clear();
		}
        protected void SetItemValueWithMapping(IPersistentObject item, object dataObject, MappingBase mapping) {
            SetItemValueWithMappingCore(item, dataObject, mapping);
        }
        protected void SetItemValueWithMappingCore(IPersistentObject item, object dataObject, MappingBase mapping) {
            mapping.SetRowDataContext(dataObject);
            try {
                object propertyValue = null;
                // Only the delegate path can return false; in that case the item keeps its current
                // value for this mapping.
                if(!TryGetSourceObjectPropertyValueCore(item, dataObject, mapping.Member, out propertyValue)) {
                    return;
                }
                mapping.SetValue(item, propertyValue);
            }
            catch (Exception e) {
                // Any failure, including one from the mapping's own SetValue, is rethrown with the
                // mapping's name attached and the original as inner exception.
                throw new ActualMappingException(mapping.Name, e);
            }
            finally {
                mapping.ClearRowDataContext();
            }
        }
        protected bool TryGetSourceObjectPropertyValueCore(IPersistentObject item, object sourceObject, string propertyName, out object propertyValue) {
            if(GetSourceObjectPropertyValueAction != null)
                return GetSourceObjectPropertyValueAction(item, sourceObject, propertyName, out propertyValue);
            DataRowView dataColumnDescriptor = sourceObject as DataRowView;
            // A DataRowView is read by column name through its indexer; any other object is read
            // by property name through reflection.
            if(dataColumnDescriptor != null)
                propertyValue = dataColumnDescriptor[propertyName];
            else
                propertyValue = CYMENEX.XtraScheduler.Utils.ReflectionUtils.GetPropertyValue(sourceObject, propertyName);
            return true;
        }
        protected void SetSourceObjectPropertyValueCore(object sourceObject, string propertyName, object value) {
            if(SetSourceObjectPropertyValueAction != null) {
                SetSourceObjectPropertyValueAction(sourceObject, propertyName, value);
                return;
            }
            DataRowView dataColumnDescriptor = sourceObject as DataRowView;
            if(dataColumnDescriptor != null) {
                dataColumnDescriptor[propertyName] = value;
                return;
            }
            CYMENEX.XtraScheduler.Utils.ReflectionUtils.SetPropertyValue(sourceObject, propertyName, value);
        }
        void EnsureUniquePropertyName(string propertyName) {
            if (PropertyNameCache.ContainsKey(propertyName))
                throw new MappingException("Custom appointment fields must have unique names that match neither default appointment properties nor other custom field names. Rename the \"" + propertyName + "\" custom field.");
        }
    }
	#endregion
	#region AppointmentActualMappingCollection
	public class AppointmentActualMappingCollection : ActualMappingCollection {
		/// <summary>
		/// Applies Type before RecurrenceInfo and returns what the recurrence mapping produces, or
		/// null when there is no RecurrenceInfo mapping of that type or the read delegate declines
		/// the value.
		/// </summary>
		public object FillRecurrenceEssential(IPersistentObject item, object dataObject) {
			MappingBase typeMapping = this["Type"];
			if (typeMapping != null)
				SetItemValueWithMapping(item, dataObject, typeMapping);
            Native.AppointmentRecurrenceInfoMapping recurrenceInfoMapping = this["RecurrenceInfo"] as CYMENEX.XtraScheduler.Native.AppointmentRecurrenceInfoMapping;
            if (recurrenceInfoMapping != null) {
                recurrenceInfoMapping.SetRowDataContext(dataObject);
                try {
                    object propertyValue = null;
                    if (!TryGetSourceObjectPropertyValueCore(item, dataObject, recurrenceInfoMapping.Member, out propertyValue)) {
                        return null;
                    }
                    return recurrenceInfoMapping.SetValueAndGetRecurrenceInfo(item, propertyValue);
                }
                catch (Exception e) {
                    throw new ActualMappingException(recurrenceInfoMapping.Name, e);
                }
                finally {
                    recurrenceInfoMapping.ClearRowDataContext();
                }
            }
			return null;
		}
		public override void FillPersistentObject(IPersistentObject item, object dataObject) {
			FillPersistentObject(item, dataObject, FillKind.All);
		}
		public void FillPersistentObject(IPersistentObject item, object dataObject, FillKind fillKind) {
			// Type is applied ahead of every other mapping only for FillKind.All; any other kind
			// leaves Type alone, since the loop always skips it.
			if (fillKind == FillKind.All) {
				MappingBase typeMapping = this["Type"];
				if (typeMapping != null)
					SetItemValueWithMapping(item, dataObject, typeMapping);
			}
			foreach (MappingBase mapping in this) {
				if (mapping.Name == "Type")
					continue;
				// AfterRecurrenceEssentials skips exactly the two mappings FillRecurrenceEssential
				// already applied, so calling that method first and then this one fills each
				// mapping once.
				if (fillKind == FillKind.AfterRecurrenceEssentials && mapping.Name == "RecurrenceInfo")
					continue;
				SetItemValueWithMapping(item, dataObject, mapping);
			}
		}
	}
    #endregion
    #region ActualMappingException
    /// <summary>
    /// Wraps a mapping failure in a message naming the mapping, for example "Error in the Start
    /// mapping" for a mapping named Start.
    /// </summary>
    public class ActualMappingException : MappingException {
        public ActualMappingException(string mappingName)
            : base(string.Format("Error in the {0} mapping", mappingName)) {
        }
        public ActualMappingException(string mappingName, System.Exception innerException)
            : base(string.Format("Error in the {0} mapping", mappingName), innerException) {
        }
    }
    #endregion
}
