/*
 * Identifies calculator buttons: memory keys, digits, sign, decimal, operators, Sqrt, Percent,
 * Fract, Equal and editing keys.
 */
using System;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.LookAndFeel;
using System.Windows.Forms;
using CYMENEX.Utils.Drawing.Helpers;
using System.Windows.Forms.VisualStyles;

namespace CYMENEX.XtraEditors.ViewInfo
{
	public enum CalcButtonType
	{
		MC, MR, MS, MAdd,
		/// <summary>
		/// Digits are not in numeric order: Seven is 4 and Zero is 7, so an int cast gives no
		/// digit.
		/// </summary>
		Seven, Four, One, Zero,
		Eight, Five, Two, Sign,
		Nine, Six, Three, Decimal,
		Div, Mul, Sub, Add,
		Sqrt, Percent, Fract, Equal,
		Back, Cancel, Clear, None,
	}
}
