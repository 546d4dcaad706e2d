/*
 * Computes and animates a progress bar's state. Setting EditValue either converts the value at
 * once into a position and a 0–1 percentage, or, when value-change animation is allowed, queues a
 * value animation that starts from the current animated value. Flow animation runs as an
 * owner-drawn, endless animated item while the editor is enabled, outside design mode and short of
 * full. UpdateProgressInfo passes these settings into the paint arguments.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Security.Permissions;
using System.Windows.Forms;
using CYMENEX.Skins;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Drawing.Animation;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.Registrator;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.Utils;
namespace CYMENEX.XtraEditors.ViewInfo {
	public class ProgressBarViewInfo : ProgressBarBaseViewInfo, IAnimatedItem, ISupportXtraAnimation {
		public ProgressBarViewInfo(RepositoryItem item) : base(item) { }
		 int IAnimatedItem.AnimationInterval { get { return IAnimatedItemAnimationInterval; } }
		 int[] IAnimatedItem.AnimationIntervals { get { return null; } }
		 Rectangle IAnimatedItem.AnimationBounds { get { return ProgressBounds; } }
		 int IAnimatedItem.GetAnimationInterval(int frameIndex) {
            return IAnimatedItemAnimationInterval;
		}
		const int IAnimatedItemAnimationInterval = 25;
		bool IAnimatedItem.IsAnimated { get { return ShouldAnimateItem(); } }
		int IAnimatedItem.FramesCount {
			// An endless frame count keeps flow animation running until it is stopped; zero frames
			// means nothing to animate.
			get { if(ShouldAnimateItem()) return int.MaxValue; return 0; }
		}
		protected override void CalcClientRect(Rectangle bounds) {
			// Only horizontal bars drawn inplace in a grid are inset by the progress chunk skin's
			// InplacePadding at the current DPI scale; with Left and Top 2 and Width and Height 4,
			// a 100x20 cell becomes 96x16 at offset (2,2).
			if (InplaceType == CYMENEX.XtraEditors.Controls.InplaceType.Grid && Item.ProgressKind == ProgressKind.Horizontal)
			{
				SkinElement element = EditorsSkins.GetSkin(LookAndFeel)[EditorsSkins.SkinProgressChunk];
				using(SafeForcedSkinElementDpiChange.Create(element, GetScaleDpi(), false))
				{
					SkinPaddingEdges margins = element.Properties.GetPadding("InplacePadding", SkinPaddingEdges.Empty);
					bounds.X += margins.Left;
					bounds.Y += margins.Top;
					bounds.Width -= margins.Width;
					bounds.Height -= margins.Height;
				}
			}
			base.CalcClientRect(bounds);
		}
		void IAnimatedItem.UpdateAnimation(BaseAnimationInfo info) { }
        AnimationType IAnimatedItem.AnimationType { get { return AnimationType.OwnerDraw; } }
		object IAnimatedItem.Owner { get { return OwnerEdit; } }
		void IAnimatedItem.OnStop() {
			animated = false;
			if (ProgressInfo != null)
				ProgressInfo.FlowAnimationEnabled = ShouldAnimateItem();

		}
		void IAnimatedItem.OnStart() {
			animated = true;
			if (ProgressInfo != null)
				ProgressInfo.FlowAnimationEnabled = ShouldAnimateItem();
		}
		bool animated;
		/// <summary>
		/// Flow animation stops for a disabled owner editor, in design mode, when the item turns it
		/// off, and once Percents is exactly 1.
		/// </summary>
		protected virtual bool ShouldAnimateItem() {
			if((OwnerEdit != null && !OwnerEdit.Enabled) || Item.IsDesignMode) return false;
			if(!Item.FlowAnimationEnabled) return false;
			if(Percents == 1f) return false;
			return true;
		}
		protected override void Assign(BaseControlViewInfo info) {
			base.Assign(info);
			ProgressBarViewInfo pinfo = info as ProgressBarViewInfo;
			if(pinfo == null) return;
			this.percents = pinfo.percents;
			this.position = pinfo.position;
			this.animated = pinfo.animated;
		}
		public override void Reset() {
			// Position and percentage return to zero; the animated flag is kept.
			base.Reset();
			this.position = 0;
			this.percents = 0f;
		}
		public override void Clear() {
			base.Clear();
		}
		int position = 0;
		public virtual int Position { get { return position; } }
		float percents = 0f;
		public virtual float Percents { get { return percents; } }
		public int GetPercents() {
			return Item.GetIntPercents(Percents);
		}
		protected override void UpdateDisplayText() {
			this.fDisplayText = Item.GetProgressDisplayText(Format, EditValue);
		}
		protected internal override void UpdateProgressInfo(ProgressBarObjectInfoArgs info) {
			base.UpdateProgressInfo(info);
			info.Percent = Percents;
			info.FlowAnimationSpeed = this.Item.FlowAnimationDuration;
			info.FlowAnimationDelay = this.Item.FlowAnimationDelay;
			info.InDesign = Item.IsDesignMode;
			info.SequenceSource = Item.SequenceSource;
			// Without an owner editor, flow animation runs only after OnStart has set the animated
			// flag.
			if(!ShouldAnimateItem() || (OwnerEdit == null && !animated)) { info.FlowAnimationEnabled = false; return; }
			info.FlowAnimationEnabled = true;
		}
		new public RepositoryItemProgressBar Item { get { return base.Item as RepositoryItemProgressBar; } }
		public override object GenerateStartEditValue() {
			// Next excludes its bound, so Minimum 10 and Maximum 20 give 10 to 19; equal bounds
			// give Minimum.
			return Item.Minimum + CYMENEX.Data.Utils.NonCryptographicRandom.System.Next(Item.Maximum - Item.Minimum);
		}
		public override object EditValue { 
			get { return base.EditValue; }
			set {
				// Equal values are ignored, so no change handling or animation runs.
				if(object.Equals(EditValue, value)) return;
				PrevEditValue = EditValue;
				fEditValue = value;
				OnEditValueChanged(PrevEditValue);
			}
		}
		protected virtual void OnEditValueChanged(object prevValue) { OnEditValueChanged(); }
		protected override bool SupportValueChangeAnimation {
			get {
				var owner = (this as ISupportXtraAnimation).OwnerControl;
				return SupportValueChangeAnimationCore(owner, Item.AllowAnimationOnValueChanged, false);
			}
		}
        protected override void AnimateValueChanged(object prev, object curr) {
			int prevPosition = Item.ConvertValue(prev);
			int currPosition = Item.ConvertValue(curr);
			if(object.Equals(prevPosition, currPosition)) return;
            ProgressBarValueAnimationInfo prevAnimationInfo = (ProgressBarValueAnimationInfo)XtraAnimator.Current.Get(this, ValueChangeAnimationId);
            if (prevAnimationInfo != null)
            {
                XtraAnimator.Current.Animations.Remove(prevAnimationInfo as BaseAnimationInfo);
                float delta = ((currPosition - (int)prevAnimationInfo.Value) > 0) ? 0.5f : -0.5f;
                prevPosition = (int)Math.Round(prevAnimationInfo.Value + delta);
            }
            // Position and paint arguments are moved to the start value before the animation is
            // queued.
            UpdateAnimatedPosition(prevPosition);
			UpdateProgressInfo(ProgressInfo);
			ProgressBarValueAnimationInfo info = new ProgressBarValueAnimationInfo(this, GetDuration(), prevPosition, currPosition);
			info.MaxRandomDelay = 0;
			XtraAnimator.Current.AddAnimation(info);
		}
        protected override void OnEditValueChanged() {
            // With animation allowed, only the text updates here; otherwise IsReady is cleared and
            // position and percentage are recomputed from EditValue.
            if (AllowValueChangeAnimation) {
                UpdateDisplayText();
                AnimateValueChanged();
                return;
            }
            IsReady = false;
			UpdatePosition(EditValue);
			UpdateDisplayText();
		}
		protected internal virtual void UpdateAnimatedPosition(float value) {
			UpdatePosition(value);
			// Replaces the percentage UpdatePosition computed with one from the raw value; Minimum
			// 0, Maximum 200 and value 50 give 0.25.
			percents = ((float)value - Item.Minimum) / (Item.Maximum - Item.Minimum);
		}
		protected internal virtual void UpdatePosition(object value) {
			position = Item.ConvertValue(value);
			percents = Item.CalcPercents(Position);
		}
		bool ISupportXtraAnimation.CanAnimate { get { return InplaceOwnerControl != null || OwnerEdit != null; } }
		/// <summary>
		/// Uses the owner editor when there is one, otherwise the inplace owner control, matching
		/// CanAnimate.
		/// </summary>
		Control ISupportXtraAnimation.OwnerControl { get { if(OwnerEdit != null) return OwnerEdit; return InplaceOwnerControl; } }
		public float LastDrawPercents { get; set; }
        public override void UpdateInplaceAnimation() {
            ProgressBarValueAnimationInfo info = (ProgressBarValueAnimationInfo)XtraAnimator.Current.Get(this, ValueChangeAnimationId);
			if(info == null) return;
			info.Update();
		}
		internal bool IsPartiallyVisible { get; set; }
		protected internal virtual void StopValueChangeAnimation() {
			XtraAnimator.Current.Animations.Remove(this, ValueChangeAnimationId);
			UpdateProgressInfo(ProgressInfo);
		}
	}
}
