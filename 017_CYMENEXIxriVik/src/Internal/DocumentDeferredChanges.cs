/*
 * Holds a pair of run indexes, a start and an end, together with a set of document-model change
 * actions. It is a plain mutable holder with no logic of its own, so what the values mean is
 * decided by the code that fills and reads it.
 */
#region Using Directives

using CYMENEX.IxriVik.Model;

#endregion

namespace CYMENEX.IxriVik.Internal {
	#region DocumentDeferredChanges
	public class DocumentDeferredChanges {
		#region Fields
		RunIndex startRunIndex;
		RunIndex endRunIndex;
		DocumentModelChangeActions changeActions;
		#endregion
		public DocumentModelChangeActions ChangeActions { get { return changeActions; } set { changeActions = value; } }
		public RunIndex StartRunIndex { get { return startRunIndex; } set { startRunIndex = value; } }
		public RunIndex EndRunIndex { get { return endRunIndex; } set { endRunIndex = value; } }
	}
	#endregion
}
