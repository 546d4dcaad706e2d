using CYMENEX.Utils;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.XtraEditors.Repository;

namespace CYMENEX.XtraEditors.ViewInfo {
	public class DateTimeOffsetEditViewInfo : BaseSpinEditViewInfo {
		/// <summary>
		/// Initializes a new instance of the DateTimeOffsetEditViewInfo class with the specified settings.
		/// </summary>
		/// <param name="item">A RepositoryItem object representing the properties of the editor being created.</param>
		public DateTimeOffsetEditViewInfo(RepositoryItem item) : base(item) {
		}
		/// <summary>
		/// Only the first button gets info args built from the editor's own PaintAppearance.
		/// </summary>
		protected override EditorButtonObjectInfoArgs CreateButtonInfo(EditorButton button, int index) {
			if(index == 0)
				return new EditorButtonObjectInfoArgs(button, PaintAppearance);
			return base.CreateButtonInfo(button, index);
		}
		/// <summary>
		/// Holds only for this exact type, so subclasses get false unless they override it.
		/// </summary>
		protected override bool IsTryGetThreadSafeFuncValid {
			get { return typeof(DateTimeOffsetEditViewInfo) == GetType(); }
		}
	}
}
