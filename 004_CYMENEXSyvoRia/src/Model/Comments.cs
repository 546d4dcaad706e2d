/*
 * Event payloads for two kinds of comment change: edits to the runs inside one comment, and edits
 * to a worksheet's comment collection (add, remove-at and clear). Run payloads hold the owning
 * Comment directly. Collection payloads pass the Worksheet to shared base classes, and the
 * remove-at variant also passes its index to its base. Constructors that take a comment, run or
 * index check it through Guard before assigning the read-only properties.
 */
using System;
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Model {
	public class CommentRunAddEventArgs : EventArgs {
		public CommentRunAddEventArgs(Comment comment, CommentRun run) {
			Guard.ArgumentNotNull(comment, "comment");
			Guard.ArgumentNotNull(run, "run");
			this.Comment = comment;
			this.Run = run;
		}
		#region Properties
		public Comment Comment { get; }
		public CommentRun Run { get; }
		#endregion
	}
	public class CommentRunRemoveAtEventArgs : EventArgs {
		public CommentRunRemoveAtEventArgs(Comment comment, int index) {
			Guard.ArgumentNotNull(comment, "comment");
			Guard.ArgumentNonNegative(index, "index");
			this.Comment = comment;
			this.Index = index;
		}
		#region Properties
		public Comment Comment { get; }
		public int Index { get; }
		#endregion
	}
	/// <summary>
	/// Because this derives from the add payload, code that accepts CommentRunAddEventArgs also
	/// accepts inserts. The base constructor checks comment and run first, then this constructor
	/// checks index; for example, index 0 passes as the first position.
	/// </summary>
	public class CommentRunInsertEventArgs : CommentRunAddEventArgs {
		public CommentRunInsertEventArgs(Comment comment, CommentRun run, int index)
			: base(comment, run) {
			Guard.ArgumentNonNegative(index, "index");
			this.Index = index;
		}
		#region Properties
		public int Index { get; }
		#endregion
	}
	public class CommentRunCollectionClearEventArgs : EventArgs {
		public CommentRunCollectionClearEventArgs(Comment comment) {
			Guard.ArgumentNotNull(comment, "comment");
			this.Comment = comment;
		}
		#region Properties
		public Comment Comment { get; }
		#endregion
	}
	public class CommentAddEventArgs : WorksheetsObjectChangedEventArgsBase {
		public CommentAddEventArgs(Worksheet worksheet, Comment comment)
			: base(worksheet) {
			Guard.ArgumentNotNull(comment, "comment");
			this.Comment = comment;
		}
		#region Properties
		public Comment Comment { get; }
		#endregion
	}
	/// <summary>
	/// Both the worksheet and the removed index go to the base class. This class adds no members
	/// and does no checking of its own.
	/// </summary>
	public class CommentRemoveAtEventArgs : WorksheetsObjectChangedEventArgs {
		public CommentRemoveAtEventArgs(Worksheet worksheet, int index)
			: base(worksheet, index) {
		}
	}
	public class CommentCollectionClearEventArgs : WorksheetsObjectChangedEventArgsBase {
		public CommentCollectionClearEventArgs(Worksheet worksheet)
			: base(worksheet) {
		}
	}
}
