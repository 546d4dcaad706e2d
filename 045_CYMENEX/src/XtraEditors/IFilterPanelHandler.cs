/*
 * Handles a filter panel's mouse input: says whether it needs the mouse, processes typed mouse
 * events and updates hover state.
 */
using System.ComponentModel;
using System.Windows.Forms;
using CYMENEX.Utils.Controls;

namespace CYMENEX.XtraEditors {
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    public interface IFilterPanelHandler {
        bool RequireMouse(MouseEventArgs args);
        bool ProcessEvent(EventType eventType, MouseEventArgs args);
        void UpdateMouseHere(MouseEventArgs args);
    }
}
