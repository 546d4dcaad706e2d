/*
 * Supplies shared wizard UI services: editor repository items looked up by type, an exception
 * reporter that shows warnings in a skinned message box and records that one occurred, and an
 * OK/Cancel prompt about a custom assembly path.
 */
using System;
using System.Windows.Forms;
using CYMENEX.DataAccess.Wizard.Services;
using CYMENEX.DataAccess.UI.Native;
using CYMENEX.LookAndFeel;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Repository;
using System.Linq;
using CYMENEX.DataAccess.UI.Localization;
using System.ComponentModel;
using CYMENEX.DataAccess.Sql;

namespace CYMENEX.DataAccess.UI.Wizard.Services {
	/// <summary>
	/// The protected constructor steers callers to the shared Instance, but subclasses can still
	/// override GetRepositoryItem; each instance owns its own repository.
	/// </summary>
	public class DefaultRepositoryItemsProvider : IRepositoryItemsProvider {
		readonly DefaultEditorsRepository repository = new DefaultEditorsRepository();
		protected DefaultRepositoryItemsProvider() { }
		public virtual RepositoryItem GetRepositoryItem(Type type) {
			return repository.GetRepositoryItem(type);
		}
		public static readonly DefaultRepositoryItemsProvider Instance =
			new DefaultRepositoryItemsProvider();
	}
	public class ExceptionHandler : IExceptionHandler {
		readonly UserLookAndFeel lookAndFeel;
		readonly IWin32Window owner;
		string caption;
		/// <summary>
		/// Set by HandleException and never reset, so AnyExceptions stays true once any exception
		/// has been shown.
		/// </summary>
		bool anyExceptions;
		public ExceptionHandler(UserLookAndFeel lookAndFeel, IWin32Window owner)
			: this(lookAndFeel, owner, null) {
		}
		public ExceptionHandler(UserLookAndFeel lookAndFeel, IWin32Window owner, string caption) {
			this.lookAndFeel = lookAndFeel;
			this.owner = owner;
			this.caption = caption;
		}
		public bool AnyExceptions { get { return anyExceptions; } }
		public string Caption {
			// A null caption, including one assigned later, falls back to the localized default on
			// each read.
			get { return caption ?? DataAccessUILocalizer.GetString(DataAccessUIStringId.ExceptionHandlerCaption); }
			set { caption = value; }
		}
		public void HandleException(Exception exception) {
			anyExceptions = true;
			using (var form = new XtraMessageBoxWithMemoEditForm()) {
				form.ShowMessageBoxDialog(lookAndFeel, owner, GetMessage(exception), Caption,
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
		/// <summary>
		/// An AggregateException is flattened recursively: with inner exceptions A and B the result
		/// is A's message, a blank line, then B's. Query and connection exceptions that wrap
		/// another exception get the inner message appended on a new line.
		/// </summary>
		protected virtual string GetMessage(Exception exception) {
			var aggregateException = exception as AggregateException;
			if(aggregateException != null)
				return string.Join(Environment.NewLine + Environment.NewLine,
					aggregateException.InnerExceptions.Select(GetMessage));
			if((exception is QueryExecutionException || exception is DatabaseConnectionException) && exception.InnerException != null)
				return exception.Message + Environment.NewLine + exception.InnerException.Message;
			return exception.Message;
		}
	}
	[EditorBrowsable(EditorBrowsableState.Never), DXHelpExclude(true)]
	[Obsolete("This API member is no longer used. To learn more, see  bcid=BC3872.")]
	public class CustomAssemblyPathNotifier : ICustomAssemblyPathNotifier {
		/// <summary>
		/// Returns true only for OK; Cancel or closing the box gives false.
		/// </summary>
		public bool RequestApproval(string assemblyPath, XtraForm owner) {
			return XtraMessageBox.Show(owner.LookAndFeel, owner, string.Format(DataAccessUILocalizer
				.GetString(DataAccessUIStringId.CustomAssemblyPathNotifierBody), assemblyPath),
				DataAccessUILocalizer.GetString(DataAccessUIStringId.MessageBoxWarningTitle),
				MessageBoxButtons.OKCancel, MessageBoxIcon.Warning)
				== DialogResult.OK;
		}
	}
}
