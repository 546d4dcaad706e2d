/*
 * Builds context menus for the breadcrumb selector. The base keeps the controller, and Create()
 * passes null to the abstract overload. The user-action creator ignores the argument and builds a
 * new DXPopupMenu on each call. The handler, created once in the constructor, fills that menu.
 * Dispose drops only the controller reference.
 */
using System;
using CYMENEX.Utils.Menu;
using CYMENEX.XtraEditors.Repository;

namespace CYMENEX.XtraEditors
{
	public abstract class BreadCrumbPopupMenuCreatorBase : IDisposable
	{
		private BreadCrumbSelectorDropDownController controller;

		public abstract DXPopupMenu Create(object arg);

		public BreadCrumbPopupMenuCreatorBase(BreadCrumbSelectorDropDownController controller)
		{
			this.controller = controller;
		}

		public DXPopupMenu Create()
		{
			return Create(null);
		}
		#region IDisposable Members

		public void Dispose()
		{
			Dispose(true);
		}

		protected virtual void Dispose(bool disposing)
		{
			controller = null;
		}
		#endregion

		public BreadCrumbSelectorDropDownController Controller
		{
			get { return this.controller; }
		}
	}


	public class BreadCrumbUserActionPopupMenuCreator : BreadCrumbPopupMenuCreatorBase
	{
		private BreadCrumbUserActionPopupMenuHandler handler;

		public BreadCrumbUserActionPopupMenuCreator(BreadCrumbSelectorDropDownController controller) : base(controller)
		{
			// The handler is built through a virtual factory and receives this creator before the
			// subclass constructor completes.
			handler = CreateHandler();
		}

		protected virtual BreadCrumbUserActionPopupMenuHandler CreateHandler()
		{
			return new BreadCrumbUserActionPopupMenuHandler(this);
		}

		public override DXPopupMenu Create(object arg)
		{
			return CreateCore();
		}

		protected virtual DXPopupMenu CreateCore()
		{
			DXPopupMenu popupMenu = new DXPopupMenu();
			Handler.Initialize(popupMenu);
			return popupMenu;
		}

		public BreadCrumbUserActionPopupMenuHandler Handler
		{
			get { return this.handler; }
		}
	}
}
