/*
 * Lets a host editor serve a TextEditController: the host supplies its editor instance, repository
 * item, controller, mask settings, bounds, and many read-only flags for painting, focus, masking
 * and null-value display. It also accepts calls that raise paint, highlight, line-height and
 * autocomplete events, report value changes, recreate the handle or show a menu.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.Data.Mask;
using CYMENEX.XtraEditors.Mask;
using CYMENEX.XtraEditors.Repository;
namespace CYMENEX.XtraEditors.TextEditController
{
    public interface ITextEditControllerOwner
    {
        BaseEdit Instance { get; }
        RepositoryItem Properties { get; }
        TextEditController EditController { get; }
        void RecreateHandle();
        void SetStyle(ControlStyles styles, bool value);
        void RaisePaintEvent(PaintEventArgs e);
        /// <summary>
        /// Raises the event args for subscribers of PaintEx, which is declared further down in this
        /// contract.
        /// </summary>
        void RaisePaintExEvent(TextEditPaintExEventArgs e);
        void OnControllerValueChanging(CYMENEX.XtraEditors.Controls.ChangingEventArgs e);
        /// <summary>
        /// The new value comes as a Func&lt;object&gt;, so the owner gets the value only if and
        /// when it invokes the delegate.
        /// </summary>
        void OnControllerValueChanged(Func<object> getEditValue);
        void RaiseCustomHighlightText(TextEditCustomHighlightTextEventArgs e);
        void RaiseCustomTextLineHeight(TextEditCustomTextLineHeightEventArgs e);
        void PendingEditActionPerformed();
        bool IsShowNullValuePrompt();
        bool ProcessRemoveWord();
        object QueryMaskEditValue(object maskEditValue);
        /// <summary>
        /// isUp gives the spin direction; the bool result comes from the owner.
        /// </summary>
        bool FireSpinRequest(CYMENEX.Utils.DXMouseEventArgs e, bool isUp);
        bool AllowShowNullText(object value);
        bool IsNullValue(object value);
        string GetNullValuePrompt();
        string GetValidDisplayText(object value);
        object DoFormatEditValue(object value);
        System.Drawing.Color NullValuePromptForeColor { get; }
        bool ShowMenu(Point point);
        bool RelativeControlFocused { get; }
        bool BeepOnError { get; }
        bool UseDirectXPaint { get; }
        bool HideSelection { get; }
        bool IsContextMenuVisible { get; }
        bool SuppressSelectAll { get; }
        bool AllowMouseWheel { get; }
        bool HasCustomHighlightTextSubscribers { get; }
        bool UseBackgroundSkinElement { get; }
        bool DrawBackgroundSkinElement { get; }
        bool IsNullInputAllowed { get; }
        bool UseMaskedInput { get; }
        bool UseMaskBox { get; }
        bool UseReadOnlyAppearance { get; }
        bool IsTextInputFocused { get; }
        bool IsGridFocused { get; }
        bool IsCellSelected { get; }
        TextEditAdvancedModeOptions Options { get; }
        Rectangle ErrorIconBounds { get; }
        int FocusRectThin { get; }
        Rectangle MaskBoxRect { get; }
        CharacterCasing CharacterCasing { get; }
        int MaxLength { get; }
        MaskProperties Mask { get; }
        bool UseSkinInplaceState { get; }
        bool UseSkinInplaceStateLeftEdge { get; }
        bool MakeLabelUseRegularStyleFont { get; }
        event TextEditPaintExEventHandler PaintEx;
        /// <summary>
        /// The full CYMENEX.Data.Mask prefix picks MaskManager explicitly, because both
        /// CYMENEX.Data.Mask and CYMENEX.XtraEditors.Mask are imported.
        /// </summary>
        CYMENEX.Data.Mask.MaskManager CreateMaskManager(MaskProperties mask);
        void RaiseCustomizeAutoCompleteSource(TextEditCustomizeAutoCompleteSourceEventArgs e);
        void OnUpdateMaskSettings(bool always);
    }
}
