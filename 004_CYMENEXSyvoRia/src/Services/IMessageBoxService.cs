/*
 * Declares user prompts: a titled message with an icon, and a data-validation dialog chosen by its
 * error style. Both return a dialog result, as does the yes/no/cancel prompt. The ok/cancel and
 * yes/no prompts return booleans instead.
 */
namespace CYMENEX.SyvoRia.Services {
	using CYMENEX.Portable;
	using CYMENEX.Spreadsheet;

	public interface IMessageBoxService {
		PortableDialogResult ShowMessage(string message, string title, PortableMessageBoxIcon icon);
		PortableDialogResult ShowDataValidationDialog(string message, string title, DataValidationErrorStyle errorStyle);
		PortableDialogResult ShowYesNoCancelMessage(string message);
		bool ShowOkCancelMessage(string message);
		bool ShowYesNoMessage(string message);
	}
}
