namespace CYMENEX.XtraEditors {
	using System.ComponentModel;
	using System.Drawing;
	using CYMENEX.Utils;

	/// <summary>
	/// Represents the event data for the XtraTrackBar.BeforeShowValueToolTip event.
	/// </summary>
	public class TrackBarValueToolTipEventArgs : CancelEventArgs {
		/// <summary>
		/// Null after the parameterless constructor until ShowArgs is assigned, so handlers must
		/// allow for null.
		/// </summary>
		ToolTipControllerShowEventArgs showArgs;
		/// <summary>
		/// Stays Rectangle.Empty unless assigned; neither constructor sets it, and Cancel starts
		/// false.
		/// </summary>
		Rectangle thumbBounds;

		/// <summary>
		/// Initializes a new instance of the TrackBarValueToolTipEventArgs class.
		/// </summary>
		public TrackBarValueToolTipEventArgs() : base() {
		}

		/// <summary>
		/// Initializes a new instance of the TrackBarValueToolTipEventArgs class with the specified argument.
		/// </summary>
		public TrackBarValueToolTipEventArgs(ToolTipControllerShowEventArgs showArgs) : base() {
			this.showArgs = showArgs;
		}

		/// <summary>
		/// Gets or sets the arg object that specifies appearance settings for the tooltip.
		/// </summary>
		public ToolTipControllerShowEventArgs ShowArgs { get { return showArgs; } set { showArgs = value; } }

		/// <summary>
		/// Gets or sets the bounds of the thumb at the moment when a tooltip is about to appear.
		/// </summary>
		public Rectangle ThumbBounds { get { return thumbBounds; } set { thumbBounds = value; } }
	}
}
