/*
 * Holds the settings for how real-time data updates are triggered and how often they may run. Each
 * setter raises OnChanged with the property name, old value and new value, but only when the
 * stored value actually changes. ResetCore writes the defaults straight into the fields, so it
 * raises no change notification of its own. The ShouldSerialize and Reset pair for RefreshMode
 * follows the component-model naming pattern that designers look for.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace CYMENEX.SyvoRia {
    [
    ComVisible(true),
    ]
    public class RealTimeDataOptions : SpreadsheetNotificationOptions {
        #region Defaults
        const RealTimeDataRefreshMode defaultRefreshMode = RealTimeDataRefreshMode.ByTimer;
        /// <summary>
        /// The interval is a plain integer with no unit stated here; 500 is also the value
        /// ResetCore restores.
        /// </summary>
        const int defaultThrottleInterval = 500;
        #endregion
        int throttleInterval;
        RealTimeDataRefreshMode refreshMode;
        public RealTimeDataOptions() {
            this.Reset();
        }
        #region Properties
        #region RefreshMode
        [
        Description("Gets or sets a value that indicates how the update of the real time data is initiated."),
        DefaultValue(RealTimeDataRefreshMode.ByTimer),
        System.ComponentModel.NotifyParentProperty(true)
        ]
        public RealTimeDataRefreshMode RefreshMode {
            get { return refreshMode; }
            set {
                // Returning early keeps OnChanged from firing when the value is assigned again
                // unchanged.
                if (refreshMode == value)
                    return;
                RealTimeDataRefreshMode oldValue = refreshMode;
                refreshMode = value;
                OnChanged("RefreshMode", oldValue, value);
            }
        }
        /// <summary>
        /// Goes through the setter, so a reset from a non-default mode raises a change
        /// notification.
        /// </summary>
        void ResetRefreshMode() {
            RefreshMode = RealTimeDataRefreshMode.ByTimer;
        }
        /// <summary>
        /// Returns true only when the mode differs from ByTimer, so the default mode is not written
        /// out.
        /// </summary>
        bool ShouldSerializeRefreshMode() {
            return RefreshMode != RealTimeDataRefreshMode.ByTimer;
        }
        #endregion
        #region ThrottleInterval
        [
        Description("Gets or sets the time interval between updates."),
        DefaultValue(500),
        System.ComponentModel.NotifyParentProperty(true)]
        public int ThrottleInterval {
            get { return throttleInterval; }
            set {
                // Values below 1 are clamped, so 0 or -5 becomes 1. The equality check runs on the
                // clamped value, so setting -5 while already at 1 raises nothing.
                int newValue = Math.Max(1, value);
                if (throttleInterval == newValue)
                    return;
                int oldValue = throttleInterval;
                throttleInterval = newValue;
                OnChanged("ThrottleInterval", oldValue, newValue);
            }
        }
        #endregion
        #endregion
        /// <summary>
        /// Assigns the fields directly, bypassing the clamp and the OnChanged calls in the setters.
        /// </summary>
        protected internal override void ResetCore() {
            this.refreshMode = RealTimeDataRefreshMode.ByTimer;
            this.throttleInterval = defaultThrottleInterval;
        }
    }
}
