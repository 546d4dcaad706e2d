namespace CYMENEX.Utils.DragDrop {
#pragma warning disable 1584,1711,1572,1581,1580
	using System;

	using CYMENEX.Utils.Behaviors;

	/// <summary>
	/// <para>Provides base functionality for the <see cref="IDragDropBehaviorSource"/> type.</para>
	/// </summary>
	/// <typeparam name="T">A type whose instances can be used as event senders.</typeparam>
	/// <remarks>
	/// <para>This class defines the public <see cref="Owner"/> property which returns an object with the parametrized type.</para>
	/// </remarks>
	public abstract class DragDropBehaviorSourceBase<T> : IDragDropBehaviorSource {
		/// <summary>
		/// Cleared by OnDisposeCore, after which Owner returns default(T).
		/// </summary>
		T ownerCore;
		/// <summary>
		/// Handlers attach only through the explicit IDragDropBehaviorSource.DoDragDrop event.
		/// </summary>
		DoDragDropEventHandler doDragDropCore;

		/// <summary>
		/// Initializes a new instance of the <see cref="DragDropBehaviorSourceBase&lt;T&gt;"/> class.
		/// </summary>
		/// <param name="owner">An object that is the source of drag-and-drop functionality provided by a behavior.</param>
		public DragDropBehaviorSourceBase(T owner) {
			this.ownerCore = owner;
		}

		/// <summary>
		/// <para>Gets an object that is the source of drag-and-drop functionality provided by a behavior.</para>
		/// </summary>
		public T Owner { get { return ownerCore; } }

		/// <summary>
		/// <para>Raises the DoDragDrop event.</para>
		/// </summary>
		/// <param name="args">Data for the DoDragDrop event.</param>
		protected void DoDragDrop(DoDragDropEventArgs args) {
			// With no handlers attached this does nothing. The sender is this source, not Owner.
			if (doDragDropCore != null)
				doDragDropCore(this, args);
		}
		/// <summary>
		/// The explicit interface members forward to protected members. Derived classes customize
		/// behavior by overriding without widening the public surface.
		/// </summary>
		bool IDragDropBehaviorSource.CanDrop() {
			return this.CanDropCore();
		}

		/// <summary>
		/// <para>When overridden in the derived class, determines if an element can be dropped.</para>
		/// </summary>
		/// <returns><b>True</b> if an element can be dropped; otherwise <b>false</b>.</returns>
		protected virtual bool CanDropCore() { return true; }


		/// <summary>
		/// Guards Dispose so OnDisposeCore runs at most once.
		/// </summary>
		bool isDisposeCore = false;

		void IDisposable.Dispose() {
			if (isDisposeCore)
				return;
			// The flag is set before OnDisposeCore runs, so a re-entrant or throwing override is
			// never run a second time.
			isDisposeCore = true;
			this.OnDisposeCore();
		}

		/// <summary>
		/// <para>When overridden in the inherited class, performs cleanup operations on the current instance.</para>
		/// </summary>
		protected virtual void OnDisposeCore() {
			// An override that skips the base call leaves the owner referenced after dispose.
			this.ownerCore = default(T);
		}

		event DoDragDropEventHandler IDragDropBehaviorSource.DoDragDrop {
			add { doDragDropCore += value; }
			remove { doDragDropCore -= value; }
		}

		/// <summary>
		/// These interface members forward to the abstract members below, which every derived
		/// source must supply.
		/// </summary>
		bool IDragDropBehaviorSource.AllowSystemDrop { get { return AllowSystemDrop; } }

		bool IDragDropBehaviorSource.IsHandleCreated { get { return IsHandleCreated; } }

		IntPtr IDragDropBehaviorSource.Handle { get { return Handle; } }

		/// <summary>
		/// Forwards to the public virtual EndDragDrop, so one override serves both direct callers
		/// and the interface.
		/// </summary>
		void IDragDropBehaviorSource.EndDragDrop(EndDragDropEventArgs e) {
			EndDragDrop(e);
		}
		/// <summary>
		/// <para>When overridden in the derived class, gets the window handle that the drag source is associated with.</para>
		/// </summary>
		protected abstract IntPtr Handle { get; }

		/// <summary>
		/// <para>When overridden in the derived class, this property returns a <b>true</b> if the control is currently associated with a window handle; otherwise, it returns a <b>false</b>.</para>
		/// </summary>
		protected abstract bool IsHandleCreated { get; }

		/// <summary>
		/// <para>When overridden in the derived class, gets a value indicating whether elements of an external source are allowed to be dragged into the drag and drop target.</para>
		/// </summary>
		protected abstract bool AllowSystemDrop { get; }

		/// <summary>
		/// <para>Handles the moment when a dragged object enters the source.</para>
		/// </summary>
		/// <param name="e"><see cref="DragEnterEventArgs"/> object that contains data for the DragEnter event.</param>
		public abstract void DragEnter(DragEnterEventArgs e);
		/// <summary>
		/// <para>Handles an object that is dragged over the source.</para>
		/// </summary>
		/// <param name="e"><see cref="DragOverEventArgs"/> object that contains the data for the DragOver event.</param>
		public abstract void DragOver(DragOverEventArgs e);
		/// <summary>
		/// <para>Handles an object that is dropped on the source.</para>
		/// </summary>
		/// <param name="e"><see cref="DragDropEventArgs"/> object that contains data for the DragDrop event.</param>
		public abstract void DragDrop(DragDropEventArgs e);
		/// <summary>
		/// <para>Handles a dragged object that leaves the source.</para>
		/// </summary>
		/// <param name="e"><see cref="DragLeaveEventArgs"/> object that contains data for the DragLeave event.</param>
		public abstract void DragLeave(DragLeaveEventArgs e);
		/// <summary>
		/// <para>Finalizes a drag-and-drop operation.</para>
		/// </summary>
		public virtual void DragFinalize() { }


		/// <summary>
		/// <para>Called before a drag-and-drop operation begins.</para>
		/// </summary>
		/// <param name="e"><see cref="BeginDragDropEventArgs"/> object that contains data for the BeginDragDrop event.</param>
		public virtual void BeginDragDrop(BeginDragDropEventArgs e) { }
		/// <summary>
		/// <para>Called when a drag-and-drop operation is completed.</para>
		/// </summary>
		/// <param name="e"><see cref="EndDragDropEventArgs"/> object that contains data for the EndDragDrop event.</param>
		public virtual void EndDragDrop(EndDragDropEventArgs e) { }

		/// <summary>
		/// <para>Provides a custom drag image to be displayed during a drag-and-drop operation.</para>
		/// </summary>
		/// <param name="e"><see cref="QueryDragPreviewImageEventArgs"/> object that contains data for the QueryDragPreviewImage event.</param>
		public virtual void QueryDragPreviewImage(QueryDragPreviewImageEventArgs e) { }
	}
}
