/*
 * Supplies a touch-style drop-down for a time-span editor by reusing the time-edit touch calendar
 * with a time-span handler. The handler made in CreateHandler does the value work: the selected
 * date and the time span read from the pick containers both come from it. The owning form and
 * editor are reached through the form passed to the constructor, and the interface members let the
 * drop-down form query size and value without knowing this type.
 */
using System;
using System.Drawing;
using CYMENEX;
using CYMENEX.XtraEditors.Popups;
using CYMENEX.Data.Desktop;
using CYMENEX.Data;
using CYMENEX.XtraEditors.Container;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.Gallery;
using CYMENEX.XtraEditors.Renders;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.XtraEditors.Popup;

namespace CYMENEX.XtraEditors.Popup
{
    public class DefaultTimeSpanDropDownControl : TimeEditTouchCalendar, ITimeSpanDropDownControl
    {
        public DefaultTimeSpanDropDownControl(TouchPopupTimeEditForm form)
            : base(form)
        {
        }

        /// <summary>
        /// The cast throws InvalidCastException unless the form given to the constructor is really
        /// a TimeSpanEditDropDownForm.
        /// </summary>
        public new TimeSpanEditDropDownForm Form
        {
            get { return ((TimeSpanEditDropDownForm) base.Form); }
        }

        public new RepositoryItemTimeSpanEdit Properties
        {
            get { return this.TimeSpanEdit.Properties; }
        }

        /// <summary>
        /// Returns null when no form is attached, so callers of this property must check before
        /// use.
        /// </summary>
        protected internal TimeSpanEdit TimeSpanEdit
        {
            get
            {
                if (Form == null)
                    return null;
                return Form.TimeSpanEdit;
            }
        }

        protected override TouchCalendarHandler CreateHandler()
        {
            return new TimeSpanEditTouchCalendarHandler(this);
        }


        /// <summary>
        /// The cast relies on Handler being the TimeSpanEditTouchCalendarHandler built by
        /// CreateHandler.
        /// </summary>
        protected internal TimeSpan GetTimeSpanFromContainer()
        {
            return ((TimeSpanEditTouchCalendarHandler) Handler).GetTimeSpanFromContainer();
        }

        #region Implementation of ITimeSpanDropDownControl

        /// <summary>
        /// Reads and writes go straight to the handler, so this control keeps no copy of the date.
        /// </summary>
        DateTime ITimeSpanDropDownControl.SelectedDate
        {
            get { return Handler.SelectedDate; }
            set { Handler.SelectedDate = value; }
        }

        Size ITimeSpanDropDownControl.GetSize()
        {
            return this.CalcBestSize();
        }

        /// <summary>
        /// Always false, so the drop-down keeps the size from GetSize.
        /// </summary>
        bool ITimeSpanDropDownControl.AllowSizing
        {
            get { return false; }
        }

        #endregion
    }
}
