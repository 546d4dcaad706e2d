/*
 * Exposes which showing effect an alert form uses overall, on show and on hide.
 */
using System.Windows.Forms;
using CYMENEX.Utils;
namespace CYMENEX.XtraBars.Alerter {
	public interface IAlertAnimationTypeProvider {
		AlertFormShowingEffect FormShowingEffect { get; }
		AlertFormShowingEffect ShowAnimationType { get; }
		AlertFormShowingEffect HideAnimationType { get; }
	}
}
