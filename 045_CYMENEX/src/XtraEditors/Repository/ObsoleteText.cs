/*
 * Holds internal string constants that tell a caller which property, event or control replaces a
 * retired member, or that a member is simply obsolete. General messages come first, then style,
 * lookup, date edit and calendar ones. Because each is a const, its text is fixed at compile time
 * and can be passed as an attribute argument.
 */
using System.Linq;

namespace CYMENEX.XtraEditors.Repository {
    /// <summary>
    /// Has no access modifier, so the class is internal and visible only inside its own assembly.
    /// It has no state and no members besides these constants.
    /// </summary>
    class ObsoleteText {
        /// <summary>
        /// Unlike most messages here, this one names no replacement; it asks the caller to drop a
        /// prefix from the member path.
        /// </summary>
        internal const string SRObsoletePropertiesText = "Please remove the 'Properties.' string from the call.";
        internal const string SRObsoleteComboBox = "Use the ComboBoxEdit control instead.";
        internal const string SRObsoleteProgressBar = "Use the ProgressBarControl control instead.";
        internal const string SRObsoletePickValue = "Use the EditValue property instead.";
        internal const string SRObsoletePickImage = "Use the ImageComboBoxEdit control instead.";
        internal const string SRObsoletePickImageRepository = "Use the RepositoryItemImageComboBox component instead.";
        internal const string SRObsoletePickImageItem = "Use the ImageComboBoxItem item instead.";
        internal const string SRObsoleteButtonsBorderStyle = "Use the ButtonsStyle property instead.";
        internal const string SRObsoleteCheckEditAllowHtmlString = "Use the AllowHtmlDraw property instead.";
        /// <summary>
        /// Follows the same pattern as the Properties message: the caller removes a prefix instead
        /// of switching to a new member.
        /// </summary>
        internal const string SRObsoleteLookUpData = "Please remove the 'LookUpData.' string from the call.";
        internal const string SRObsoleteLookUpKeyValue = "Use the editor's EditValue property instead.";
        internal const string SRObsoleteLookUpKeyField = "Use the ValueMember property instead.";
        internal const string SRObsoleteLookUpDisplayField = "Use the DisplayMember property instead.";
        internal const string SRObsoleteLookUpNullString = "Use the NullText property instead.";
        /// <summary>
        /// DateOnError, CycleEditing and UseCtrlIncrement share this exact text and point to no
        /// replacement.
        /// </summary>
        internal const string SRObsoleteDateOnError = "This property is obsolete.";
        internal const string SRObsoleteCycleEditing = "This property is obsolete.";
        /// <summary>
        /// TimeFormat and HourFormat both redirect to the same EditMask property.
        /// </summary>
        internal const string SRObsoleteTimeFormat = "Use the EditMask property instead.";
        internal const string SRObsoleteHourFormat = "Use the EditMask property instead.";
        internal const string SRObsoleteImage = "Use the Image property instead.";
        internal const string SRObsoleteImageAlignment = "Use the ImageAlignment property instead.";
        internal const string SRObsoleteImageLocation = "Use the ImageLocation propery instead";
        internal const string SRObsoleteMaskData = "Use the Mask property instead.";
        internal const string SRObsoleteHotTrackItems = "Use the HotTrackItems property instead.";
        internal const string SRObsoleteDrawItem = "Use the DrawItem event instead.";
        internal const string SRObsoleteUseCtrlIncrement = "This property is obsolete.";
        internal const string SRObsoleteDefaultPopupHeight = "Use the DropDownRows property instead.";
        internal const string SRObsoletePopupStartSize = "Use the PopupFormSize property instead.";
        internal const string SRObsoleteShowAllItemCaption = "Use the SelectAllItemCaption property instead.";
        internal const string SRObsoleteShowAllItemVisible = "Use the SelectAllItemVisible property instead.";

        /// <summary>
        /// The base style control and the style controller map their Style members to the same
        /// Appearance text.
        /// </summary>
        internal const string SRBaseStyleControl_Style = "Use the Appearance property instead.";

        /// <summary>
        /// The lookup and date edit popups share their targets: header styles go to
        /// AppearanceDropDownHeader, and cell or calendar styles go to AppearanceDropDown.
        /// </summary>
        internal const string SRLookUp_PopupHeaderStyle = "Use the AppearanceDropDownHeader property instead.";
        internal const string SRLookUp_PopupCellStyle = "Use the AppearanceDropDown property instead.";
        internal const string SRStyleController_Style = "Use the Appearance property instead.";

        internal const string SRDateEdit_PopupHeaderStyle = "Use the AppearanceDropDownHeader property instead.";
        internal const string SRDateEdit_PopupCalendarStyle = "Use the AppearanceDropDown property instead.";

        /// <summary>
        /// The calendar messages redirect to CalendarAppearance or one of its sub-properties.
        /// </summary>
        internal const string SRCalendarControl_AppearanceCalendar = "Use the CalendarAppearance property instead.";
        internal const string SRCalendarControl_TodayDayCellFrameColor = "Use the CalendarAppearance.DayCellToday.BorderColor property instead.";
        internal const string SRCalendarControl_AppearanceCalendar_DayCellDisabled = "Use the CalendarAppearance.DayCellDisabled property instead.";
        /// <summary>
        /// This is the only calendar message that names two replacement properties.
        /// </summary>
        internal const string SRCalendarControl_AppearanceCalendar_CalendarHeader = "Use the CalendarAppearance.CalendarHeader and CalendarAppearance.Header property instead.";
        internal const string SRCalendarControl_AppearanceCalendar_WeekNumber = "Use the CalendarAppearance.WeekNumber property instead.";
        /// <summary>
        /// This message names an event rather than a property.
        /// </summary>
        internal const string SRCalendarControl_EditValueChanged = "Use the EditValueChanged event instead.";
    }
}
