/*
 * Records which cells and which row or column ranges an operation changed, then replays them as
 * document-model events. Each item is added through double dispatch: Add calls item.Visit, and the
 * item calls back the Visit overload for its own type. That overload keeps the item only if the
 * AffectedItemsType mask allows its kind. RaiseEvents then walks the kept items, in the order they
 * were added, with a second visitor that calls the matching DocumentModel raise method. The empty
 * repository is a single shared instance that drops every item and raises nothing.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using CYMENEX.Spreadsheet;

#endregion

namespace CYMENEX.SyvoRia.Model {
	public class EmptyAffectedItemsRepository : IAffectedItemsRepository {
		public static EmptyAffectedItemsRepository Instance = new EmptyAffectedItemsRepository();
		#region Properties

		/// <summary>
		/// Returns the integer -1 cast to the enum rather than one of its named members.
		/// </summary>
		AffectedItemsAction IAffectedItemsRepository.Action { get { return (AffectedItemsAction)(-1); } }

		#endregion

		/// <summary>
		/// The private constructor leaves Instance as the only way to obtain this type.
		/// </summary>
		private EmptyAffectedItemsRepository() {
		}

		void IAffectedItemsRepository.Add(IAffectedItem item) {
		}

		void IAffectedItemsRepository.RaiseEvents() {
		}
	}

	/// <summary>
	/// The repository is itself the list of kept items, so RaiseEvents can hand this to
	/// RaiseAffectedItemsVisitor directly.
	/// </summary>
	public class AffectedItemsRepository : List<IAffectedItem>, IAffectedItemsRepository, IAffectedItemsVisitor {
		readonly DocumentModel documentModel;
		readonly AffectedItemsAction action;
		/// <summary>
		/// This is a flags mask. The Visit methods test it with a bitwise AND against Cells or
		/// RowsColumns.
		/// </summary>
		readonly AffectedItemsType allowedItems;

		public AffectedItemsRepository(DocumentModel documentModel, AffectedItemsAction action, AffectedItemsType allowedItems) {
			this.documentModel = documentModel;
			this.action = action;
			this.allowedItems = allowedItems;
		}

		#region Properties

		AffectedItemsAction IAffectedItemsRepository.Action { get { return action; } }

		#endregion

		#region IAffectedItemsRepository Members

		void IAffectedItemsRepository.RaiseEvents() {
			// Items rejected by the mask never reach the list, so no event is raised for them.
			RaiseAffectedItemsVisitor raiseAffectedItemsVisitor = new RaiseAffectedItemsVisitor(documentModel, action, this);
			raiseAffectedItemsVisitor.Process();
		}

		void IAffectedItemsRepository.Add(IAffectedItem item) {
			item.Visit(this);
		}

		#endregion

		#region IAffectedItemsVisitor Members

		void IAffectedItemsVisitor.Visit(CellContentSnapshot item) {
			// The unqualified Add here resolves to List.Add, because the interface Add is
			// implemented explicitly, so this does not recurse. For example, with allowedItems set
			// to RowsColumns only, the AND with Cells is zero and the cell snapshot is dropped.
			if ((allowedItems & AffectedItemsType.Cells) > 0)
				Add(item);
		}

		void IAffectedItemsVisitor.Visit(ColumnsInsertedSnapshot item) {
			AddRowColumn(item);
		}

		void IAffectedItemsVisitor.Visit(ColumnsRemovedSnapshot item) {
			AddRowColumn(item);
		}

		void IAffectedItemsVisitor.Visit(RowsInsertedSnapshot item) {
			AddRowColumn(item);
		}

		void IAffectedItemsVisitor.Visit(RowsRemovedSnapshot item) {
			AddRowColumn(item);
		}

		#endregion

		/// <summary>
		/// This filter is shared by all four row and column snapshot kinds.
		/// </summary>
		private void AddRowColumn(IAffectedItem item) {
			if ((allowedItems & AffectedItemsType.RowsColumns) > 0)
				Add(item);
		}
	}

	/// <summary>
	/// The subclasses differ only in which Visit overload they select, and each carries the same
	/// name, index and count.
	/// </summary>
	public abstract class ColumnRowSnapshot : IAffectedItem {
		protected ColumnRowSnapshot(string name, int index, int count) {
			Name = name;
			Index = index;
			Count = count;
		}

		public string Name { get; protected set; }
		public int Index { get; protected set; }
		public int Count { get; protected set; }
		#region IAffectedItem Members

		public abstract void Visit(IAffectedItemsVisitor visitor);

		#endregion
	}

	public class ColumnsInsertedSnapshot : ColumnRowSnapshot {
		public ColumnsInsertedSnapshot(string name, int index, int count) : base(name, index, count) {
		}

		public override void Visit(IAffectedItemsVisitor visitor) {
			visitor.Visit(this);
		}
	}

	public class ColumnsRemovedSnapshot : ColumnRowSnapshot {
		public ColumnsRemovedSnapshot(string name, int index, int count) : base(name, index, count) {
		}

		public override void Visit(IAffectedItemsVisitor visitor) {
			visitor.Visit(this);
		}
	}

	public class RowsInsertedSnapshot : ColumnRowSnapshot {
		public RowsInsertedSnapshot(string name, int index, int count) : base(name, index, count) {
		}

		public override void Visit(IAffectedItemsVisitor visitor) {
			visitor.Visit(this);
		}
	}

	public class RowsRemovedSnapshot : ColumnRowSnapshot {
		public RowsRemovedSnapshot(string name, int index, int count) : base(name, index, count) {
		}

		public override void Visit(IAffectedItemsVisitor visitor) {
			visitor.Visit(this);
		}
	}

	public class RaiseAffectedItemsVisitor : IAffectedItemsVisitor {
		readonly DocumentModel documentModel;
		readonly AffectedItemsAction action;
		readonly List<IAffectedItem> items;

		public RaiseAffectedItemsVisitor(DocumentModel documentModel, AffectedItemsAction action, List<IAffectedItem> items) {
			this.documentModel = documentModel;
			this.action = action;
			this.items = items;
		}

		public void Process() {
			// This enumerates the repository list itself, so adding items while events are being
			// raised would make the enumerator throw InvalidOperationException.
			foreach (IAffectedItem item in items)
				item.Visit(this);
		}

		#region IAffectedItemsVisitor Members

		void IAffectedItemsVisitor.Visit(CellContentSnapshot item) {
			// The repository action is converted to CellValueChangedAction by its underlying
			// integer value.
			documentModel.InternalAPI.RaiseCellValueChanged(item, (CYMENEX.SyvoRia.CellValueChangedAction)action);
		}

		void IAffectedItemsVisitor.Visit(ColumnsInsertedSnapshot item) {
			documentModel.RaiseColumnsInserted(new ColumnsChangedEventArgs(item.Name, item.Index, item.Count));
		}

		void IAffectedItemsVisitor.Visit(ColumnsRemovedSnapshot item) {
			documentModel.RaiseColumnsRemoved(new ColumnsChangedEventArgs(item.Name, item.Index, item.Count));
		}

		void IAffectedItemsVisitor.Visit(RowsInsertedSnapshot item) {
			documentModel.RaiseRowsInserted(new RowsChangedEventArgs(item.Name, item.Index, item.Count));
		}

		void IAffectedItemsVisitor.Visit(RowsRemovedSnapshot item) {
			documentModel.RaiseRowsRemoved(new RowsChangedEventArgs(item.Name, item.Index, item.Count));
		}

		#endregion
	}
}
