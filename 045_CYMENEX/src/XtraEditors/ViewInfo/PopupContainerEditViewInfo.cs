/*
 * Adds two fixed answers to the popup editor view info. RefreshDisplayText is always true, and the
 * thread-safe function check passes only when the instance is exactly this type, not a subclass.
 */
using System.Drawing.Design;
using System.Windows.Forms;
using CYMENEX.Skins;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.Registrator;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.XtraEditors.Native;
using CYMENEX.Utils;
namespace CYMENEX.XtraEditors.ViewInfo {
	public class PopupContainerEditViewInfo : PopupBaseEditViewInfo {
		public PopupContainerEditViewInfo(RepositoryItem item) : base(item) { }
		public override bool RefreshDisplayText { get { return true; } }
		protected override bool IsTryGetThreadSafeFuncValid {
			get {
				return typeof(PopupContainerEditViewInfo) == this.GetType();
			}
		}
	}
}
