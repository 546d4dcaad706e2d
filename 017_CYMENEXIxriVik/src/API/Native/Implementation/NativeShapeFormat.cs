/*
 * Implements the public shape format over a model shape. It caches one NativeTextBox wrapper and
 * creates the model text box on first access. Connection shapes never expose a text box: asking
 * for one releases any cached wrapper and returns null. Releasing the shape also releases the text
 * box wrapper.
 */
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.API.Native.Implementation {
	#region NativeShapeFormat
	internal class NativeShapeFormat : ModelObjectWrapper<ModelShape>, ShapeFormat {
		readonly NativeSubDocument document;
		NativeTextBox textBox;
		internal NativeShapeFormat(NativeSubDocument document, ModelShape shape) : base(shape) {
			this.document = document;
		}
		DocumentModel DocumentModel { get { return document.DocumentModel; } }
		public ShapeGeometryPreset Preset { get { return (ShapeGeometryPreset)ModelObject.ShapeProperties.ShapeType; } set { ModelObject.ShapeProperties.ShapeType = (Office.Drawing.ShapePreset)value; } }
		public int ConnectionSiteCount { get { return ModelObject.ShapeProperties.GetShapeGeometry().ConnectionSites.Count; } }
		public TextBox TextBox {
			get {
				// Reading TextBox has a side effect: for a non-connection shape it creates a
				// ShapeTextBox if none exists, so HasText becomes true after the first read.
				if (!ModelObject.ShapeProperties.IsConnectionShape())
					return GetTextBox();
				ReleaseTextBox();
				return null;
			}
		}
		public bool HasText { get { return ModelObject.TextBox != null; } }
		NativeTextBox GetTextBox() {
			if (ModelObject.TextBox != null) {
				if (this.textBox == null)
					this.textBox = new NativeTextBox(document, ModelObject);
				return this.textBox;
			}
			// After installing an empty ShapeTextBox, the method calls itself once; the second
			// call finds the text box and builds the wrapper.
			ModelObject.TextBox = new ShapeTextBox(DocumentModel, null);
			return GetTextBox();
		}
		protected override void OnModelObjectReleased() {
			base.OnModelObjectReleased();
			ReleaseTextBox();
		}
		void ReleaseTextBox() {
			if(textBox != null) textBox.ReleaseModelObject();
			textBox = null;
		}
	}
	#endregion
}
