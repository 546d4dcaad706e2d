/*
 * Declares keyboard handlers for pictures, comments, data validation and chart sheets that add
 * nothing to NormalKeyboardHandler. It also declares a clipboard handler that temporarily takes
 * the control's place. Push saves the current handler and installs this one. HandleKey tries base
 * handling first and otherwise forwards the key to the saved handler. Once the control's reset
 * flag is set, it forwards one last key and pops itself.
 */
using CYMENEX.Utils.KeyboardHandler;
using CYMENEX.Portable.Input;

namespace CYMENEX.SyvoRia.Keyboard {
	#region PictureKeyboardHandler
	public class PictureKeyboardHandler : NormalKeyboardHandler {
	}
	#endregion
	#region CommentKeyboardHandler
	public class CommentKeyboardHandler : NormalKeyboardHandler {
	}
	#endregion
	#region DataValidationKeyboardHandler
	public class DataValidationKeyboardHandler : NormalKeyboardHandler {
	}
	#endregion
	public class ChartsheetKeyboardHandler : NormalKeyboardHandler {
	}
	#region ClipboardKeyboardHandler
	public class ClipboardKeyboardHandler : NormalKeyboardHandler {
		KeyboardHandler oldKeyboardHandler;
		/// <summary>
		/// Must run before HandleKey, because HandleKey dereferences the handler saved here.
		/// </summary>
		public void Push() {
			oldKeyboardHandler = Control.KeyboardHandler;
			Control.SetNewKeyboardHandler(this);
		}
		public void Pop() {
			Control.RestoreKeyboardHandler();
			oldKeyboardHandler = null;
		}
		public override bool HandleKey(PortableKeys keyData) {
			if (Control.ResetClipboardKeyboardHandler) {
				// The pending key still goes to the saved handler before the flag is cleared and
				// this handler is removed. After this, a new Push is needed before further keys.
				bool res = oldKeyboardHandler.HandleKey(keyData);
				Control.ResetClipboardKeyboardHandler = false;
				Pop();
				return res;
			}
			if (base.HandleKey(keyData))
				return true;
			// The saved handler gets this handler's current context before the key is forwarded.
			oldKeyboardHandler.Context = Context;
			return oldKeyboardHandler.HandleKey(keyData);
		}
	}
	#endregion
}
