/*
 * Keeps a bar-item owner's list of cell styles in step with the style collection of the attached
 * control's document. ChangeControl moves event subscriptions from the old control to the new one.
 * Document load, empty-document creation, document clearing and style-collection changes all lead
 * to PopulateItems, which clears and refills the owner between BeginUpdate and EndUpdate and skips
 * hidden styles. The cached cellStyles field must be set before collection events are subscribed.
 */
using CYMENEX.SyvoRia.Model;
using System;
using CYMENEX.Drawing;

namespace CYMENEX.SyvoRia.Internal {
	#region CellStyleBarItemProvider
	public class CellStyleBarItemProvider {
		readonly ICellStyleBarItemOwner barItemOwner;
		InnerSpreadsheetControl control;
		CellStyleCollection cellStyles;
		public CellStyleBarItemProvider(ICellStyleBarItemOwner barItemOwner) {
			this.barItemOwner = barItemOwner;
		}
		/// <summary>
		/// Passing the same control returns early, so handlers are never attached twice. Passing
		/// null only detaches; the owner keeps its current items.
		/// </summary>
		public void ChangeControl(InnerSpreadsheetControl control) {
			if (this.control == control)
				return;
			if (this.control != null)
				UnsubscribeEvents();
			this.control = control;
			if (this.control != null) {
				// OnControlChanged must run before SubscribeEvents because it sets cellStyles,
				// which SubscribeCollectionsChangedEvents dereferences.
				OnControlChanged();
				SubscribeEvents();
			}
		}
		protected internal void SubscribeEvents() {
			control.DocumentLoaded += new EventHandler(StyleGalleryChanged);
			control.EmptyDocumentCreated += new EventHandler(StyleGalleryChanged);
			if (control.DocumentModel != null)
				control.DocumentModel.DocumentCleared += new EventHandler(OnDocumentCleared);
			SubscribeCollectionsChangedEvents();
		}
		protected internal void SubscribeCollectionsChangedEvents() {
			cellStyles.CollectionChanged += new EventHandler(StyleCollectionChanged);
		}
		protected internal void UnsubscribeEvents() {
			control.DocumentLoaded -= new EventHandler(StyleGalleryChanged);
			control.EmptyDocumentCreated -= new EventHandler(StyleGalleryChanged);
			if (control.DocumentModel != null)
				control.DocumentModel.DocumentCleared -= new EventHandler(OnDocumentCleared);
			UnsubscribeCollectionsChangedEvents();
		}
		protected internal void UnsubscribeCollectionsChangedEvents() {
			cellStyles.CollectionChanged -= new EventHandler(StyleCollectionChanged);
		}
		#region EventHandlers
		/// <summary>
		/// The collection is read again after clearing. The handler is therefore taken off the
		/// cached collection and put on the one now in the style sheet before the items are
		/// rebuilt.
		/// </summary>
		void OnDocumentCleared(object sender, EventArgs e) {
			UnsubscribeCollectionsChangedEvents();
			SetStylesCollections();
			SubscribeCollectionsChangedEvents();
			StyleGalleryChanged(sender, e);
		}
		void SetStylesCollections() {
			cellStyles = control.DocumentModel.StyleSheet.CellStyles;
		}
		void StyleGalleryChanged(object sender, EventArgs e) {
			if (!barItemOwner.IsDesignMode)
				PopulateItems();
		}
		void StyleCollectionChanged(object sender, EventArgs e) {
			// Collection changes made while the document model is in set-content mode do not
			// refill the list.
			if ((!barItemOwner.IsDesignMode) && (!control.DocumentModel.IsSetContentMode))
				PopulateItems();
		}
		#endregion
		void OnControlChanged() {
			if (control == null)
				return;
			SetStylesCollections(); 
			PopulateItems();
		}
		public void PopulateItems() {
			barItemOwner.BeginUpdate();
			// The try/finally keeps BeginUpdate and EndUpdate paired even if adding an item
			// throws. With no control, the owner is left empty.
			try {
				barItemOwner.ClearItems();
				if (control != null)
					AddCellStyles();
			}
			finally {
				barItemOwner.EndUpdate();
			}
		}
		void AddCellStyles() {
			int count = cellStyles.Count;
			for (int i = 0; i < count; i++) {
				CellStyleBase style = cellStyles[i];
				if (IsStyleVisible(style)) {
					barItemOwner.AddItem(style);
				}
			}
		}
		bool IsStyleVisible(CellStyleBase style) {
			return !style.IsHidden;
		}
	}
	#endregion
}
