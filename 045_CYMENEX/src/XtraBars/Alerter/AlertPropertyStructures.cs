/*
 * Enumerations configuring alert forms: the reason a form closed, where its control box and image
 * sit, its screen location, its display speed and the effect used when showing.
 */
namespace CYMENEX.XtraBars.Alerter {
	#region enums
	public enum AlertFormCloseReason { None, TimeUp, UserClosing }
	public enum AlertFormControlBoxPosition { Top, Right }
	public enum AlertFormDisplaySpeed { Fast, Moderate, Slow }
	public enum AlertFormImagePosition { Top, Center, Bottom, Caption }
	public enum AlertFormLocation { TopLeft, TopRight, BottomLeft, BottomRight }
	public enum AlertFormShowingEffect { Default, Reveal, FadeIn, SlideVertical, SlideHorizontal, MoveVertical, MoveHorizontal, None }
	#endregion
}
