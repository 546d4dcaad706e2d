/*
 * Everything a navigator needs from its owning control: button painter and style, bounds,
 * visibility, focus, layout and orientation, look-and-feel, appearance, right-to-left and design
 * flags, record count and current index, and its buttons.
 */
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.LookAndFeel;
using CYMENEX.Utils;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.Drawing;

namespace CYMENEX.XtraEditors {
	public interface INavigatorOwner {
		EditorButtonPainter ButtonPainter { get; }
		bool AutoSize { get; }
		bool Visible { get; }
		Rectangle Bounds { get; }
		bool Focused { get; }
		void Focus();
		bool TabStop { get; }
		Control OwnerControl { get; }
		void LayoutChanged();
		UserLookAndFeel LookAndFeel { get; }
		AppearanceObject Appearance { get; }
		BorderStyles ButtonStyle { get; }
		bool DesignMode { get; }
		Orientation Orientation { get; }
		bool IsUltraFlatButtonBorder { get; }
		bool IsRightToLeft { get; }
		int RecordCount { get; }
		int CurrentRecordIndex { get; }
		NavigatorButtonsBase Buttons { get; }
		/// <summary>
		/// Clicks and exceptions tied to a navigator button are reported back to the owner through
		/// these callbacks, and GetValidationCanceled lets the navigator query validation state.
		/// </summary>
		void OnButtonClick(NavigatorButtonClickEventArgs e);
		void OnNavigatorException(System.Exception sourceException, NavigatorButton button);
		bool GetValidationCanceled();
	}
}
