/*
 * Holds one tri-state option for showing hidden items and raises PropertyChanged when it changes;
 * Assign copies it through the setter, so copying a different value also notifies listeners.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.Data;
namespace CYMENEX.XtraDialogs.FileExplorerExtensions {
	[Browsable(false)]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class Settings: INotifyPropertyChanged {
		#region Constructor
		public Settings() {
		}
		#endregion
		DefaultBoolean showHiddenItemsCore = DefaultBoolean.Default;
		[DefaultValue(DefaultBoolean.Default)]
		public DefaultBoolean ShowHiddenItems {
			get { return showHiddenItemsCore; }
			set {
				// Skips equal values so reassigning the same value raises no event.
				if (value == ShowHiddenItems)
					return;

				showHiddenItemsCore = value;
				RaisePropertyChanged("ShowHiddenItems");
			}
		}
		#region INotifyPropertyChanged Members
		public event PropertyChangedEventHandler PropertyChanged;
		private void RaisePropertyChanged(string propertyName) {
			// Local copy makes the null check and the call use the same delegate.
			PropertyChangedEventHandler handler = PropertyChanged;
			if (handler == null)
				return;
			handler(this, new PropertyChangedEventArgs(propertyName));
		}
		#endregion
		public void Assign(Settings settings) {
			// A null source leaves the setting unchanged.
			if (settings == null)
				return;
			this.ShowHiddenItems = settings.ShowHiddenItems;
		}
	}
}
