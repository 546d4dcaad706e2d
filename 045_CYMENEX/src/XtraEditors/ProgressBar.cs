/*
 * Obsolete, toolbox-hidden ProgressBarControl subclass that adds no members of its own.
 */
using System;
using System.ComponentModel;

namespace CYMENEX.XtraEditors {
	[ToolboxItem(false), Obsolete("Use the ProgressBarControl control instead.")]
	public class ProgressBar : CYMENEX.XtraEditors.ProgressBarControl {
	}
}
