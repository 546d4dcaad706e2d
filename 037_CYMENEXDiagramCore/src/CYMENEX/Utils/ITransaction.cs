/*
 * Runs a redo function on the given state to get undo state, and undo turns that back into redo
 * state. Optional merge combines two undo states, and Rollback reverts.
 */
using System;

namespace CYMENEX.Utils {
	public interface ITransaction : ITransactionBase {
		void Execute<TRedoState, TUndoState>(TRedoState redoState, Func<TRedoState, TUndoState> redo, Func<TUndoState, TRedoState> undo, Func<TUndoState, TUndoState, TUndoState> merge = null) where TRedoState : class where TUndoState : class;
		void Rollback();
	}
}
