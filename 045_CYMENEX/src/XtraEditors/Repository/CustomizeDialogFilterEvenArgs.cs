/*
 * Event data holding file extensions and a dialog type, both settable only inside the assembly.
 */
using System;
using System.Collections.Generic;
namespace CYMENEX.XtraEditors.Repository
{
	public class CustomizeDialogFilterEvenArgs : EventArgs
	{
		public List<string> Extensions
		{
			get;
			internal set;
		}
		public DialogType DialogType
		{
			get;
			internal set;
		}
	}
}
