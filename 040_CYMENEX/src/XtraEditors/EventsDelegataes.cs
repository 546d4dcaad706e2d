/*
 * Declares editor enums and event handler delegates for split moving and group box drawing. Most
 * of the enums start with Default, which is therefore their zero value.
 */
using System;

namespace CYMENEX.XtraEditors {
    public delegate void BeginSplitMovingEventHandler(object sender, BeginSplitMovingEventArgs e);
    public enum ColumnAutoFilterMode { Default, Value, Text };
    public enum ColumnFilterPopupMode { Default, Excel, Classic };

    /// <summary>
    /// These flags have no explicit values, so Default is 0 and DisableFormPainterWndProcessing is
    /// 1. Implicit numbering keeps single bits only up to a third member (2); a fourth member would
    /// get 3 and overlap the first two bits.
    /// </summary>
    [Flags]
    public enum CustomBehaviorPreferences {
        Default,
        DisableFormPainterWndProcessing
    }

    public enum DateTimeCulture {
        CurrentCulture,
        CurrentUICulture
    }

    public enum DefaultRibbonControlStyle {
        Office2007,
        Office2010,
        Office2013,
        MacOffice,
        TabletOffice,
        OfficeUniversal,
        Office2019,
        Office365
    }

    public enum DragScrollThumbBeyondControlMode { Default, RestoreThumbPosition, KeepThumbAtTerminalPosition };

    public enum ExpressionEditorMode { Default, Standard, AutoComplete };
    public enum FilterCriteriaDisplayStyle { Default, Visual, Text };
    public enum FindPanelBehavior { Default, Filter, Search };
    public enum FixedPanelAlignment { Default, Near, Far };

    public enum FormBorderEffect {
        None,
        Default,
        Shadow,
        Glow
    }

    /// <summary>
    /// Numbering starts at 1, so default(FormIconType) is 0, which matches no named member.
    /// </summary>
    public enum FormIconType {
        Small = 1,
        Large = 2
    }

    public enum FormShowMode { Default, AfterInitialization };
    public delegate void GroupBoxButtonCustomDrawEventHandler(object sender, GroupBoxButtonCustomDrawEventArgs e);
    public delegate void GroupCaptionCustomDrawEventHandler(object sender, GroupCaptionCustomDrawEventArgs e);
}
