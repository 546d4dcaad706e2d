/*
 * Makes the base collection listener's Changing and Changed events available through
 * ICollectionChangedListener by forwarding each add and remove to the matching base event.
 */
using System;
using CYMENEX.Utils;
using System.ComponentModel;
namespace CYMENEX.XtraScheduler.Native {
	#region ResourceColorSchemasChangedListener
	public class ResourceColorSchemasChangedListener : NotificationCollectionChangedListener<SchedulerColorSchema>, ICollectionChangedListener {
		public ResourceColorSchemasChangedListener(NotificationCollection<SchedulerColorSchema> collection)
			: base(collection) {
		}
		#region ICollectionChangedListener Members
		event CancelEventHandler ICollectionChangedListener.Changing {
			add { base.Changing += value; }
			remove { base.Changing -= value; }
		}
		event EventHandler ICollectionChangedListener.Changed {
			add { base.Changed += value; }
			remove { base.Changed -= value; }
		}
		#endregion
	}
	#endregion
}
