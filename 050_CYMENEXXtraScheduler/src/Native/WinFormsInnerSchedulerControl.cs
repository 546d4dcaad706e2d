/*
 * Adds WinForms behavior to InnerSchedulerControl: color schema collections, command factory,
 * navigation service, change manager and keyboard bindings. It also passes drag-and-drop and
 * option-change notifications to the owning SchedulerControl. Its main extra job is mirroring
 * batch updates. BeginUpdate, EndUpdate and CancelUpdate on one inner control are repeated on the
 * other WinFormsInnerSchedulerControl instances attached to the same storage, skipping any that
 * are locked. On each control, SecondaryActiveBatchUpdateCount counts the suspensions that came
 * from a peer, and a per-instance SchedulerLocker stops forwarded calls from spreading further.
 * NormalKeyboardHandler, also here, swaps Left and Right for right-to-left layouts before looking
 * up a command.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using CYMENEX.Portable.Input;
using CYMENEX.Utils;
using CYMENEX.Utils.Commands;
using CYMENEX.Utils.Controls;
using CYMENEX.Utils.KeyboardHandler;
using CYMENEX.Utils.Serializing;
using CYMENEX.XtraScheduler.Commands;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.XtraScheduler.Internal;
using CYMENEX.XtraScheduler.Services;
using CYMENEX.XtraScheduler.Services.Implementation;

namespace CYMENEX.XtraScheduler.Native {
	public class WinFormsInnerSchedulerControl : InnerSchedulerControl {
		/// <summary>
		/// Locked on peers while a batch action is being forwarded to them, so that forwarding
		/// triggered from inside a peer's own update call skips those peers.
		/// </summary>
		SchedulerLocker ForwardBatchUpdatableActionLock { get; } = new SchedulerLocker();

		public WinFormsInnerSchedulerControl(IInnerSchedulerControlOwner owner)
			: base(owner) {
		}

		[
		Category("Appearance"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
		]
		public new SchedulerColorSchemaCollection ResourceColorSchemas {
			get { return (SchedulerColorSchemaCollection)base.ResourceColorSchemas; }
		}

		public override void BeginUpdate() {
			base.BeginUpdate();
			// Each peer also suspends updates, and the peer's SecondaryActiveBatchUpdateCount
			// records that this suspension was forwarded rather than started by the peer itself.
			ForwardBatchUpdatableActionToOtherVisualClient((innerScheduler) => {
				innerScheduler.BeginUpdate();
				((IStorageVisualClient)innerScheduler).SecondaryActiveBatchUpdateCount++;
			});
		}

		public override void EndUpdate() {
			base.EndUpdate();
			ForwardBatchUpdatableActionToOtherVisualClient((innerScheduler) => {
				innerScheduler.EndUpdate();
				IStorageVisualClient visualClient = innerScheduler;
				// Decremented only while positive, so an EndUpdate that reaches a peer without a
				// matching forwarded BeginUpdate never pushes the counter below zero.
				if (visualClient.SecondaryActiveBatchUpdateCount > 0)
					visualClient.SecondaryActiveBatchUpdateCount--;
			});
		}

		public override void CancelUpdate() {
			base.CancelUpdate();
			ForwardBatchUpdatableActionToOtherVisualClient((innerScheduler) => {
				// Same bookkeeping as EndUpdate: a cancelled batch also ends one forwarded
				// suspension on each peer.
				innerScheduler.CancelUpdate();
				IStorageVisualClient visualClient = innerScheduler;
				if (visualClient.SecondaryActiveBatchUpdateCount > 0)
					visualClient.SecondaryActiveBatchUpdateCount--;
			});
		}

		internal override void SwitchViewFromUI(SchedulerViewType viewType) {
			base.SwitchViewFromUI(viewType);
			(Owner as SchedulerControl)?.Focus();
		}

		protected internal override void InitializeKeyboardHandlerDefaults(NormalKeyboardHandlerBase keyboardHandler) {
			base.InitializeKeyboardHandlerDefaults(keyboardHandler);
			// Tab bindings apply to every view and grouping: plain Tab and Shift+Tab step between
			// appointments, while the Control variants map to the focus-movement commands.
			keyboardHandler.RegisterKeyHandlerForAllViewsAndGroupTypes(Views, PortableKeys.Tab, PortableKeys.None, SchedulerCommandId.SelectNextAppointment);
			keyboardHandler.RegisterKeyHandlerForAllViewsAndGroupTypes(Views, PortableKeys.Tab, PortableKeys.Shift, SchedulerCommandId.SelectPrevAppointment);
			keyboardHandler.RegisterKeyHandlerForAllViewsAndGroupTypes(Views, PortableKeys.Tab, PortableKeys.Control, SchedulerCommandId.MoveFocusNext);
			keyboardHandler.RegisterKeyHandlerForAllViewsAndGroupTypes(Views, PortableKeys.Tab, PortableKeys.Control | PortableKeys.Shift, SchedulerCommandId.MoveFocusPrev);

			// Agenda and Year bindings are registered only for that view type with no grouping,
			// unlike the Tab bindings above.
			SchedulerKeyHashProvider agendaKeyHashProvider = new SchedulerKeyHashProvider(SchedulerViewType.Agenda, SchedulerGroupType.None);
			keyboardHandler.RegisterKeyHandler(agendaKeyHashProvider, PortableKeys.Left, PortableKeys.None, SchedulerCommandId.AgendaViewMovePrevInterval);
			keyboardHandler.RegisterKeyHandler(agendaKeyHashProvider, PortableKeys.Right, PortableKeys.None, SchedulerCommandId.AgendaViewMoveNextInterval);
			keyboardHandler.RegisterKeyHandler(agendaKeyHashProvider, PortableKeys.Down, PortableKeys.None, SchedulerCommandId.AgendaViewSelectNextAppointment);
			keyboardHandler.RegisterKeyHandler(agendaKeyHashProvider, PortableKeys.Up, PortableKeys.None, SchedulerCommandId.AgendaViewSelectPrevAppointment);
			
			SchedulerKeyHashProvider yearViewKeyHashProvider = new SchedulerKeyHashProvider(SchedulerViewType.Year, SchedulerGroupType.None);
			keyboardHandler.RegisterKeyHandler(yearViewKeyHashProvider, PortableKeys.Left, PortableKeys.None, SchedulerCommandId.YearViewMovePrevDay);
			keyboardHandler.RegisterKeyHandler(yearViewKeyHashProvider, PortableKeys.Right, PortableKeys.None, SchedulerCommandId.YearViewMoveNextDay);
			keyboardHandler.RegisterKeyHandler(yearViewKeyHashProvider, PortableKeys.Up, PortableKeys.None, SchedulerCommandId.YearViewMoveUp);
			keyboardHandler.RegisterKeyHandler(yearViewKeyHashProvider, PortableKeys.Down, PortableKeys.None, SchedulerCommandId.YearViewMoveDown);
			// In Year view, Shift with an arrow maps to the Extend variant of the same plain move.
			keyboardHandler.RegisterKeyHandler(yearViewKeyHashProvider, PortableKeys.Left, PortableKeys.Shift, SchedulerCommandId.YearViewExtendMovePrevDay);
			keyboardHandler.RegisterKeyHandler(yearViewKeyHashProvider, PortableKeys.Right, PortableKeys.Shift, SchedulerCommandId.YearViewExtendMoveNextDay);
			keyboardHandler.RegisterKeyHandler(yearViewKeyHashProvider, PortableKeys.Up, PortableKeys.Shift, SchedulerCommandId.YearViewExtendMoveUp);
			keyboardHandler.RegisterKeyHandler(yearViewKeyHashProvider, PortableKeys.Down, PortableKeys.Shift, SchedulerCommandId.YearViewExtendMoveDown);
		}

		protected internal override void OnOptionsViewChanged(object sender, BaseOptionChangedEventArgs e) {
			// Subscribers are notified before the change actions are calculated and applied.
			RaiseOptionsViewChanged(sender, e);
			ChangeActions changeActions = ChangeActionsCalculator.CalculateChangeActions(SchedulerControlChangeType.OptionsView);
			// Changing ResourceDisplayStyle also requires the group header size to be
			// recalculated, in addition to the standard OptionsView actions.
			if (e.Name == "ResourceDisplayStyle")
				changeActions |= ChangeActions.UpdateGroupHeaderSize;
			ApplyChangesCore(SchedulerControlChangeType.OptionsView, changeActions);
		}

		protected internal override object XtraCreateResourceColorSchemasItem(XtraItemEventArgs e) {
			return new SchedulerColorSchema();
		}

		protected internal override void OnOptionsBehaviorChanged(object sender, BaseOptionChangedEventArgs e) {
			// Unlike OnOptionsViewChanged, this one leaves the applying of changes to the base
			// implementation, which runs after the event is raised.
			RaiseOptionsBehaviorChanged(sender, e);
			base.OnOptionsBehaviorChanged(sender, e);
		}

		/// <summary>
		/// Drag-and-drop notifications are passed straight to the owning SchedulerControl, which
		/// raises the public events.
		/// </summary>
		protected internal override void RaiseAppointmentsDrag(List<AppointmentDragInfo> primaryInfos, List<AppointmentDragInfo> additionalInfos, IDataObject dataObject) {
			(Owner as SchedulerControl).RaiseAppointmentsDrag(primaryInfos, additionalInfos, dataObject);
		}

		protected internal override void RaiseAppointmentsDrop(List<AppointmentDragInfo> primaryInfos, List<AppointmentDragInfo> additionalInfos, IDataObject dataObject) {
			(Owner as SchedulerControl).RaiseAppointmentsDrop(primaryInfos, additionalInfos, dataObject);
		}

		protected internal override void RaiseAppointmentDropComplete(System.Collections.Generic.IList<Appointment> appointments) {
			(Owner as SchedulerControl).RaiseAppointmentDropComplete(appointments);
		}

		protected override object CreateSchedulerCommandFactoryService() {
			return new WinSchedulerCommandFactoryService(this);
		}

		protected override void MarkViewInfoCalculated() {
			// ViewInfo lives on the WinForms view wrapper stored in ActiveView.Owner; when there
			// is no such wrapper, there is nothing to mark valid.
			SchedulerViewInfoBase viewInfo = (ActiveView.Owner as SchedulerViewBase)?.ViewInfo;
			if (viewInfo == null)
				return;
			viewInfo.IsValid = true;
		}

		protected override ISchedulerColorSchemaCollection<SchedulerColorSchemaBase> CreateResourceColorSchemaCollection() {
			return new SchedulerColorSchemaCollection();
		}

		protected override ICollectionChangedListener CreateResourceColorSchemaChangedListener() {
			return new ResourceColorSchemasChangedListener(ResourceColorSchemas);
		}

		protected override void InternalBeforeApplyChanges(List<SchedulerControlChangeType> changeTypes, ChangeActions actions) {
			// The WinForms view receives the pending change types before the base pre-apply step
			// runs.
			SchedulerViewBase winView = ActiveView.Owner as SchedulerViewBase;
			if (winView != null)
				winView.BeforeApplyChanges(changeTypes);
			base.InternalBeforeApplyChanges(changeTypes, actions);
		}

		protected override void Dispose(bool disposing) {
			// Cancels work tied to the active view's ViewInfo token before the base disposal runs;
			// a missing view or ViewInfo is skipped.
			if (ActiveView != null) {
				SchedulerViewBase winView = ActiveView.Owner as SchedulerViewBase;
				if (winView?.ViewInfo != null) {
					winView.ViewInfo.CancellationToken.Cancel();
				}
			}
			base.Dispose(disposing);
		}

		protected override SchedulerControlChangeManager CreateChangeManager(List<SchedulerControlChangeType> changeTypes, ChangeActions actions) {
			// A WinForms owner gets the WinForms change manager; any other owner falls back to the
			// base one.
			SchedulerControl schedulerControl = Owner as SchedulerControl;
			if (schedulerControl != null)
				return new WinSchedulerControlChangeManager(schedulerControl, changeTypes, actions);
			return base.CreateChangeManager(changeTypes, actions);
		}

		void RaiseOptionsBehaviorChanged(object sender, BaseOptionChangedEventArgs e) {
			if (OptionsBehaviorChanged == null)
				return;
			OptionsBehaviorChanged(sender, e);
		}
		void RaiseOptionsViewChanged(object sender, BaseOptionChangedEventArgs e) {
			if (OptionsViewChanged == null)
				return;
			OptionsViewChanged(sender, e);
		}

		protected internal override void UpdateTimeMarkerVisibilityFromOptionBehavior() {
			base.UpdateTimeMarkerVisibilityFromOptionBehavior();
			SchedulerControl schedulerControl = this.Owner as SchedulerControl;
			if (schedulerControl == null)
				return;
			// All four time-scale views receive the same visibility, mapped from
			// OptionsBehavior.ShowCurrentTime; for example, Auto becomes TodayView for each of
			// them.
			schedulerControl.DayView.TimeIndicatorDisplayOptions.Visibility = ConvertToTimeIndicatorVisibility(OptionsBehavior.ShowCurrentTime);
			schedulerControl.WorkWeekView.TimeIndicatorDisplayOptions.Visibility = ConvertToTimeIndicatorVisibility(OptionsBehavior.ShowCurrentTime);
			schedulerControl.FullWeekView.TimeIndicatorDisplayOptions.Visibility = ConvertToTimeIndicatorVisibility(OptionsBehavior.ShowCurrentTime);
			schedulerControl.TimelineView.TimeIndicatorDisplayOptions.Visibility = ConvertToTimeIndicatorVisibility(OptionsBehavior.ShowCurrentTime);
		}
		protected internal override void SubscribeStorageEvents() {
			base.SubscribeStorageEvents();

			// Only a SchedulerDataStorage exposes AppointmentsChanged, so other storage types get
			// no subscription; UnsubscribeStorageEvents applies the same check.
			SchedulerDataStorage storage = this.Storage as SchedulerDataStorage;
			if (storage == null)
				return;
			storage.AppointmentsChanged += new PersistentObjectsEventHandler(OnStorageAppointmentsChanged);
		}
		protected internal override void UnsubscribeStorageEvents() {
			base.UnsubscribeStorageEvents();

			SchedulerDataStorage storage = this.Storage as SchedulerDataStorage;
			if (storage == null)
				return;
			// Removing a newly created delegate works because delegates compare equal by target
			// and method, which matches the one added in SubscribeStorageEvents.
			storage.AppointmentsChanged -= new PersistentObjectsEventHandler(OnStorageAppointmentsChanged);
		}

		protected override void AddNavigationService() {
			AddService(typeof(IResourceNavigationService), new WinResourceNavigationService(this));
		}

		void OnStorageAppointmentsChanged(object sender, PersistentObjectsEventArgs e) {
			SchedulerControl schedulerControl = this.Owner as SchedulerControl;
			if (schedulerControl == null)
				return;

			// The changed objects are copied into an appointment collection for the selection
			// controller; the foreach casts each entry of e.Objects to Appointment.
			AppointmentBaseCollection appointments = new AppointmentBaseCollection(DXCollectionUniquenessProviderType.MaximizePerformance);
			foreach (Appointment apt in e.Objects)
				appointments.Add(apt);
			schedulerControl.AppointmentSelectionController.OnAppointmentsChanged(appointments);
		}

		TimeIndicatorVisibility ConvertToTimeIndicatorVisibility(CurrentTimeVisibility visibility) {
			// Auto maps to TodayView, Always maps to Always, and every other value maps to Never.
			switch (visibility) {
				case CurrentTimeVisibility.Auto:
					return TimeIndicatorVisibility.TodayView;
				case CurrentTimeVisibility.Always:
					return TimeIndicatorVisibility.Always;
				default:
					return TimeIndicatorVisibility.Never;
			}
		}

		protected override void UnregisterClientControl() {
			base.UnregisterClientControl();
			// Suspensions this control started itself (its total SuspendUpdateCount minus those
			// forwarded from peers) were mirrored onto peers, so one EndUpdate round goes to peers
			// for each one still open. Example: a count of 3 with 1 forwarded suspension gives 2
			// rounds.
			int leftLockCount = ((IBatchUpdateable)this).BatchUpdateHelper.SuspendUpdateCount - ((IStorageVisualClient)this).SecondaryActiveBatchUpdateCount;
			while (leftLockCount > 0) {
				leftLockCount--;
				ForwardBatchUpdatableActionToOtherVisualClient((x) => {
					x.EndUpdate();
					IStorageVisualClient visualClient = x;
					if (visualClient.SecondaryActiveBatchUpdateCount > 0)
						visualClient.SecondaryActiveBatchUpdateCount--;
				});
			}
		}

		void ForwardBatchUpdatableActionToOtherVisualClient(Action<WinFormsInnerSchedulerControl> batchUpdatableAction) {
			// The forwarding body runs only through this control's locker, so the instance that is
			// forwarding is not re-entered.
			ForwardBatchUpdatableActionLock.DoLockedActionIfNotLocked(() => {
				var storage = Storage as IInternalSchedulerStorageBase;
				if (storage != null) {
					// Peers are the other WinForms inner controls on the same storage that are not
					// locked; ToList fixes this set before the locking below changes IsLocked.
					var otherInnerControlsToLock = storage.GetClientControls().OfType<WinFormsInnerSchedulerControl>()
						.Where(x => x != this && !x.ForwardBatchUpdatableActionLock.IsLocked).ToList();
					if (otherInnerControlsToLock.Count == 0)
						return;

					// All targets are locked first, so while one target runs the action,
					// forwarding triggered by its own update call filters out the rest as locked.
					foreach (WinFormsInnerSchedulerControl otherInnerControl in otherInnerControlsToLock)
						otherInnerControl.ForwardBatchUpdatableActionLock.Lock();
					foreach (WinFormsInnerSchedulerControl otherInnerControl in otherInnerControlsToLock) {
						// Each target is unlocked only around its own action and then relocked, so
						// forwarding started by later targets skips it as well.
						otherInnerControl.ForwardBatchUpdatableActionLock.Unlock();
						batchUpdatableAction(otherInnerControl);
						otherInnerControl.ForwardBatchUpdatableActionLock.Lock();
					}
					// All targets are released together only after every target has run the
					// action.
					foreach (WinFormsInnerSchedulerControl otherInnerControl in otherInnerControlsToLock)
						otherInnerControl.ForwardBatchUpdatableActionLock.Unlock();
				}
			});
		}

		internal event BaseOptionChangedEventHandler OptionsBehaviorChanged;
		internal event BaseOptionChangedEventHandler OptionsViewChanged;
	}
	public class NormalKeyboardHandler : NormalKeyboardHandlerBase {
		/// <summary>
		/// Casts InnerView.Owner to SchedulerViewBase; Control, InnerControl and the command target
		/// are all reached through this view.
		/// </summary>
		public SchedulerViewBase View {
			get { return (SchedulerViewBase)InnerView.Owner; }
		}
		protected internal SchedulerControl Control {
			get { return View.Control; }
		}
		protected internal override InnerSchedulerControl InnerControl {
			get { return Control.InnerControl; }
		}
		protected internal override ISchedulerCommandTarget ISchedulerCommandTarget {
			get { return Control; }
		}
		
		public override Command GetKeyHandler(PortableKeys keyData) {
			// In right-to-left layouts Left and Right are swapped before lookup, so the registered
			// arrow commands follow the visual direction.
			if(Control.IsRightToLeft)
				keyData = SwapKeysForRightToLeft(keyData);
			return base.GetKeyHandler(keyData);
		}
		protected virtual PortableKeys SwapKeysForRightToLeft(PortableKeys keyData) {
			int key = (int)keyData;
			// The low 16 bits hold the key code; any bits above them, such as modifier flags, are
			// carried through unchanged.
			int keyCode = key & 0xFFFF;
			int swapFromRight = (int)PortableKeys.Right;
			int swapFromLeft = (int)PortableKeys.Left;
			if(keyCode == swapFromRight) {
				// Since the key code equals Right's value, which fits in 16 bits, XOR clears it
				// and OR sets Left's; for example, Shift+Right becomes Shift+Left.
				return (PortableKeys)((key ^ swapFromRight) | swapFromLeft);
			} else if(keyCode == swapFromLeft) {
				return (PortableKeys)((key ^ swapFromLeft) | swapFromRight);
			}
			// Keys other than Left and Right are returned unchanged.
			return keyData;
		}
	}
}
