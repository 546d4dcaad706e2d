/*
 * Holds two RTF export compatibility settings: whether inline objects are also written as
 * metafiles, and how run back color is tagged. Each real change is reported through the inherited
 * OnChanged with the old and new values. Reset and CopyFrom both go through the property setters,
 * so they raise the same notifications.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using CYMENEX.Office;
using CYMENEX.IxriVik;

namespace CYMENEX.IxriVik.Export {
	#region RtfDocumentExporterCompatibilityOptions
	[ComVisible(true)]
	public class RtfDocumentExporterCompatibilityOptions : RichEditNotificationOptions, ISupportsCopyFrom<RtfDocumentExporterCompatibilityOptions> {
		const RtfRunBackColorExportMode defaultBackColorExportMode = RtfRunBackColorExportMode.Default;
		bool duplicateObjectAsMetafile;
		RtfRunBackColorExportMode backColorExportMode;
		public RtfDocumentExporterCompatibilityOptions() {
		}
		#region Public properties
		[DescriptionAttribute("Gets or sets whether inline objects are saved in the RTF file twice - as an object and as metafile content.")]
		public bool DuplicateObjectAsMetafile {
			get { return duplicateObjectAsMetafile; }
			set {
				// An equal assignment returns early, so no change notification is raised.
				if (duplicateObjectAsMetafile == value)
					return;
				duplicateObjectAsMetafile = value;
				// The value has just changed, so the old value is its negation.
				this.OnChanged("DuplicateObjectAsMetafile", !value, value);
			}
		}
		/// <summary>
		/// Reports true only when the flag is set, since false is the value the reset restores.
		/// </summary>
		protected internal virtual bool ShouldSerializeDuplicateObjectAsMetafile() {
			return DuplicateObjectAsMetafile;
		}
		protected internal virtual void ResetDuplicateObjectAsMetafile() {
			DuplicateObjectAsMetafile = false;
		}
		[DescriptionAttribute("Specifies tags used to represent the BackColor attribute in a resulting RTF document."),
		DefaultValue(RtfRunBackColorExportMode.Default)]
		public RtfRunBackColorExportMode BackColorExportMode {
			get { return backColorExportMode; }
			set {
				if (backColorExportMode == value)
					return;
				// Kept before overwriting so the notification can report the previous mode.
				RtfRunBackColorExportMode oldValue = backColorExportMode;
				backColorExportMode = value;
				this.OnChanged("BackColorExportMode", oldValue, value);
			}
		}
		protected internal virtual bool ShouldSerializeBackColorExportMode() {
			return BackColorExportMode != RtfRunBackColorExportMode.Default;
		}
		protected internal virtual void ResetBackColorExportMode() {
			BackColorExportMode = RtfRunBackColorExportMode.Default;
		}
		#endregion
		protected internal override void ResetCore() {
			ResetDuplicateObjectAsMetafile();
			ResetBackColorExportMode();
		}
		#region ISupportsCopyFrom<RtfDocumentExporterCompatibilityOptions> members
		/// <summary>
		/// A null argument throws when its first property is read, and only properties whose values
		/// differ raise notifications.
		/// </summary>
		public virtual void CopyFrom(RtfDocumentExporterCompatibilityOptions value) {
			DuplicateObjectAsMetafile = value.DuplicateObjectAsMetafile;
			BackColorExportMode = value.BackColorExportMode;
		}
		#endregion
	}
	#endregion
}
