/*
 * A tooltip controller that turns key/description pairs into one HTML super tooltip. Each key is
 * highlighted in the color the color provider gives source elements. The tooltip is shown at a
 * given point with auto-hide off, so it stays until HideHint is called.
 */
using CYMENEX.Utils;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using CYMENEX.Data.Controls.ExpressionEditor;
using CYMENEX.LookAndFeel;
using CYMENEX.DataAccess.Native.ExpressionEditor;

namespace CYMENEX.DataAccess.UI.Native.ExpressionEditor {
	[System.ComponentModel.ToolboxItem(false)]
	public class ExpressionToolTipController : ToolTipController, IToolTipProvider {
		readonly ISupportLookAndFeel lookAndFeelSupport;
		readonly Color highlightColor;

		/// <summary>
		/// Separators go only between entries, so three texts give text, separator, text,
		/// separator, text. An input that is already a string array is used without copying.
		/// </summary>
		internal static SuperToolTip CreateSuperToolTip(IEnumerable<string> texts) {
			string[] textArray = texts as string[] ?? texts.ToArray();
			SuperToolTip result = new SuperToolTip();
			for(int i = 0; i < textArray.Length; i++) {
				string text = textArray[i];
				result.Items.Add(text);
				if(i < textArray.Length - 1) {
					result.Items.AddSeparator();
				}
			}
			return result;
		}

		public ExpressionToolTipController(ISupportLookAndFeel lookAndFeelSupport, IExpressionEditorColorProvider colorProvider) {
			this.lookAndFeelSupport = lookAndFeelSupport;
			highlightColor = colorProvider.GetColorForElement(ExpressionElementKind.Source);
		}
		public void ShowTooltip(IEnumerable<KeyValuePair<string, string>> texts, Point position) {
			ToolTipControllerShowEventArgs args = CreateShowArgs();
			args.SuperTip =  CreateSuperToolTip(texts.Select(text=>ItemDescriptionHelper.FormatHtmlTooltip(text.Key, text.Value, highlightColor)));
			args.AutoHide = false;
			args.ToolTipLocation = ToolTipLocation.BottomRight;
			args.SelectedObject = lookAndFeelSupport;
			ShowHint(args, position);
		}
		public void HideTooltip() {
			HideHint();
		}
	}
}
