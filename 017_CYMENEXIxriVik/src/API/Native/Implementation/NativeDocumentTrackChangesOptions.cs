/*
 * Wraps the model track-changes options so that each property reads or writes the matching model
 * setting. Once Invalidate has run, every getter and setter throws InvalidOperationException with
 * the invalid-options message instead of reaching the model.
 */
#region #Using
using System.Diagnostics.CodeAnalysis;
using CYMENEX.IxriVik.Utils;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.Localization;
using CYMENEX.Utils;
#endregion
namespace CYMENEX.IxriVik.API.Native.Implementation {
	public class NativeDocumentTrackChangesOptions : DocumentTrackChangesOptions {
		readonly Model.DocumentTrackChangesOptions documentTrackChangesOptions;
		bool isValid = true;
		public NativeDocumentTrackChangesOptions(Model.DocumentTrackChangesOptions documentTrackChangesOptions) {
			Guard.ArgumentNotNull(documentTrackChangesOptions, "documentTrackChangesOptions");
			this.documentTrackChangesOptions = documentTrackChangesOptions;
		}
		public bool Enabled {
			get {
				CheckValid();
				return this.documentTrackChangesOptions.Enabled;
			}
			set {
				CheckValid();
				this.documentTrackChangesOptions.Enabled = value;
			}
		}
		public bool TrackFormatting {
			get {
				CheckValid();
				return this.documentTrackChangesOptions.TrackFormatting;
			}
			set {
				CheckValid();
				this.documentTrackChangesOptions.TrackFormatting = value;
			}
		}
				public bool TrackMoves {
			get {
				CheckValid();
				return this.documentTrackChangesOptions.TrackMoves;
			}
			set {
				CheckValid();
				this.documentTrackChangesOptions.TrackMoves = value;
			}
		}
		/// <summary>
		/// One-way: nothing here sets the flag back to true, so a stale wrapper has to be replaced
		/// with a new one.
		/// </summary>
		internal void Invalidate() {
			isValid = false;
		}
		private void CheckValid() {
			if (!isValid)
				RichEditExceptions.ThrowInvalidOperationException(IxriVikStringId.Msg_UseInvalidDocumentTrackChangesOptions);
		}
	}
}
