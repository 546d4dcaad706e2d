/*
 * Defines CheckMode with two values, Multiple and Single; Multiple is value 0 and so the default
 * of an unset field.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel.Design;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.Utils;
using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.Utils.Design;
using CYMENEX.XtraEditors.Accessibility;
using CYMENEX.Utils.Drawing.Helpers;
using CYMENEX.XtraEditors.Helpers;
using CYMENEX.Data;
namespace CYMENEX.XtraEditors {
	#region Attr + Tools
	public enum CheckMode { Multiple, Single };
	#endregion
}
