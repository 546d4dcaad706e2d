/*
 * Gives HTML templates access to the scheduler's field values, HTML images, skin colors, look and
 * feel, and scaling. Both image lookups first try a field value when field is true. They then fall
 * back to the scheduler's HtmlImages collection, read under a lock that both overloads share.
 */
using System.Drawing;
using CYMENEX.LookAndFeel;
using CYMENEX.Skins;
using CYMENEX.Utils.DPI;
using CYMENEX.Utils.Text;
using CYMENEX.Utils.Colors;
using CYMENEX.XtraScheduler.Drawing;

namespace CYMENEX.XtraScheduler.Html {
	public class SchedulerHtmlTemplateContext : ILookAndFeelProvider {
		/// <summary>
		/// A lock per context instance that serializes reads of the image collection across both
		/// GetImage overloads.
		/// </summary>
		object imageLockObject = new object();
		public SchedulerHtmlTemplateContext(SchedulerControl schedulerControl) {
			this.SchedulerControl = schedulerControl;
		}
		public ScaleHelper ScaleHelper { get { return SchedulerControl.ScaleHelper; } }
		public SchedulerControl SchedulerControl { get; }
		UserLookAndFeel ILookAndFeelProvider.LookAndFeel { get { return SchedulerControl.LookAndFeel; } }
		/// <summary>
		/// A non-null field value wins. Otherwise imageId is looked up in HtmlImages, and the
		/// result is null when no collection is set.
		/// </summary>
		public object GetImage(string imageId, Appointment appointment, bool field) {
			if (field) {
				object fieldValue = this.SchedulerControl.GetHtmlFieldValue(imageId, appointment);
				if (fieldValue != null)
					return fieldValue;
			}
			if (this.SchedulerControl.HtmlImages == null)
				return null;
			lock (this.imageLockObject) {
				return HtmlImageCollectionHelper.GetImageObject(this.SchedulerControl.HtmlImages, imageId);
			}
		}
		public object GetImage(string imageId, ResourceHeader resourceHeader, bool field) {
			if (field) {
				object fieldValue = this.SchedulerControl.GetHtmlFieldValue(imageId, resourceHeader);
				if (fieldValue != null)
					return fieldValue;
			}
			if (this.SchedulerControl.HtmlImages == null)
				return null;
			lock (this.imageLockObject) {
				return HtmlImageCollectionHelper.GetImageObject(this.SchedulerControl.HtmlImages, imageId);
			}
		}
		public Color GetSkinColor(string colorName) {
			// Prefixes the name with "@" to build the color, then resolves it against the
			// scheduler's look and feel.
			return DXSkinColorHelper.GetDXSkinColor(ColorCreator.Create("@" + colorName), this.SchedulerControl.LookAndFeel);
		}
		/// <summary>
		/// Returns null when the scheduler has no value for the field; otherwise returns the
		/// value's ToString text.
		/// </summary>
		public string GetDisplayValue(string fieldName, Appointment appointment) {
			object fieldValue = this.SchedulerControl.GetHtmlFieldValue(fieldName, appointment);
			if (fieldValue != null)
				return fieldValue.ToString();
			return null;
		}
		public string GetDisplayValue(string fieldName, ResourceHeader resourceHeader) {
			object fieldValue = this.SchedulerControl.GetHtmlFieldValue(fieldName, resourceHeader);
			if (fieldValue != null)
				return fieldValue.ToString();
			return null;
		}
	}
}
