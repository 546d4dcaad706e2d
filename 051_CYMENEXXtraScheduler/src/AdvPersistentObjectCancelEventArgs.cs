/*
 * Extends the base cancel event data for a persistent object with a property name and its old and
 * new values, all set once in the constructor.
 */
namespace CYMENEX.XtraScheduler {	
	public class AdvPersistentObjectCancelEventArgs : PersistentObjectCancelEventArgs {
		public AdvPersistentObjectCancelEventArgs(IPersistentObject obj, string propertyName, object oldValue, object newValue) : base(obj) {
			PropertyName = propertyName;
			NewValue = newValue;
			OldValue = oldValue;
		}
		public string PropertyName { get; private set; }
		public object OldValue { get; private set; }
		public object NewValue { get; private set; }
	 }	
}
