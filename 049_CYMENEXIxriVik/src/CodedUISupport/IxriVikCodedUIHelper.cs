/*
 * Stores the remote object passed at construction and declares the Coded UI helper interface; it
 * defines no further members.
 */
using CYMENEX.Utils.CodedUISupport;

namespace CYMENEX.IxriVik.CodedUISupport {
	using CYMENEX.IxriVik;
	using CYMENEX.IxriVik.Printing;
	using CYMENEX.IxriVik.Ruler;
	internal class IxriVikCodedUIHelper : IIxriVikCodedUIHelper {
		readonly RemoteObject remoteObject;
		public IxriVikCodedUIHelper(RemoteObject remoteObject) {
			this.remoteObject = remoteObject;
		}
	}
}
