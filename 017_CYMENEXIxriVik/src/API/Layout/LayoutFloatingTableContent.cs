/*
 * Extends text box content with the floating tables and floating objects of a floating table's
 * page. Tables, rows and frames come from the base class. Floating tables are built at once, while
 * the background, regular and foreground floating object layers are each built on first access.
 * Every wrapper gets the owning element as parent, and OffsetContent shifts the floating tables
 * along with the base content.
 */
namespace CYMENEX.IxriVik.API.Layout {
	using System;
	using System.Collections.Generic;
	using System.Linq;

	using CYMENEX.IxriVik.Layout;

	internal class LayoutFloatingTableContent : LayoutTextBoxContent {
		readonly Lazy<LayoutFloatingObjectCollection> backgroundFloatingObjects;
		readonly Lazy<LayoutFloatingObjectCollection> floatingObjects;
		readonly Lazy<LayoutFloatingObjectCollection> foregroundFloatingObjects;
		readonly LayoutFloatingTableCollection floatingTablesCollection;
		public LayoutFloatingTableContent(Page page, LayoutElement parent) : base(page, parent) {
			this.floatingTablesCollection = DocumentLayoutHelper.CreateLayoutFloatingTableCollection(page, parent);
			// Stored for the lazy factories above, which run later and hand it to each wrapper as
			// its parent.
			this.Parent = parent;
			this.backgroundFloatingObjects =
				new Lazy<LayoutFloatingObjectCollection>(() => this.CreateFloatingObjects(page.InnerBackgroundFloatingObjects));
			this.floatingObjects =
				new Lazy<LayoutFloatingObjectCollection>(() => this.CreateFloatingObjects(page.InnerFloatingObjects));
			this.foregroundFloatingObjects =
				new Lazy<LayoutFloatingObjectCollection>(() => this.CreateFloatingObjects(page.InnerForegroundFloatingObjects));
		}
		private LayoutElement Parent { get; }

		public LayoutFloatingObjectCollection BackgroundFloatingObjects => this.backgroundFloatingObjects.Value;
		public LayoutFloatingObjectCollection FloatingObjects => this.floatingObjects.Value;
		public LayoutFloatingObjectCollection ForegroundFloatingObjects => this.foregroundFloatingObjects.Value;
		public LayoutFloatingTableCollection FloatingTables => this.floatingTablesCollection;

		/// <summary>
		/// A null model list gives the shared empty collection. Otherwise the result is sized to
		/// the list and holds one wrapper per model box, in list order, each made by a new
		/// LayoutDrawingObjectBoxFactory.
		/// </summary>
		private LayoutFloatingObjectCollection CreateFloatingObjects(List<IxriVik.Layout.DrawingObjectBox> modelFloatingObjects) {
			if (modelFloatingObjects == null)
				return DocumentLayoutHelper.EmptyFloatingObjectCollection;
			LayoutFloatingObjectCollection floatingObjects = new LayoutFloatingObjectCollection(modelFloatingObjects.Count);
			modelFloatingObjects.ForEach(currentFloatingObject => {
				floatingObjects.Add(new LayoutDrawingObjectBoxFactory().Create(currentFloatingObject, this.Parent));
			});
			return floatingObjects;
		}
		/// <summary>
		/// Floating object layers are not shifted here; only the base content and the floating
		/// tables move.
		/// </summary>
		public override void OffsetContent(System.Drawing.Point offset) {
			base.OffsetContent(offset);
			this.OffsetLayoutElements(this.FloatingTables, offset);
		}
	}
}
