/*
 * Declares the shared contracts of the printing and report-preview layer as interfaces, delegates
 * and enums spread over several namespaces, with no executable code of its own. Some contracts
 * build on others: ISupportParametrizedPrintingSystemCommand extends
 * ISupportPrintingSystemCommand, which extends ISupportContextSpecifier; IScrollService extends
 * IZoomService; and IDesignerActionMethodItem extends IDesignerActionPropertyItem. Several members
 * take a UserLookAndFeel and an IWin32Window owner together, so dialogs are shown with both a
 * style and a parent window.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Printing;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace CYMENEX.ReportServer.Printing.Services {
	/// <summary>
	/// Four overloads cover a plain message or an Exception, each with or without an owner window.
	/// </summary>
	public interface IDialogService {
		void ShowErrorMessage(string message);
		void ShowErrorMessage(string message, System.Windows.Forms.IWin32Window owner);
		void ShowErrorMessage(Exception error);
		void ShowErrorMessage(Exception error, System.Windows.Forms.IWin32Window owner);
	}
}
namespace CYMENEX.XtraPrinting {
	public interface INotificationService {
		void ShowException(CYMENEX.LookAndFeel.UserLookAndFeel lookAndFeel, System.Windows.Forms.IWin32Window owner, Exception ex);
		/// <summary>
		/// The returned DialogResult lets the caller branch on which of the requested
		/// MessageBoxButtons was pressed.
		/// </summary>
		DialogResult ShowMessage(CYMENEX.LookAndFeel.UserLookAndFeel lookAndFeel, System.Windows.Forms.IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon);
	}
	/// <summary>
	/// Arguments arrive as an untyped object array, so each handler must know the count and types
	/// it expects.
	/// </summary>
	public delegate void PrintingSystemCommandHandlerBase(object[] args);
}
namespace CYMENEX.XtraPrinting.Control {
	public delegate void BrickEventHandler(object sender, BrickEventArgs e);
	/// <summary>
	/// Unlike PrintingSystemCommandHandlerBase, this handler also receives the PrintControl the
	/// command targets.
	/// </summary>
	internal delegate void CommandEventHandler(object[] args, PrintControl printControl);
	internal delegate void CommandExecuteEventHandler(object sender, CommandExecuteEventArgs e);
	internal enum DocumentKind {
		Link,
		Remote,
		Default
	}
	public interface IPrintPreviewControl {
		PrintControl PrintControl { get; set; }
	}
}
namespace CYMENEX.XtraPrinting.Native {
	internal delegate void CommandExecuteDelegate(PrintingSystemCommand command, object[] args);
	/// <summary>
	/// Only the settable Kind property is required, with its type left to the implementer through
	/// T.
	/// </summary>
	public interface ControllerRibbonPageGroupKind<T> {
		T Kind { get; set; }
	}
	public interface IComponentDesigner {
		IDesignerActionListCollection ActionLists { get; }
		DesignerVerbCollection Verbs { get; }
	}
	public interface IDesignerActionItem {
		string DisplayName { get; }
	}
	/// <summary>
	/// Items can be reached by position through the indexer, from 0 to Count minus 1, or through
	/// the non-generic enumerator, which yields them as object.
	/// </summary>
	public interface IDesignerActionListCollection : System.Collections.IEnumerable {
		CYMENEX.XtraReports.Design.IDesignerActionList this[int index] { get; }
		int Count { get; }
	}
	/// <summary>
	/// The two calls form a pair; nothing here counts nesting, so whether repeated DisableClosing
	/// calls stack is up to the implementer.
	/// </summary>
	public interface IPopupOwner {
		void DisableClosing();
		void EnableClosing();
	}
	/// <summary>
	/// Extends two base interfaces and IDisposable, so implementers must release what they hold
	/// when disposed.
	/// </summary>
	internal interface IPrintingSystemExtender : IPrintingSystemExtenderBase, IPageSettingsExtenderBase, IDisposable {
		/// <summary>
		/// The parameterless dialog methods are marked obsolete in favour of the overloads that
		/// take an owner window and a look-and-feel.
		/// </summary>
		[Obsolete("Use the PrintDlg(IWin32Window, UserLookAndFeel) method")]
		DialogResult PrintDlg();
		[Obsolete("Use the RunPrintDlg(IWin32Window, UserLookAndFeel) method")]
		PrintDocument RunPrintDlg();
		bool ShowPageSetup(IWin32Window owner, CYMENEX.LookAndFeel.UserLookAndFeel lookAndFeel);
		DialogResult PrintDlg(IWin32Window owner, CYMENEX.LookAndFeel.UserLookAndFeel lookAndFeel);
		/// <summary>
		/// Returns a plain Task, so unlike PrintDlg the caller gets no DialogResult from the
		/// awaited call.
		/// </summary>
		Task PrintDlgAsync(IWin32Window owner, CYMENEX.LookAndFeel.UserLookAndFeel lookAndFeel);
		PrintDocument RunPrintDlg(IWin32Window owner, CYMENEX.LookAndFeel.UserLookAndFeel lookAndFeel);
		CYMENEX.LookAndFeel.UserLookAndFeel LookAndFeel { get; }
		CommandSet CommandSet { get; }
		CYMENEX.XtraPrinting.Control.PrintControl ActiveViewer { get; set; }
		Form FindForm();
		void RemoveViewer(CYMENEX.XtraPrinting.Control.PrintControl value);
		/// <summary>
		/// Availability is checked per command and per print control, so the same command can be
		/// enabled for one viewer and not another.
		/// </summary>
		bool CanExecCommand(PrintingSystemCommand command, CYMENEX.XtraPrinting.IPrintControl printControl);
	}
	public interface IRibbonControllerUpdater {
		bool NeedsUpdating { get; }
		void Configure(object contextSpecifier);
	}
	/// <summary>
	/// Each member has an explicit integer, so casts to and from int stay fixed. Values 1 and 2 are
	/// obsolete and hidden from IntelliSense, and PageOfPages (3) covers both.
	/// </summary>
	public enum StatusPanelID : int {
		None = 0,
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Obsolete("You should use the 'PageOfPages' member")]
		CurrentPageNo = 1,
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Obsolete("You should use the 'PageOfPages' member")]
		TotalPageNo = 2,
		PageOfPages = 3,
		Progress = 4,
		ZoomFactor = 5,
		ZoomFactorText = 6
	}
}
namespace CYMENEX.XtraPrinting.Native.Lines {
	public interface ILineContainer {
		/// <summary>
		/// The line that started the refresh is passed in, so the container knows which line
		/// triggered it.
		/// </summary>
		void RefreshLines(BaseLine initiatingLine);
	}
	public interface IObjectWrapperComponent {
		object ObjectInstance { get; }
	}
}
namespace CYMENEX.XtraPrinting.Preview {
	public enum EditingFieldType {
		Text,
		Image
	}
	public interface IPrintPreviewForm {
		DocumentViewer PrintControl { get; }
		int SelectedPageIndex { get; set; }
		bool SaveState { get; set; }
		PrintingSystemBase PrintingSystem { get; set; }
		void Show(CYMENEX.LookAndFeel.UserLookAndFeel lookAndFeel);
		void Show(IWin32Window owner, CYMENEX.LookAndFeel.UserLookAndFeel lookAndFeel);
		DialogResult ShowDialog(CYMENEX.LookAndFeel.UserLookAndFeel lookAndFeel);
		DialogResult ShowDialog(IWin32Window owner, CYMENEX.LookAndFeel.UserLookAndFeel lookAndFeel);
	}
	public interface IPrintPreviewPopupControlContainer {
		CYMENEX.XtraPrinting.Control.PrintControl PrintControl { get; set; }
	}
	/// <summary>
	/// The credentials can only be read, as the interface offers no setters to prefill them.
	/// </summary>
	internal interface IReportServerCredentialsForm {
		string UserName { get; }
		string Password { get; }
		DialogResult ShowDialog();
		DialogResult ShowDialog(System.Windows.Forms.IWin32Window parent);
	}
	public interface IStatusPanel {
		CYMENEX.XtraPrinting.Native.StatusPanelID StatusPanelID { get; }
	}
	public interface ISupportContextSpecifier {
		object ContextSpecifier { get; set; }
		/// <summary>
		/// Compares a given specifier with this object's own context instead of requiring callers
		/// to compare ContextSpecifier values themselves.
		/// </summary>
		bool HasSameContext(object contextSpecifier);
	}
	/// <summary>
	/// ISupportContextSpecifier is listed both directly and through ISupportPrintingSystemCommand;
	/// C# treats these as one interface, implemented once.
	/// </summary>
	public interface ISupportParametrizedPrintingSystemCommand : ISupportPrintingSystemCommand, ISupportContextSpecifier {
		object CommandParameter { get; }
	}
	public interface ISupportPrintingSystemCommand : ISupportContextSpecifier {
		CYMENEX.XtraPrinting.PrintingSystemCommand Command { get; }
	}
	public enum PreviewDockPanelKind {
		Parameters,
		DocumentMap,
		Thumbnails
	}
	/// <summary>
	/// The values are distinct powers of two, so they combine bitwise: AllowAllPages |
	/// AllowCurrentPage gives 1 | 4 = 5. No member is 0, so the default value has no name.
	/// </summary>
	[Flags]
	public enum PrintDialogAllowFlags {
		AllowAllPages = 1,
		AllowSomePages = 2,
		AllowCurrentPage = 4,
		AllowSelection = 8,
		AllowPrintToFile = 16
	}
	/// <summary>
	/// Explicit values run from 0 to 7 in declaration order.
	/// </summary>
	public enum PrintPreviewRibbonPageGroupKind : int {
		Print = 0,
		PageSetup = 1,
		Navigation = 2,
		Zoom = 3,
		Background = 4,
		Export = 5,
        Document = 6,
        Close = 7,
	}
}
namespace CYMENEX.XtraPrinting.Preview.Native {
	/// <summary>
	/// Check fields are edited through their own method, separate from the ShowEditor,
	/// UpdateEditor, CloseEditor and CommitEditor set.
	/// </summary>
	public interface IEditBrickService : CYMENEX.XtraPrinting.Native.IEditBrickServiceBase {
		void ShowEditor(EditingField editingField);
		void EditCheckField(CheckEditingField editingField);
		void UpdateEditor();
		void CloseEditor();
		void CommitEditor();
	}
	/// <summary>
	/// The visibility properties are read-only, and LockFocus and UnlockFocus form a pair of calls.
	/// </summary>
	internal interface IPictureEditWithBar {
		object EditValue { get; set; }
		CYMENEX.XtraPrinting.ImageSizeMode ImageSizeMode { get; set; }
		CYMENEX.XtraPrinting.ImageAlignment ImageAlignment { get; set; }
		System.Drawing.Color BrushColor { get; set; }
		int BrushSize { get; set; }
		bool LoadButtonVisible { get; }
		IEnumerable<ImageCollectionItem> PredefinedImages { get; }
		bool SearchControlVisible { get; }
		bool SizeOptionsButtonVisible { get; }
		bool BrushOptionsButtonVisible { get; }
		bool ResetButtonVisible { get; }
		bool ClearButtonVisible { get; }
		System.Drawing.Rectangle Bounds { get; }
		System.Drawing.Rectangle ParentBounds { get; }
		System.Drawing.Size UnscaledClientSize { get; }
		void Reset();
		void Clear();
		void LockFocus();
		void UnlockFocus();
	}
	/// <summary>
	/// Inheriting IZoomService means every scroll service also reports Zoom and DeviceDpi.
	/// </summary>
	internal interface IScrollService : IZoomService {
		System.Drawing.PointF ScrollValue { get; }
		System.Drawing.RectangleF GetPageRect(CYMENEX.XtraPrinting.Page page);
		void ShowBrickCenter(CYMENEX.XtraPrinting.Brick brick, CYMENEX.XtraPrinting.Page page);
	}
	internal interface IZoomService {
		float Zoom { get; }
		float DeviceDpi { get; }
	}
}
namespace CYMENEX.XtraPrintingLinks {
	public enum RichTextPrintFormat {
		ClientPageSize,
		RichTextBoxSize,
		Custom
	}
}
namespace CYMENEX.XtraReports.Design {
	/// <summary>
	/// FilterProperty receives a property's name and descriptor and returns the descriptor to use
	/// in its place.
	/// </summary>
	public interface IDesignerActionList {
		IComponent Component { get; }
		CYMENEX.XtraPrinting.Native.IDesignerActionItemCollection GetSortedActionItems();
		PropertyDescriptor FilterProperty(string name, PropertyDescriptor property);
		object PropertiesContainer { get; }
	}
	/// <summary>
	/// Through IDesignerActionPropertyItem this also carries MemberName; Enabled and Invoke add a
	/// runnable action on top.
	/// </summary>
	public interface IDesignerActionMethodItem : IDesignerActionPropertyItem, CYMENEX.XtraPrinting.Native.IDesignerActionItem {
		bool Enabled { get; }
		void Invoke();
	}
	public interface IDesignerActionPropertyItem : CYMENEX.XtraPrinting.Native.IDesignerActionItem {
		string MemberName { get; }
	}
}
namespace CYMENEX.XtraReports.Native {
	public interface IEditingContext {
		string Name { get; }
		object RootComponent { get; }
	}
	public interface IEditorFactory {
		System.Windows.Forms.Control CreateEditor(CYMENEX.XtraReports.Parameters.Parameter parameter);
		void UpdateEditorsDataSource(IList<CYMENEX.XtraReports.Parameters.ParameterInfo> parametersInfo);
	}
	public interface IParametersControl {
		/// <summary>
		/// Initialization is asynchronous and takes a CancellationToken, along with the report, the
		/// print control and the parameter infos.
		/// </summary>
		Task InitializeAsync(CYMENEX.XtraReports.IReport report, CYMENEX.XtraPrinting.Control.PrintControl printControl, IList<CYMENEX.XtraReports.Parameters.ParameterInfo> parametersInfo, CancellationToken token);
		CYMENEX.LookAndFeel.Helpers.ContainerUserLookAndFeel LookAndFeel { get; }
		System.Drawing.Size BestSize { get; }
		void ForceBuiltInPanelMode();
		void SubmitParameters();
	}
	/// <summary>
	/// Value-change callbacks receive the full parameter list plus the one instance that changed,
	/// while OnBeforeShow and OnSubmit receive only the list.
	/// </summary>
	public interface IParametersRequestListener {
		void OnEditorValueChanged(IList<CYMENEX.XtraReports.Parameters.ParameterInfo> parametersInfo, CYMENEX.XtraReports.Parameters.ParameterInfo changedInstance, IEditingContext context);
		void OnValueChanged(IList<CYMENEX.XtraReports.Parameters.ParameterInfo> parametersInfo, CYMENEX.XtraReports.Parameters.ParameterInfo changedInstance, IEditingContext context);
		void OnBeforeShow(IList<CYMENEX.XtraReports.Parameters.ParameterInfo> parametersInfo, IEditingContext context);
		void OnSubmit(IList<CYMENEX.XtraReports.Parameters.ParameterInfo> parametersInfo, IEditingContext context);
	}
	public interface IRepositoryItemCreator {
		CYMENEX.XtraEditors.Repository.RepositoryItem CreateItem(object instance, Type dataType, IEditingContext context);
	}
}
namespace CYMENEX.XtraReports.ParameterPanel {
	/// <summary>
	/// EditorBrowsable Never hides this public interface from IntelliSense without limiting its
	/// accessibility.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public interface IParameterPanelEditorFactory {
        System.Windows.Forms.Control CreateEditor(CYMENEX.Utils.MVVM.MVVMContextFluentAPI<CYMENEX.XtraReports.Parameters.ViewModels.ParameterItemViewModel> mvvmApi);
	}
}
