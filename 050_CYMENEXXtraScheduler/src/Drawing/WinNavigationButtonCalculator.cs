/*
 * Works out, for each resource, whether the previous and next appointment navigation buttons show
 * and which appointment intervals they jump to. CalculatePreliminary builds a quick list without
 * looking at appointments, reusing any earlier result per resource. Calculate then refines that
 * same collection in place from the visible appointments and returns it. Both return early when
 * the base calculator says buttons cannot show, and Calculate stops on cancellation, leaving the
 * pairs it has not reached as they were.
 */
using System.Threading;
using CYMENEX.XtraScheduler;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.XtraScheduler.Native;

namespace CYMENEX.XtraScheduler.Drawing {
	#region WinNavigationButtonCalculator
	public class WinNavigationButtonCalculator : NavigationButtonCalculator {
		public WinNavigationButtonCalculator(SchedulerControl control, SchedulerViewInfoBase viewInfo)
			: base(control.InnerControl, control.InnerControl.ActiveView) {
			Control = control;
			ViewInfo = viewInfo;
		}		
		protected internal SchedulerControl Control { get; }
		protected internal SchedulerViewInfoBase ViewInfo { get; }
		/// <summary>
		/// Passing an empty appointment collection with Always visibility yields one criteria entry
		/// per resource without any appointment search. A resource found in prevResult keeps its
		/// intervals and visibility. A new one gets both buttons shown only when the actual
		/// visibility setting is Always, and hidden otherwise until Calculate runs.
		/// </summary>
		internal PrevNextAppointmentIntervalPairCollection CalculatePreliminary(PrevNextAppointmentIntervalPairCollection prevResult) {
			if(!CanShowNavigationButtons())
				return null;
			ResourcePredicatePairCollection criteriaResult = CreateCriteriaCalculator().Calculate(View.VisibleResources, View.FilteredResources, new AppointmentBaseCollection(), NavigationButtonVisibility.Always);
			PrevNextAppointmentIntervalPairCollection result = new PrevNextAppointmentIntervalPairCollection();
			foreach (ResourceAppointmentsPredicatePair pair in criteriaResult) {
				PrevNextAppointmentIntervalPair prevPair = prevResult?.Find((x) => x.Resource == pair.Resource);
				PrevNextAppointmentIntervalPair resultPair = new PrevNextAppointmentIntervalPair(pair.Resource, prevPair?.PrevAppointmentInterval, prevPair?.NextAppointmentInterval) {
					PrevVisible = prevPair?.PrevVisible ?? CalculateActualNavigationButtonVisibility() == NavigationButtonVisibility.Always,
					NextVisible = prevPair?.NextVisible ?? CalculateActualNavigationButtonVisibility() == NavigationButtonVisibility.Always,
				};
				result.Add(resultPair);
			}
			return result;
		}
		public override PrevNextAppointmentIntervalPairCollection Calculate(PrevNextAppointmentIntervalPairCollection preliminaryResult, CancellationToken token) {
			if(!CanShowNavigationButtons())
				return preliminaryResult;
			AppointmentBaseCollection visibleAppointments = GetVisibleAppointments();
			NavigationButtonsDataCriteriaCalculator criteriaCalculator = CreateCriteriaCalculator();
			NavigationButtonVisibility calculatedVisibility = CalculateActualNavigationButtonVisibility();
			ResourcePredicatePairCollection criteriaResult = criteriaCalculator.Calculate(View.VisibleResources, View.FilteredResources, visibleAppointments, calculatedVisibility);
			// No criteria means no resource can navigate, so every button is hidden while the
			// existing intervals are left in place.
			if (criteriaResult.Count <= 0) {
				foreach (PrevNextAppointmentIntervalPair pair in preliminaryResult) {
					if (token.IsCancellationRequested)
						break;
					pair.PrevVisible = false;
					pair.NextVisible = false;
				}
				return preliminaryResult;
			}
			PrevNextAppointmentIntervalPairCollection result = CalculatePairs(criteriaResult, token);
			if(token.IsCancellationRequested)
				return preliminaryResult;
			// Pairs are matched to the computed ones by resource. Never and Always override what
			// was found; otherwise a button shows only if an interval exists in its direction.
			// Intervals are replaced even when there is no match, so an unmatched resource ends
			// with both intervals set to null.
			foreach (PrevNextAppointmentIntervalPair pair in preliminaryResult) {
				if(token.IsCancellationRequested)
					return preliminaryResult;
				PrevNextAppointmentIntervalPair resultPair = result?.Find((x) => x.Resource == pair.Resource);
				NavigationButtonVisibility actualVisibility = CalculateActualNavigationButtonVisibility();
				if (actualVisibility == NavigationButtonVisibility.Never) {
					pair.PrevVisible = false;
					pair.NextVisible = false;
				} else if(actualVisibility == NavigationButtonVisibility.Always) {
					pair.PrevVisible = true;
					pair.NextVisible = true;
				} else {
					pair.PrevVisible = resultPair?.PrevAppointmentInterval != null;
					pair.NextVisible = resultPair?.NextAppointmentInterval != null;
				}
				pair.NextAppointmentInterval = resultPair?.NextAppointmentInterval;
				pair.PrevAppointmentInterval = resultPair?.PrevAppointmentInterval;
			}
			return preliminaryResult;
		}
		protected internal override bool CanShowNavigationButtons() {
			if(base.CanShowNavigationButtons())
				return true;
			return false;
		}		
		/// <summary>
		/// Filters every appointment in the view's layout context through the control's
		/// AppointmentChangeHelper, whereas GetAppointmentsCount below counts the unfiltered set.
		/// </summary>
		protected internal override AppointmentBaseCollection GetVisibleAppointments() {
			return Control.AppointmentChangeHelper.GetActualVisibleAppointments(ViewInfo.View.LayoutContext.GetAllAppointments());
		}
		protected internal override bool UseGroupByNoneCriteriaCalculator() {
			return ViewInfo.View.ActualGroupType == SchedulerGroupType.None;
		}
		protected override int GetAppointmentsCount() {
			return ViewInfo.View.LayoutContext.GetAllAppointments().Count;
		}
	}
	#endregion
}
