/*
 * Holds the look and behaviour settings of a flyout panel's beak popup: border colour, background
 * colour, outer-click closing, beak placement, animation and opacity. Each setter returns early
 * when the value equals the current one. Otherwise it stores the new value and calls OnChanged
 * with the old and new values. The RaiseOnChanged override then tells the owning panel through
 * OnPropertyChanged before the base event fires. The background colour is not kept here; it is
 * read from and written to the owner panel itself.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Controls;
using CYMENEX.Utils.Win;

namespace CYMENEX.Utils {
   public class BeakPanelOptions : BaseOptions {
      private FlyoutPanel owner;
      private Color borderColor;
      private bool  closeOnOuterClick;
      private BeakPanelBeakLocation beakLocation;
      private double opacity;
      private PopupToolWindowAnimation animationType;
      /// <summary>
      /// These defaults must match ShouldSerialize and Reset: empty border colour, opacity 1.0,
      /// close on outer click, the default beak location and fade animation.
      /// </summary>
      public BeakPanelOptions(FlyoutPanel owner) {
         this.owner = owner;
         this.borderColor = Color.Empty;
         this.opacity = 1.0;
         this.closeOnOuterClick = true;
         this.beakLocation = BeakPanelBeakLocation.Default;
         this.animationType = PopupToolWindowAnimation.Fade;
      }
      [Description("")]
      public virtual Color BorderColor {
         get {return borderColor;}
         set {
            if(BorderColor == value) return;
            Color prevValue = BorderColor;
            this.borderColor = value;
            OnChanged("BorderColor", prevValue, BorderColor);
         }
      }
      /// <summary>
      /// The designer uses ShouldSerializeX/ResetX pairs to decide whether to persist a colour and
      /// how to reset it, because a Color cannot be given as a DefaultValue constant.
      /// </summary>
      bool ShouldSerializeBorderColor() { return BorderColor != Color.Empty; }
      void ResetBorderColor() { BorderColor = Color.Empty; }
      [Description("")]
      public virtual Color BackColor {
         // This property reads and writes Owner.BackColor directly, so it needs a non-null owner.
         // Its value also changes whenever the owner's own BackColor changes.
         get { return Owner.BackColor; }
         set {
            if(Owner.BackColor == value) return;
            Color prevValue = Owner.BackColor;
            Owner.BackColor = value;
            OnChanged("BackColor", prevValue, Owner.BackColor);
         }
      }
      bool ShouldSerializeBackColor() { return BackColor != Color.Empty; }
      void ResetBackColor() { BackColor = Color.Empty; }
      [Description(""),
      DefaultValue(true)]
      public virtual bool CloseOnOuterClick {
         get { return closeOnOuterClick; }
         set {
            if(CloseOnOuterClick == value) return;
            bool prevValue = CloseOnOuterClick;
            this.closeOnOuterClick = value;
            OnChanged("CloseOnOuterClick", prevValue, CloseOnOuterClick);
         }
      }
      [Description(""),
      DefaultValue(BeakPanelBeakLocation.Default)]
      public virtual BeakPanelBeakLocation BeakLocation {
         get { return beakLocation; }
         set {
            if(BeakLocation == value) return;
            BeakPanelBeakLocation prevValue = BeakLocation;
            this.beakLocation = value;
            OnChanged("BeakLocation", prevValue, BeakLocation);
         }
      }
      [Description(""),
      DefaultValue(PopupToolWindowAnimation.Fade)]
      public virtual PopupToolWindowAnimation AnimationType {
         get { return animationType; }
         set {
            if(AnimationType == value) return;
            PopupToolWindowAnimation prevValue = AnimationType;
            this.animationType = value;
            OnChanged("AnimationType", prevValue, AnimationType);
         }
      }
      [Description(""),
      DefaultValue(1.0),
      TypeConverter(typeof(OpacityConverter))]
      public virtual double Opacity {
         get { return opacity; }
         set {
            // The comparison allows a 0.0001 tolerance, so setting 0.99995 while the value is 1.0
            // counts as no change and raises no event.
            if(IsEquals(Opacity, value)) return;
            double prevValue = Opacity;
            this.opacity = value;
            OnChanged("Opacity", prevValue, Opacity);
         }
      }
      protected virtual bool ShouldSerializeOpacity() {
         return !IsEquals(1.0, Opacity);
      }
      protected virtual void ResetOpacity() {
         Opacity = 1.0;
      }
      protected bool IsEquals(double x, double y) {
         return Math.Abs(x - y) < 0.0001;
      }
      /// <summary>
      /// The owner is notified first and the base change event follows; a null owner only skips the
      /// notification.
      /// </summary>
      protected override void RaiseOnChanged(BaseOptionChangedEventArgs e) {
         if(Owner != null) Owner.OnPropertyChanged();
         base.RaiseOnChanged(e);
      }
      protected FlyoutPanel Owner { get { return owner; } }
      /// <summary>
      /// Copying happens only when the source is also a BeakPanelOptions. The six setters run
      /// between BeginUpdate and EndUpdate, with EndUpdate in finally so a throwing setter still
      /// closes the update block.
      /// </summary>
      public override void Assign(BaseOptions options) {
         base.Assign(options);
         BeakPanelOptions source = options as BeakPanelOptions;
         if(source == null) return;
         BeginUpdate();
         try {
            BorderColor = source.BorderColor;
            BackColor = source.BackColor;
            CloseOnOuterClick = source.CloseOnOuterClick;
            BeakLocation = source.BeakLocation;
            AnimationType = source.AnimationType;
            Opacity = source.Opacity;
         }
         finally {
            EndUpdate();
         }
      }
      /// <summary>
      /// Returns true as soon as any property differs from the constructor defaults; for example,
      /// Opacity 0.8 returns true through ShouldSerializeOpacity.
      /// </summary>
      protected internal bool ShouldSerialize() {
         if(BorderColor != Color.Empty || BackColor != Color.Empty) return true;
         if(CloseOnOuterClick != true) return true;
         if(BeakLocation != BeakPanelBeakLocation.Default) return true;
         if(AnimationType != PopupToolWindowAnimation.Fade) return true;
         if(ShouldSerializeOpacity()) return true;
         return false;
      }
      public override void Reset() {
         // The chained assignment sets BackColor on the owner first, then sets BorderColor.
         BorderColor = BackColor = Color.Empty;
         CloseOnOuterClick = true;
         BeakLocation = BeakPanelBeakLocation.Default;
         AnimationType = PopupToolWindowAnimation.Fade;
         ResetOpacity();
      }
   }
   class ToolTipBeakPanelOptions : BeakPanelOptions {
      internal ToolTipBeakPanelOptions(ToolTipFlyoutPanel owner)
         : base(owner) {
      }
      /// <summary>
      /// This is a plain auto-property: setting it raises no change notification, and Assign, Reset
      /// and ShouldSerialize do not cover it.
      /// </summary>
      public ToolTipAnchor ToolTipAnchor { get; set; }
   }
}
