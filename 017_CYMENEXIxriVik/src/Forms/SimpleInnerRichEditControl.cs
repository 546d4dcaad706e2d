/*
 * Supplies a reduced rich edit control whose keyboard setup binds a fixed set of navigation,
 * selection, clipboard, deletion, undo and symbol-insertion shortcuts. Its only override,
 * InitializeDefaultViewKeyboardHandlers, registers each key and modifier combination against a
 * RichEditCommandId through the handler and key hash provider it is given. It does not call the
 * base implementation, so the bindings this method adds are exactly the ones listed.
 */
using CYMENEX.Portable.Input;
using CYMENEX.IxriVik.Commands;
using CYMENEX.IxriVik.Drawing;
using CYMENEX.IxriVik.Export;
using CYMENEX.IxriVik.Export.Rtf;
using CYMENEX.IxriVik.Fields;
using CYMENEX.IxriVik.Forms.Design;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Keyboard;
using CYMENEX.IxriVik.Localization;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Mouse;
using CYMENEX.IxriVik.Printing;
using CYMENEX.IxriVik.Services;
using CYMENEX.IxriVik.Utils.Types;
using CYMENEX.IxriVik.View;

namespace CYMENEX.IxriVik.Forms {
	#region SimpleInnerRichEditControl
	/// <summary>
	/// Adds nothing beyond the keyboard override; construction just passes the owner on to
	/// InnerRichEditControl.
	/// </summary>
	public class SimpleInnerRichEditControl : InnerRichEditControl {
		public SimpleInnerRichEditControl(IInnerRichEditControlOwner owner)
			: base(owner) {
		}
		protected internal override void InitializeDefaultViewKeyboardHandlers(NormalKeyboardHandler keyboardHandler, CYMENEX.Utils.KeyboardHandler.IKeyHashProvider provider) {
			// The arrow keys follow one pattern: no modifier moves by a character, Shift extends
			// the selection, Control moves by a word, and Control plus Shift extends by a word.
			keyboardHandler.RegisterKeyHandler(provider, PortableKeys.Left, PortableKeys.None, RichEditCommandId.PreviousCharacter);
			keyboardHandler.RegisterKeyHandler(provider, PortableKeys.Right, PortableKeys.None, RichEditCommandId.NextCharacter);
			keyboardHandler.RegisterKeyHandler(provider, PortableKeys.Left, PortableKeys.Shift, RichEditCommandId.ExtendPreviousCharacter);
			keyboardHandler.RegisterKeyHandler(provider, PortableKeys.Right, PortableKeys.Shift, RichEditCommandId.ExtendNextCharacter);
			keyboardHandler.RegisterKeyHandler(provider, PortableKeys.Left, PortableKeys.Control, RichEditCommandId.PreviousWord);
			keyboardHandler.RegisterKeyHandler(provider, PortableKeys.Right, PortableKeys.Control, RichEditCommandId.NextWord);
			keyboardHandler.RegisterKeyHandler(provider, PortableKeys.Left, PortableKeys.Control | PortableKeys.Shift, RichEditCommandId.ExtendPreviousWord);
			keyboardHandler.RegisterKeyHandler(provider, PortableKeys.Right, PortableKeys.Control | PortableKeys.Shift, RichEditCommandId.ExtendNextWord);
			// Home and End repeat that pattern for line ends, with Control switching to the start
			// or end of the whole document.
			keyboardHandler.RegisterKeyHandler(provider, PortableKeys.Home, PortableKeys.None, RichEditCommandId.StartOfLine);
			keyboardHandler.RegisterKeyHandler(provider, PortableKeys.End, PortableKeys.None, RichEditCommandId.EndOfLine);
			keyboardHandler.RegisterKeyHandler(provider, PortableKeys.Home, PortableKeys.Shift, RichEditCommandId.ExtendStartOfLine);
			keyboardHandler.RegisterKeyHandler(provider, PortableKeys.End, PortableKeys.Shift, RichEditCommandId.ExtendEndOfLine);
			keyboardHandler.RegisterKeyHandler(provider, PortableKeys.Home, PortableKeys.Control, RichEditCommandId.StartOfDocument);
			keyboardHandler.RegisterKeyHandler(provider, PortableKeys.End, PortableKeys.Control, RichEditCommandId.EndOfDocument);
			keyboardHandler.RegisterKeyHandler(provider, PortableKeys.Home, PortableKeys.Control | PortableKeys.Shift, RichEditCommandId.ExtendStartOfDocument);
			keyboardHandler.RegisterKeyHandler(provider, PortableKeys.End, PortableKeys.Control | PortableKeys.Shift, RichEditCommandId.ExtendEndOfDocument);
			// Control+V pastes while Control+Alt+V opens the paste special form; the two are told
			// apart only by the Alt modifier.
			keyboardHandler.RegisterKeyHandler(provider, PortableKeys.V, PortableKeys.Control, RichEditCommandId.PasteSelection);
			keyboardHandler.RegisterKeyHandler(provider, PortableKeys.V, PortableKeys.Control | PortableKeys.Alt, RichEditCommandId.ShowPasteSpecialForm);
			// Shift+Insert, Control+Insert and Shift+Delete give second bindings for paste, copy
			// and cut, alongside Control+V, C and X.
			keyboardHandler.RegisterKeyHandler(provider, PortableKeys.Insert, PortableKeys.Shift, RichEditCommandId.PasteSelection);
			keyboardHandler.RegisterKeyHandler(provider, PortableKeys.C, PortableKeys.Control, RichEditCommandId.CopySelection);
			keyboardHandler.RegisterKeyHandler(provider, PortableKeys.Insert, PortableKeys.Control, RichEditCommandId.CopySelection);
			keyboardHandler.RegisterKeyHandler(provider, PortableKeys.X, PortableKeys.Control, RichEditCommandId.CutSelection);
			keyboardHandler.RegisterKeyHandler(provider, PortableKeys.Delete, PortableKeys.Shift, RichEditCommandId.CutSelection);
			keyboardHandler.RegisterKeyHandler(provider, PortableKeys.Delete, PortableKeys.None, RichEditCommandId.Delete);
			keyboardHandler.RegisterKeyHandler(provider, PortableKeys.Backspace, PortableKeys.None, RichEditCommandId.BackSpaceKey);
			// Backspace with or without Shift runs the same BackSpaceKey command, so holding Shift
			// does not change the deletion.
			keyboardHandler.RegisterKeyHandler(provider, PortableKeys.Backspace, PortableKeys.Shift, RichEditCommandId.BackSpaceKey);
			// Control with Delete or Backspace removes a whole word forward or backward instead of
			// one character.
			keyboardHandler.RegisterKeyHandler(provider, PortableKeys.Delete, PortableKeys.Control, RichEditCommandId.DeleteWord);
			keyboardHandler.RegisterKeyHandler(provider, PortableKeys.Backspace, PortableKeys.Control, RichEditCommandId.DeleteWordBack);
			// Select all has three bindings: Control with A, with NumPad5, or with Clear.
			keyboardHandler.RegisterKeyHandler(provider, PortableKeys.A, PortableKeys.Control, RichEditCommandId.SelectAll);
			keyboardHandler.RegisterKeyHandler(provider, PortableKeys.NumPad5, PortableKeys.Control, RichEditCommandId.SelectAll);
			keyboardHandler.RegisterKeyHandler(provider, PortableKeys.Clear, PortableKeys.Control, RichEditCommandId.SelectAll);
			keyboardHandler.RegisterKeyHandler(provider, PortableKeys.Z, PortableKeys.Control, RichEditCommandId.Undo);
			keyboardHandler.RegisterKeyHandler(provider, PortableKeys.Y, PortableKeys.Control, RichEditCommandId.Redo);
			// Alt+Backspace is a second undo and Shift+Alt+Backspace a second redo, alongside
			// Control+Z and Control+Y.
			keyboardHandler.RegisterKeyHandler(provider, PortableKeys.Backspace, PortableKeys.Alt, RichEditCommandId.Undo);
			keyboardHandler.RegisterKeyHandler(provider, PortableKeys.Backspace, PortableKeys.Shift | PortableKeys.Alt, RichEditCommandId.Redo);
			// Control+Alt with C, R, T or E inserts a symbol; Control+Alt+C is distinct from the
			// Control+C copy binding above.
			keyboardHandler.RegisterKeyHandler(provider, PortableKeys.C, PortableKeys.Control | PortableKeys.Alt, RichEditCommandId.InsertCopyrightSymbol);
			keyboardHandler.RegisterKeyHandler(provider, PortableKeys.R, PortableKeys.Control | PortableKeys.Alt, RichEditCommandId.InsertRegisteredTrademarkSymbol);
			keyboardHandler.RegisterKeyHandler(provider, PortableKeys.T, PortableKeys.Control | PortableKeys.Alt, RichEditCommandId.InsertTrademarkSymbol);
			keyboardHandler.RegisterKeyHandler(provider, PortableKeys.E, PortableKeys.Control | PortableKeys.Alt, RichEditCommandId.InsertEuroSymbol);
		}
	}
	#endregion
}
