/*
 * Holds two groups of boolean document options as RichEditNotificationOptions subclasses:
 * paragraph-merge behaviour and track-changes settings. Every property setter returns early when
 * the value is unchanged. Otherwise it stores the value and reports the property name with the old
 * and new values through the inherited OnChanged. ResetCore and CopyFrom write through these
 * setters rather than the fields, so each value they actually change is reported and unchanged
 * ones raise nothing.
 */
#region Using Directives

using System.ComponentModel;
using CYMENEX.IxriVik.Commands.Internal;
using CYMENEX.IxriVik.API.Native.Implementation;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Utils.Internal;

#endregion
namespace CYMENEX.IxriVik.Model {
	#region EditingOptions
	public class EditingOptions : RichEditNotificationOptions {
		#region Constants
		const bool defaultMergeParagraphsContent = true;
		const bool defaultMergeUseFirstParagraphStyle = true;
		#endregion
		#region Fields
		bool mergeParagraphsContent;
		bool mergeUseFirstParagraphStyle;
		#endregion
		#region Properties
		[DefaultValue(true)]
		public bool MergeParagraphsContent {
			get {
				return mergeParagraphsContent;
			}
			set {
				if (mergeParagraphsContent == value) return;
				mergeParagraphsContent = value;
				// Passing !value as the old value is exact because the early return guarantees the
				// stored flag held the opposite bool.
				OnChanged("MergeParagraphsContent", !value, value);
			}
		}
		[DefaultValue(true)]
		public bool MergeUseFirstParagraphStyle {
			get {
				return mergeUseFirstParagraphStyle;
			}
			set {
				if (mergeUseFirstParagraphStyle == value) return;
				mergeUseFirstParagraphStyle = value;
				OnChanged("MergeUseFirstParagraphStyle", !value, value);
			}
		}
		#endregion
		/// <summary>
		/// Restores both merge flags to true through the setters, so a flag that already holds true
		/// raises no notification.
		/// </summary>
		protected internal override void ResetCore() {
			MergeParagraphsContent = defaultMergeParagraphsContent;
			MergeUseFirstParagraphStyle = defaultMergeUseFirstParagraphStyle;
		}
	}
	#endregion
	#region DocumentTrackChangesOptions
	public class DocumentTrackChangesOptions : RichEditNotificationOptions {
		#region Constants
		const bool defaultEnabled = false;
		const bool defaultTrackMoves = true;
		const bool defaultTrackFormatting = true;
		#endregion
		#region Fields
		/// <summary>
		/// Track changes starts disabled while moves and formatting start tracked, matching the
		/// DefaultValue attributes on the properties.
		/// </summary>
		bool enabled = defaultEnabled;
		bool trackMoves = defaultTrackMoves;
		bool trackFormatting = defaultTrackFormatting;
		#endregion
		#region Properties
		[NotifyParentProperty(true), DefaultValue(false)]
		public bool Enabled {
			get {
				return enabled;
			}
			set {
				if (enabled == value)
					return;
				enabled = value;
				OnChanged("Enabled", !value, value);
			}
		}
		[NotifyParentProperty(true), DefaultValue(true)]
		public bool TrackMoves {
			get {
				return trackMoves;
			}
			set {
				if (trackMoves == value)
					return;
				trackMoves = value;
				OnChanged("TrackMoves", !value, value);
			}
		}
		[NotifyParentProperty(true), DefaultValue(true)]
		public bool TrackFormatting {
			get {
				return trackFormatting;
			}
			set {
				if (trackFormatting == value)
					return;
				trackFormatting = value;
				OnChanged("TrackFormatting", !value, value);
			}
		}
		#endregion
		protected internal override void ResetCore() {
			Enabled = defaultEnabled;
			TrackFormatting = defaultTrackFormatting;
			TrackMoves = defaultTrackMoves;
		}
		/// <summary>
		/// Copies the three flags from another instance through the setters, so only values that
		/// differ raise OnChanged; a null argument throws NullReferenceException on the first read.
		/// </summary>
		protected internal void CopyFrom(DocumentTrackChangesOptions options) {
			Enabled = options.Enabled;
			TrackFormatting = options.TrackFormatting;
			TrackMoves = options.TrackMoves;
		}
	}
	#endregion
}
