/*
 * Beep sound kinds marked as flags; None is zero and the others have explicit values.
 */
using System;

namespace CYMENEX.XtraEditors {
	[Flags]
	public enum MessageBeepSound { None, Error = 0x00000010, Question = 0x00000020, Warning = 0x00000030, Information = 0x00000040 }
}
