/*
 * Edits one schedule, stored as a flat DataRow, in a dialog. The constructor turns the row's
 * columns into a Schedule for the ScheduleControl, picking one-time, daily, weekly or monthly by
 * TYPE. OK writes the control's schedule and description back into the same row, and Cancel closes
 * through its DialogResult without touching it. Reading and writing share one column layout, so a
 * change to either side must be matched in the other.
 */
using Infragistics.Win.Misc;
using Allabex.Core.WinViews.Controls;
using Allabex.Core.ResourceProvider;
using Allabex.Core.WinViews.Utils;
using Allabex.Utilities;
using Allabex.WorkScheduler;
using System;
using System.Data;
using System.Windows.Forms;

namespace Allabex.Smeta.WinViews.UI.News
{
    public class NewsEditScheduleViewUI : Form
    {
        private System.ComponentModel.IContainer components;
        private ScheduleControl ScheduleControl;
        public DataRow ScheduleEditRow;
        private KSPanel PanelSelectable;
        private UltraButton ButtonCancel;
        private UltraButton ButtonOK;

        /// <summary>
        /// The caller's row is kept by reference and edited in place. InitializeComponent must run
        /// first because it creates the ScheduleControl that receives the built schedule.
        /// </summary>
        public NewsEditScheduleViewUI(DataRow row)
        {
            Icon = ResourceProvider.LoadImage("methods", (string)null).ToIcon();
            InitializeComponent();
            ScheduleEditRow = row;
            ScheduleControl.Schedule = ConfigureSchedule();
        }

        private void ButtonOK_Click(object sender, EventArgs e)
        {
            // This is the only path that writes to the row, and it does so before Close, so the
            // row is already updated when the caller sees OK.
            DialogResult = DialogResult.OK;
            ScheduleGetChange(ScheduleControl);
            this.Close();
        }

        /// <summary>
        /// TYPE 0 needs only START_DATE. For types 1 to 3, the shared daily frequency, date range
        /// and COUNT period are read first, then the type-specific columns. Any other TYPE falls
        /// through the switch and returns null.
        /// </summary>
        private Schedule ConfigureSchedule()
        {
            var scheduleType = (byte)ScheduleEditRow["TYPE"];
            if (scheduleType == 0)
            {
                return new OneTimeSchedule((DateTime)ScheduleEditRow["START_DATE"]);
            }

            Schedule schedule = null;

            // A DAY_PERIOD of 0 means one run a day at DAY_START_TIME. Otherwise the schedule
            // repeats every DAY_PERIOD units of DAY_PERIOD_UNIT between the start and end times,
            // and only the time part of those columns is used.
            var dailyFrequency = (int)ScheduleEditRow["DAY_PERIOD"] == 0
                ? new DailyFrequency(((DateTime)ScheduleEditRow["DAY_START_TIME"]).TimeOfDay)
                : new DailyFrequency((int)ScheduleEditRow["DAY_PERIOD"], (DailyFrequency.TimeUnit)(byte)ScheduleEditRow["DAY_PERIOD_UNIT"],
                ((DateTime)ScheduleEditRow["DAY_START_TIME"]).TimeOfDay, ((DateTime)ScheduleEditRow["DAY_END_TIME"]).TimeOfDay);

            var startDate = ((DateTime)ScheduleEditRow["START_DATE"]).Date;
            // A null, DBNull or empty END_DATE becomes DateTime.MaxValue.
            var endDate = Allabex.Utilities.Utils.IsNullOrDBNullOrEmpty(ScheduleEditRow["END_DATE"]) ? DateTime.MaxValue : ((DateTime)ScheduleEditRow["END_DATE"]).Date;

            var count = (int)ScheduleEditRow["COUNT"];
            switch (scheduleType)
            {
                case 1:
                    schedule = new DailySchedule(count, dailyFrequency, startDate, endDate);
                    break;
                case 2:
                    schedule = new WeeklySchedule(count, (WeeklySchedule.DaysOfWeekEnum)(int)ScheduleEditRow["DAY_OF_WEEK"], dailyFrequency, startDate, endDate);
                    break;
                case 3:
                    // A present, non-zero MONTH_DAY selects a fixed day, e.g. 15 for the 15th. A 0
                    // or missing value uses the week order and day kind instead.
                    var dayOfMonth = (!Allabex.Utilities.Utils.IsNullOrDBNullOrEmpty(ScheduleEditRow["MONTH_DAY"])) && ((byte)ScheduleEditRow["MONTH_DAY"] != 0)
                        ? new DayOfMonth((int)(byte)ScheduleEditRow["MONTH_DAY"])
                        : new DayOfMonth((DayOfMonth.DayOrderEnum)(byte)ScheduleEditRow["MONTH_WEEK"],
                            (DayOfMonth.DayKindEnum)(int)ScheduleEditRow["MONTH_WEEK_DAY"]);

                    schedule = new MonthlySchedule(count, dayOfMonth, dailyFrequency, startDate, endDate);
                    break;
            }
            return schedule;
        }

        /// <summary>
        /// A one-time schedule writes only TYPE and START_DATE and leaves the recurring columns as
        /// they were. DESCRIPTION is written in every case.
        /// </summary>
        private void ScheduleGetChange(ScheduleControl scheduleControl)
        {
            var schedule = scheduleControl.Schedule;
            switch (schedule.ScheduleType)
            {
                case ScheduleType.OneTime:
                    ScheduleEditRow["TYPE"] = 0;
                    ScheduleEditRow["START_DATE"] = ((OneTimeSchedule)schedule).OneTime;
                    break;

                case ScheduleType.Recurring:
                    var recurring = (RecurringSchedule)schedule;

                    ScheduleEditRow["COUNT"] = recurring.Period;
                    ScheduleEditRow["START_DATE"] = recurring.StartDate;
                    // An open-ended schedule stores END_DATE as null, which ConfigureSchedule
                    // reads back as no end.
                    ScheduleEditRow["END_DATE"] = recurring.EndDate != DateTime.MaxValue ? (object)recurring.EndDate : DBNull.Value;

                    ScheduleEditRow["DAY_PERIOD"] = recurring.DailyFrequency.Quantity;
                    ScheduleEditRow["DAY_PERIOD_UNIT"] = (int)recurring.DailyFrequency.Unit;
                    // The time columns hold the start date plus the time of day, e.g. a 09:30
                    // start is stored as the start date at 09:30, and ConfigureSchedule reads back
                    // only 09:30.
                    ScheduleEditRow["DAY_START_TIME"] = recurring.StartDate.Date.Add(recurring.DailyFrequency.StartTime);
                    ScheduleEditRow["DAY_END_TIME"] = recurring.StartDate.Date.Add(recurring.DailyFrequency.EndTime);

                    switch (recurring.Occurs)
                    {
                        case RecurringSchedule.FrequencyUnit.Daily:
                            ScheduleEditRow["TYPE"] = 1;
                            break;
                        case RecurringSchedule.FrequencyUnit.Weekly:
                            ScheduleEditRow["TYPE"] = 2;
                            var weekly = (WeeklySchedule)recurring;
                            ScheduleEditRow["DAY_OF_WEEK"] = weekly.DaysOfWeek;
                            break;
                        case RecurringSchedule.FrequencyUnit.Monthly:
                            ScheduleEditRow["TYPE"] = 3;
                            // 0 marks the week-order mode, which is how ConfigureSchedule tells
                            // the modes apart. MONTH_WEEK and MONTH_WEEK_DAY are written in both
                            // modes.
                            ScheduleEditRow["MONTH_DAY"] = (((MonthlySchedule)recurring).DayOfMonth.DayMode == DayOfMonth.DayModeEnum.MonthDay)
                                ? ((MonthlySchedule)recurring).DayOfMonth.NumberOfDay : 0;
                            ScheduleEditRow["MONTH_WEEK"] = (int)((MonthlySchedule)recurring).DayOfMonth.DayOrder;
                            ScheduleEditRow["MONTH_WEEK_DAY"] = (int)((MonthlySchedule)recurring).DayOfMonth.DayKind;
                            break;
                    }
                    break;
            }
            ScheduleEditRow["DESCRIPTION"] = scheduleControl.Description;
        }

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The ScheduleControl fills the form above a bottom panel holding OK and Cancel. Only OK
        /// has a Click handler.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(NewsEditScheduleViewUI));
            ScheduleControl = new Allabex.Core.WinViews.Controls.ScheduleControl();
            PanelSelectable = new Allabex.Core.WinViews.Controls.KSPanel();
            ButtonCancel = new Infragistics.Win.Misc.UltraButton();
            ButtonOK = new Infragistics.Win.Misc.UltraButton();
            PanelSelectable.SuspendLayout();
            this.SuspendLayout();
            // 
            // ScheduleControl
            // 
            this.ScheduleControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ScheduleControl.Location = new System.Drawing.Point(0, 0);
            this.ScheduleControl.Name = "ScheduleControl";
            this.ScheduleControl.Size = new System.Drawing.Size(666, 526);
            this.ScheduleControl.TabIndex = 0;
            // 
            // PanelSelectable
            // 
            this.PanelSelectable.AutoScroll = false;
            this.PanelSelectable.Controls.Add(ButtonCancel);
            this.PanelSelectable.Controls.Add(ButtonOK);
            this.PanelSelectable.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.PanelSelectable.Location = new System.Drawing.Point(0, 526);
            this.PanelSelectable.Name = "PanelSelectable";
            this.PanelSelectable.Size = new System.Drawing.Size(666, 31);
            this.PanelSelectable.TabIndex = 2;
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonCancel.Location = new System.Drawing.Point(588, 5);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.ShowFocusRect = false;
            this.ButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.ButtonCancel.TabIndex = 7;
            this.ButtonCancel.Text = "Отмена";
            // 
            // ButtonOK
            // 
            this.ButtonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonOK.Location = new System.Drawing.Point(507, 5);
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.ShowFocusRect = false;
            this.ButtonOK.Size = new System.Drawing.Size(75, 23);
            this.ButtonOK.TabIndex = 6;
            this.ButtonOK.Text = "ОК";
            this.ButtonOK.Click += new System.EventHandler(this.ButtonOK_Click);
            // 
            // NewsEditScheduleViewUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(666, 557);
            this.Controls.Add(this.ScheduleControl);
            this.Controls.Add(this.PanelSelectable);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "NewsEditScheduleViewUI";
            this.Text = "Расписание";
            PanelSelectable.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
