/*
 * Tracks RTF group nesting during import. Initialize must run first: it pushes piece-table info
 * for the main piece table and a base state with no saved position. PushState saves the position
 * state and current destination, pushes a copy of the piece-table info and continues with a cloned
 * destination one group level deeper. PopState undoes one such step: it notifies both destinations
 * and restores the saved position unless the inner group switched to another piece table.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Office.Utils;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.Rtf {
	public class RtfParserStateManager : IDisposable {
		#region Nested Classes
		internal class StateItem {
			readonly RtfInputPositionState inputPositionState;
			readonly DestinationBase destination;
			public StateItem(RtfInputPositionState inputPositionState, DestinationBase destination) {
				this.inputPositionState = inputPositionState;
				this.destination = destination;
			}
			public RtfInputPositionState InputPositionState { get { return inputPositionState; } }
			public DestinationBase Destination { get { return destination; } }
		}
		#endregion
		RtfParsingState parsingState = RtfParsingState.Normal;
		DestinationBase destination;
		readonly Stack<StateItem> savedStates;
		readonly Stack<RtfPieceTableInfo> pieceTables;
		readonly RtfImporter rtfImporter;
		public RtfParserStateManager(RtfImporter rtfImporter) {
			Guard.ArgumentNotNull(rtfImporter, "rtfImporter");
			this.rtfImporter = rtfImporter;
			this.savedStates = new Stack<StateItem>();
			this.pieceTables = new Stack<RtfPieceTableInfo>();
		}
		#region Properties
		internal Stack<StateItem> SavedStates { get { return savedStates; } }
		internal Stack<RtfPieceTableInfo> PieceTables { get { return pieceTables; } }
		protected RtfImporter Importer { get { return rtfImporter; } }
		public RtfParsingState ParsingState { get { return parsingState; } set { parsingState = value; } }
		public DestinationBase Destination { get { return destination; } set { SetDestinationCore(value, true); } }
		public RtfPieceTableInfo PieceTableInfo { get { return pieceTables.Peek(); } }
		#endregion
		protected internal virtual void Initialize() {
			pieceTables.Push(new RtfPieceTableInfo(Importer, Importer.DocumentModel.MainPieceTable));
			// The field is set directly because SetDestinationCore compares against the current
			// destination's PieceTable, so a destination must already be present.
			destination = CreateDefaultDestination();
			savedStates.Push(new StateItem(null, destination));
		}
		protected internal virtual DestinationBase CreateDefaultDestination() {
			return new DefaultDestination(Importer, Importer.PieceTable);
		}
		protected internal virtual void SetDestinationCore(DestinationBase value, bool updatePieceTableInfo) {
			Guard.ArgumentNotNull(value, "Destination");
			// When the new destination writes to another piece table, the top info is replaced
			// with fresh info for that table, keeping the Unicode character byte count. The
			// importer then applies its default font.
			if (!Object.ReferenceEquals(value.PieceTable, destination.PieceTable) && updatePieceTableInfo) {
				if (pieceTables.Count > 0) {
					RtfPieceTableInfo previousPieceTableInfo = pieceTables.Pop();
					RtfPieceTableInfo pieceTableInfo = new RtfPieceTableInfo(Importer, value.PieceTable);
					pieceTableInfo.Position.RtfFormattingInfo.UnicodeCharacterByteCount = previousPieceTableInfo.Position.RtfFormattingInfo.UnicodeCharacterByteCount;
					pieceTables.Push(pieceTableInfo);
					Importer.ApplyDefaultFont(false);
				}
			}
			destination = value;
		}
		public void PushState() {
			savedStates.Push(new StateItem(Importer.Position.GetState(), Destination));
			pieceTables.Push(PieceTableInfo.CreateCopy());
			Destination = Destination.Clone();
			Destination.IncreaseGroupLevel();
		}
		public void PopState() {
			DestinationBase currentDestination = Destination;
			StateItem state = savedStates.Peek();
			DestinationBase savedDestination = state.Destination;
			savedDestination.BeforeNestedGroupFinished(currentDestination);
			destination.BeforePopRtfState();
			savedStates.Pop();
			// This is compared before the switch below: if the inner group wrote to another piece
			// table, the saved position state is not restored.
			bool documentPartChanged = !Object.ReferenceEquals(Destination.PieceTable, savedDestination.PieceTable);
			// The inner group's info is taken off and put back around the switch to the saved
			// destination. NestedGroupFinished and the position restore therefore run while it is
			// still on top, and the Pop after them removes it.
			RtfPieceTableInfo currentPieceTable = pieceTables.Pop();
			SetDestinationCore(savedDestination, false);
			pieceTables.Push(currentPieceTable);
			Destination.NestedGroupFinished(currentDestination);
			if (state.InputPositionState != null && !documentPartChanged)
				Importer.Position.SetState(state.InputPositionState); 
			pieceTables.Pop();
			Destination.AfterNestedGroupFinished(currentDestination);
			// If that Pop emptied the stack, the inner info is pushed back so that
			// PieceTableInfo's Peek still has an entry.
			if (pieceTables.Count <= 0)
				pieceTables.Push(currentPieceTable);
		}
		/// <summary>
		/// Only the current destination is disposed, and nulling the field makes a repeated Dispose
		/// do nothing.
		/// </summary>
		protected virtual void Dispose(bool disposing) {
			if (disposing) {
				if(destination != null) {
					destination.Dispose();
					destination = null;
				}
			}
		}
		public void Dispose() {
			Dispose(true);
		}
	}
}
