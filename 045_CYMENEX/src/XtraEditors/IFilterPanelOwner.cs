/*
 * Describes what a filter panel needs from its host: text, appearance, look-and-feel, DPI scaling,
 * right-to-left flag, services and visual bounds, plus callbacks to invalidate a region and apply
 * filter criteria. Through its base interface the host also supplies a filter criteria display
 * style.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.Data.Filtering;
using CYMENEX.LookAndFeel;
using CYMENEX.Utils;
using CYMENEX.Utils.DPI;

namespace CYMENEX.XtraEditors {
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public interface IFilterPanelOwner : ISupportFilterCriteriaDisplayStyle {
        string Text { get; }
        AppearanceObject Appearance { get; }
        UserLookAndFeel LookAndFeel { get; }
        ScaleHelper ScaleHelper { get; }
        bool RightToLeft { get; }
        IServiceProvider ServiceProvider { get; }
        Rectangle VisualBounds { get; }
        void Invalidate(Rectangle bounds);
        void ApplyFilterCriteria(CriteriaOperator criteria);
    }
}
