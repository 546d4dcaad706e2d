/*
 * Event argument types for a flyout panel: one plain type with no data, and one base type that
 * carries the PeekFormButton involved. The click, checked and unchecked variants derive from that
 * base without adding members.
 */
using System;
using System.Windows.Forms;
using CYMENEX.Utils.Controls;

namespace CYMENEX.Utils {
   public class FlyoutPanelEventArgs : EventArgs {
      public FlyoutPanelEventArgs() { }
   }
   public class FlyoutPanelButtonEventArgsBase : EventArgs {
      /// <summary>
      /// The field is read-only, so every handler sees the button passed at construction.
      /// </summary>
      private readonly PeekFormButton button;
      public FlyoutPanelButtonEventArgsBase(PeekFormButton button) {
         this.button = button;
      }
      public PeekFormButton Button {
         get { return button; }
      }
   }
   public class FlyoutPanelButtonClickEventArgs : FlyoutPanelButtonEventArgsBase {
      public FlyoutPanelButtonClickEventArgs(PeekFormButton button) : base(button) { }
   }
   public class FlyoutPanelButtonCheckedEventArgs : FlyoutPanelButtonEventArgsBase {
      public FlyoutPanelButtonCheckedEventArgs(PeekFormButton button) : base(button) { }
   }
   public class FlyoutPanelButtonUncheckedEventArgs : FlyoutPanelButtonEventArgsBase {
      public FlyoutPanelButtonUncheckedEventArgs(PeekFormButton button) : base(button) { }
   }
}
