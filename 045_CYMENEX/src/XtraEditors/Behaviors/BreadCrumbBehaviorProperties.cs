using System.ComponentModel;
using System.Drawing.Design;
using CYMENEX.Utils;
using CYMENEX.Utils.Base;
using CYMENEX.Utils.Behaviors;

namespace CYMENEX.XtraEditors.Behaviors {
	#region BreadCrumb
	public class BreadCrumbBehaviorProperties : BehaviorPropertiesWithEvents, IBreadCrumbBehaviorProperties {
		public BreadCrumbBehaviorProperties() {
			SetDefaultValueCore<string>("DisplayMember", "");
			SetDefaultValueCore<string>("ValueMember", "");
		}
		[Description(""), DefaultValue(null), DXCategory(CategoryName.Behavior)]
		public BreadCrumbEdit BreadCrumbControl {
			get { return GetValueCore<BreadCrumbEdit>("BreadCrumbControl"); }
			set { SetValueCore<BreadCrumbEdit>("BreadCrumbControl", value); }
		}
		[Description(""), DefaultValue(""), DXCategory(CategoryName.Data)
#if !SL
		, TypeConverter("System.Windows.Forms.Design.DataMemberFieldConverter, System.Design"), Editor("System.Windows.Forms.Design.DataMemberFieldEditor, System.Design", typeof(UITypeEditor))
#endif
		]
		public string DisplayMember {
			get { return GetValueCore<string>("DisplayMember"); }
			set { SetValueCore<string>("DisplayMember", value); }
		}
		[Description(""), DefaultValue(""), DXCategory(CategoryName.Data)
#if !SL
		, TypeConverter("System.Windows.Forms.Design.DataMemberFieldConverter, System.Design"), Editor("System.Windows.Forms.Design.DataMemberFieldEditor, System.Design", typeof(UITypeEditor))
#endif
		]
		public string ValueMember {
			get { return GetValueCore<string>("ValueMember"); }
			set { SetValueCore<string>("ValueMember", value); }
		}
		[DefaultValue(null), Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]
		public BreadCrumbEvents Events {
			get { return GetValue<BreadCrumbEvents>("Events"); }
			set { SetValueCore("Events", value); }
		}
		protected override IBaseProperties CloneCore() {
			return new BreadCrumbBehaviorProperties();
		}
		public override System.ComponentModel.IComponent GetEventsStorage() {
			return Events;
		}
		public override void SetEventsStorage(System.ComponentModel.IComponent eventsStorage) {
			Events = eventsStorage as BreadCrumbEvents;
		}
		public override System.ComponentModel.IComponent CreateEventsStorage() {
			return new BreadCrumbEvents();
		}
		protected override object[] GetSerializerParameters() {
			return new object[] { BreadCrumbControl, DisplayMember, ValueMember, Events };
		}
	}
	#endregion
}
