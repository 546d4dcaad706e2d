/*
 * Context item collection options with an added KeepInView flag that defaults to true.
 */
#region Using
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using CYMENEX.XtraScheduler.UI;
using CYMENEX.Utils;
#endregion
namespace CYMENEX.XtraScheduler {
	#region SchedulerContextItemCollectionOptions
	public class SchedulerContextItemCollectionOptions : ContextItemCollectionOptions {
		#region From Code
		public SchedulerContextItemCollectionOptions(IContextItemCollectionOptionsOwner owner) : base(owner) { }
		public SchedulerContextItemCollectionOptions() : base() { }
		#endregion
		#region Fields
		bool keepInView = true;
		#endregion
		#region Public Properties
		[DefaultValue(true)]
		public bool KeepInView {
			get { return keepInView; }
			set {
				// Setting the current value raises nothing; a real change raises OnOptionsChanged
				// with the old and new values.
				if (KeepInView == value) return;
				bool oldKeepInView = KeepInView;
				this.keepInView = value;
				OnOptionsChanged("KeepInView", oldKeepInView, KeepInView);
			}
		}
		#endregion
		#region Methods
		protected override ContextItemCollectionOptions CreateOptions() {
			// Returns this type so that copies made through CreateOptions can hold KeepInView.
			return new SchedulerContextItemCollectionOptions();
		}
		public override void Assign(ContextItemCollectionOptions options) {
			base.Assign(options);
			SchedulerContextItemCollectionOptions opts = options as SchedulerContextItemCollectionOptions;
			if (opts != null) {
				// The field is copied only from options of this same type and without raising
				// OnOptionsChanged; other option types leave KeepInView unchanged.
				this.keepInView = opts.KeepInView;
			}
		}
		#endregion
	}
	#endregion
}
