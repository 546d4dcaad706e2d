/*
 * Comment editor contract covering text, selection length with a change event, bounds and color,
 * focus, activation and clipboard operations.
 */
using System;
using System.Drawing;

namespace CYMENEX.SyvoRia.Internal {
	public interface ICommentInplaceEditor {
		string Text { get; set; }
		int SelectionLength { get; }
		event EventHandler SelectionChanged;
		void SetBounds(Rectangle bounds);
		void SetBackColor(Color color);
		void SetFocus();
		void SetSelection();
		void Activate();
		void Deactivate();
		void Cut();
		void Copy();
		void Paste();
	}
}
