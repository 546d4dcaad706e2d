/*
 * Repository item for the pattern-style image combo box that ties together the editor,
 * ImageComboBoxEditViewInfo and PatternStylePainter. Its static constructor adds an
 * EditorClassInfo to the default editor registry under the name "PatternStyleImageComboBoxEdit".
 * The overrides create the same editor, view info and painter types for each instance.
 */
namespace CYMENEX.SyvoRia.Forms.Design {
	using System.Drawing;
	using CYMENEX.Accessibility;
	using CYMENEX.XtraEditors;
	using CYMENEX.XtraEditors.Controls;
	using CYMENEX.XtraEditors.Repository;
	using CYMENEX.XtraEditors.ViewInfo;
	using CYMENEX.XtraEditors.Registrator;
	using CYMENEX.XtraEditors.Drawing;

	[DXToolboxItem(false)]
	public class RepositoryItemPatternStyle : RepositoryItemImageComboBox {
		/// <summary>
		/// The static constructor runs once per type, before the first instance is created or any
		/// static member is used, so registration happens a single time.
		/// </summary>
		static RepositoryItemPatternStyle() {
			RegisterEditor();
		}
		private static void RegisterEditor() {
			string editorTypeName = InternalEditorTypeName;
			EditorClassInfo editorInfo = new EditorClassInfo(
				editorTypeName,
				typeof(PatternStyleImageComboBoxEdit),
				typeof(RepositoryItemPatternStyle),
				typeof(ImageComboBoxEditViewInfo),
				new PatternStylePainter(),
				true, (Image)null, typeof(ComboBoxEditAccessible));
			EditorRegistrationInfo.Default.Editors.Add(editorInfo);
		}
		/// <summary>
		/// Matches the string returned by PatternStyleImageComboBoxEdit.EditorTypeName.
		/// </summary>
		private static string InternalEditorTypeName { get { return "PatternStyleImageComboBoxEdit"; } }
		public override string EditorTypeName { get { return InternalEditorTypeName; } }
		public override BaseEdit CreateEditor() {
			return new PatternStyleImageComboBoxEdit();
		}
		protected override RepositoryItem CreateRepositoryItem() {
			return new RepositoryItemPatternStyle();
		}
		public override BaseEditViewInfo CreateViewInfo() {
			return new ImageComboBoxEditViewInfo(this);
		}
		public override BaseEditPainter CreatePainter() {
			return new PatternStylePainter();
		}
	}
}
