/*
 * Base for built-in scheduler buttons, which never show a caption.
 */
using System.ComponentModel;
using CYMENEX.XtraEditors.ButtonPanel;
using CYMENEX.XtraScheduler.Native;

namespace CYMENEX.XtraScheduler.Buttons
{
	internal abstract class DefaultSchedulerButton : SchedulerButton, IDefaultButton
	{
		[BrowsableAttribute(false)]
		public override bool UseCaption
		{
			get { return false; }
		}

		/// <summary>
		/// Called on click only when the control's button-click event was not raised.
		/// </summary>
		public abstract void ExecuteCommand(InnerSchedulerControl control);
	}
}
