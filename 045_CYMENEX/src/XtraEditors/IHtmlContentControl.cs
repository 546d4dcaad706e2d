/*
 * Contract for an HTML content control. On top of the HTML client and look-and-feel interfaces, it
 * exposes template and style strings, data, HTML context, appearance, binding context, enabled and
 * design-mode flags, scroll info, cursor and DPI scaling.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.LookAndFeel;
using CYMENEX.Utils;
using CYMENEX.Utils.Controls;
using CYMENEX.Utils.DPI;
using CYMENEX.Utils.Html;
using CYMENEX.Utils.Html.Base;
using CYMENEX.XtraEditors.Helpers;

namespace CYMENEX.XtraEditors {
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public interface IHtmlContentControl : IDxHtmlClient, ISupportLookAndFeel {
		AppearanceObject Appearance { get; }
		AppearanceDefault DefaultAppearance { get; }
		BindingContext BindingContext { get; }
		bool IsDesignMode { get; }
		ContentPresenterData Data { get; }
		bool Enabled { get; }
		string Styles { get; }
		string Template { get; }
		DxHtmlContext Context { get; }
		HtmlContentControlScrollInfo ScrollInfo { get; }
		bool IsRightToLeft { get; }
		bool AutoScroll { get; }
		/// <summary>
		/// Invalidate marks a rectangle or the whole control for repaint, with recalculate
		/// defaulting to false, or takes a set of layout change actions.
		/// </summary>
		void Invalidate(Rectangle rect, bool recalculate = false);
		void Invalidate(bool recalculate = false);
		void Invalidate(DxHtmlLayoutChangeActions changes);
		Cursor Cursor { get; set; }
		ScaleHelper ScaleDPI { get; }
	}
}
