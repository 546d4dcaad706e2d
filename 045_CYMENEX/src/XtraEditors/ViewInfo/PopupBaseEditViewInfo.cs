/*
 * Makes a popup editor look pressed and hot while its popup is open. The focus rectangle is
 * hidden, and the any-button and hot-edit checks report true. The button whose index equals the
 * item's ActionButtonIndex draws pressed. Each check ORs the base result with IsPopupOpen, which
 * is false when there is no owner editor.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.XtraEditors.Registrator;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.Utils;
namespace CYMENEX.XtraEditors.ViewInfo {
	public class PopupBaseEditViewInfo : ButtonEditViewInfo {
		public PopupBaseEditViewInfo(RepositoryItem item) : base(item) { }
		[Browsable(false)]
		public new PopupBaseEdit OwnerEdit { get { return base.OwnerEdit as PopupBaseEdit; } }
		public new RepositoryItemPopupBase Item { get { return base.Item as RepositoryItemPopupBase; } }
		 
		public override bool DrawFocusRect { get { return base.DrawFocusRect && !IsPopupOpen; } }
		protected bool IsPopupOpen { get { return OwnerEdit != null && OwnerEdit.IsPopupOpen; } }
		protected override bool IsAnyButtonPressed(EditHitInfo hitInfo) { return base.IsAnyButtonPressed(hitInfo) || IsPopupOpen; }
		protected override bool IsButtonPressed(EditorButtonObjectInfoArgs info) { 
			return base.IsButtonPressed(info) || ( IsPopupOpen && Item.ActionButtonIndex == info.Button.Index ); 
		}
        protected override bool IsHotEdit(EditHitInfo hitInfo) { return base.IsHotEdit(hitInfo) || IsPopupOpen; }
		/// <summary>
		/// A subclass gets false here unless it overrides this property, since GetType then returns
		/// the subclass.
		/// </summary>
		protected override bool IsTryGetThreadSafeFuncValid {
			get {
				return typeof(PopupBaseEditViewInfo) == this.GetType();
			}
		}
	}
}
