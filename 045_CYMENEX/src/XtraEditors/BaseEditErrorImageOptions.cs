/*
 * Holds an editor's error icon settings: an image given as a bitmap, SVG or URI, plus its
 * alignment. Image changes notify the owning editor and can set ImageChanged. Other property
 * changes make the owner refresh its layout. Copy, reset and serialization also cover Alignment.
 */
using System.ComponentModel;
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.XtraEditors.DXErrorProvider;

namespace CYMENEX.XtraEditors {
	public class BaseEditErrorImageOptions : ImageOptions {
		BaseEdit owner;
		int initializing;
		internal bool ImageChanged;
		ErrorIconAlignment alignmentCore = System.Windows.Forms.ErrorIconAlignment.MiddleLeft;
		public BaseEditErrorImageOptions(BaseEdit owner) {
			this.owner = owner;
			// Only an instance with no owner gets the critical error icon as its default image; an
			// owned instance starts with no image.
			if(owner != null) return;
			InitializeDefaultValues();
		}
		void InitializeDefaultValues() {
			// The counter keeps CheckImageChanging from setting ImageChanged, and the update lock
			// blocks OnObjectChanged, so the default icon is not recorded as a user change.
			initializing++;
			BeginUpdate();
			Image = DXErrorProvider.DXErrorProvider.GetErrorIconInternal(ErrorType.Critical);
			CancelUpdate();
			initializing--;
		}
		protected override void OnDisposing() {
			owner = null;
		}
		bool IsInitializing { get { return initializing > 0; } }
		[DefaultValue(ErrorIconAlignment.MiddleLeft)]
		[Description("Gets or sets the alignment of the error icon relative to the editor.")]
		[DXCategory("Layout")]
		public ErrorIconAlignment Alignment {
			get { return alignmentCore; }
			set { SetValue<ErrorIconAlignment>(ref alignmentCore, value, "Alignment"); }
		}
		protected override void OnImageChanged(System.Drawing.Image oldImage, System.Drawing.Image image) {
			base.OnImageChanged(oldImage, image);
			CheckImageChanging(image != null);
		}
		protected override void OnSvgImageChanged(CYMENEX.Utils.Svg.SvgImage oldSvgImage, CYMENEX.Utils.Svg.SvgImage svgImage) {
			base.OnSvgImageChanged(oldSvgImage, svgImage);
			CheckImageChanging(svgImage != null);
		}
		protected override void OnImageUriChanged(object sender, ImageUriChangedEventArgs e) {
			base.OnImageUriChanged(sender, e);
			CheckImageChanging(ImageUri != null && !ImageUri.IsEmpty);
		}
		void CheckImageChanging(bool imageChanged) {
			if(owner != null)
				owner.OnErrorImageChanging(ErrorType.Default, false);
			// This method only ever sets ImageChanged to true, never back to false, and changes
			// made while initializing are ignored.
			if(!IsInitializing && !ImageChanged)
				ImageChanged = imageChanged;
		}
		protected override void OnObjectChanged(string propertyName, object oldValue, object newValue, bool imageSizeChanged = false) {
			// Changes during an update lock or disposal are dropped: there is no layout refresh
			// and no base notification.
			if(IsUpdateLocked || IsDisposing) return;
			if(owner != null)
				owner.RefreshVisualLayout();
			base.OnObjectChanged(propertyName, oldValue, newValue, imageSizeChanged);
		}
		protected override void AssignCore(ImageOptions source) {
			base.AssignCore(source);
			if(source is BaseEditErrorImageOptions) {
				BaseEditErrorImageOptions imageOptions = source as BaseEditErrorImageOptions;
				alignmentCore = imageOptions.Alignment;
			}
		}
		protected override void ResetCore() {
			base.ResetCore();
			alignmentCore = ErrorIconAlignment.MiddleLeft;
		}
		protected override bool ShouldSerializeCore() {
			// Alignment needs serializing only when it differs from the MiddleLeft default.
			return base.ShouldSerializeCore() || Alignment != ErrorIconAlignment.MiddleLeft;
		}
	}
}
