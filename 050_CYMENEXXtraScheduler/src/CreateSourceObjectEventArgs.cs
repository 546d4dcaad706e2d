/*
 * Event data that carries a persistent object and lets a handler attach a matching source object.
 */
namespace CYMENEX.XtraScheduler {
	using System;
	using CYMENEX.XtraScheduler;

	public class CreateSourceObjectEventArgs : EventArgs {
		public CreateSourceObjectEventArgs(IPersistentObject obj) {
			PersistentObject = obj;
		}
		public IPersistentObject PersistentObject { get; private set; }
		public object SourceObject { get; set; }
	}
}
