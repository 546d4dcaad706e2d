/*
 * Keeps the display state of a sparkline editor: it turns the edit value into a list of doubles,
 * maps those values to screen points through the painter, and animates the move from old to new
 * values. When the value changes, OnEditValueChanged refreshes the values and, if animation is
 * allowed, AnimateValueChanged computes the previous and current mapped points and replaces any
 * running animation with a new SparklineValueChangeAnimation. That animation starts from copies of
 * the points and on each frame moves their Y coordinates from the previous positions toward the
 * current ones. It moves them all together (morphing) or one after another with staggered starts
 * (sequenced). The view info and the animation share PrevPoints and CurrPoints, so both lists are
 * set before the animation is created.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using CYMENEX.Data.Utils;
using CYMENEX.XtraEditors.Controls;
using System.Collections;
using CYMENEX.Sparkline.Core;
using CYMENEX.XtraEditors.Drawing;
using System.Linq;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.Utils.Drawing.Animation;
using CYMENEX.Utils;
using CYMENEX.Utils.DirectXPaint;

namespace CYMENEX.XtraEditors.ViewInfo {
	public class SparklineEditViewInfo : BaseEditViewInfo, ISparklineData, ISupportXtraAnimation {
		/// <summary>
		/// The item must be a RepositoryItemSparklineEdit, and it also serves as the sparkline
		/// settings; values are computed from the initial edit value during construction.
		/// </summary>
		public SparklineEditViewInfo(RepositoryItem item) : base(item) {
			Guard.ArgumentMatchType<RepositoryItemSparklineEdit>(item, "item");
			RepositoryItemSparklineEdit sparklineEdit = item as RepositoryItemSparklineEdit;
			settings = sparklineEdit;
			UpdateValues();
		}
		/// <summary>
		/// Removes any running value-change animation for this view info from the global animator
		/// before disposing.
		/// </summary>
		public override void Dispose() {
			DestroyAnimation();
			base.Dispose();
		}
		ISparklineSettings settings;
		IList<double> values;
		protected internal IList<double> ValuesCore { get { return values; } }
		IList<double> prevValues;
		protected internal IList<double> PrevValuesCore { get { return prevValues; } }
		protected internal List<SparklineMappedPointInfo> PrevPoints { get; private set; }
		protected internal List<SparklineMappedPointInfo> CurrPoints { get; private set; }
		/// <summary>
		/// Copies both value lists by reference from another sparkline view info; the mapped point
		/// lists are not copied.
		/// </summary>
		protected override void Assign(BaseControlViewInfo info) {
			base.Assign(info);
			var val = info as SparklineEditViewInfo;
			if(val == null) return;
			prevValues = val.PrevValuesCore;
			values = val.ValuesCore;
		}
		private void OffsetMappedPoints(List<SparklineMappedPointInfo> points, int x, int y) {
			if(points == null) return;
			foreach(var point in points)
				point.Point = new PointF(point.Point.X + x, point.Point.Y + y);
		}
		/// <summary>
		/// Shifts the cached previous, current and animated points by the same offset as the
		/// bounds, so they stay aligned with the moved editor.
		/// </summary>
		public override void Offset(int x, int y) {
			base.Offset(x, y);
			OffsetMappedPoints(PrevPoints, x, y);
			OffsetMappedPoints(CurrPoints, x, y);
			var ani = (SparklineValueChangeAnimation)ValueChangeAnimation;
			if(ani != null) OffsetMappedPoints(ani.Points, x, y);
		}
		IList<double> ISparklineData.Values { 
			get { return values; }
		}
		/// <summary>
		/// Fallback order: a numeric list edit value, then random placeholder values in design
		/// mode, then bound values when binding is used; otherwise values stays null.
		/// </summary>
		private void UpdateValues() {
			this.values = ConvertValuesToDouble(EditValue);
			if(values == null) {
				if(Item.IsDesignMode) {
					values = GenerateRandomValues();
					return;
				}
				if(SparklineItem.UseBinding)
					values = SparklineItem.GetBoundValues(EditValue);
			}
		}
		private void SavePrevValues() {
			if(values == null) {
				prevValues = null;
				return;
			}
			prevValues = new List<double>(values.Count);
			foreach(var value in values)
				prevValues.Add(value);
		}
		private IList<double> ConvertValuesToDouble(object EditValue) {
			double[] res = null;
			if(EditValue is IList<double>)
				return EditValue as IList<double>;
			if(EditValue is IList<sbyte> ||
				EditValue is IList<byte> ||
				EditValue is IList<short> ||
				EditValue is IList<ushort> ||
				EditValue is IList<int> ||
				EditValue is IList<uint> ||
				EditValue is IList<long> ||
				EditValue is IList<ulong> ||
				EditValue is IList<decimal> ||
				EditValue is IList<float>) {
				var lst = EditValue as IList;
				res = new double[lst.Count];
				for(int i = 0; i < lst.Count; i++)
					res[i] = Convert.ToDouble(lst[i]);
			}
			return res;
		}
		/// <summary>
		/// Design-time placeholder: ten values, each NextDouble minus 0.5.
		/// </summary>
		List<double> GenerateRandomValues() {
			NonCryptographicRandom rnd = NonCryptographicRandom.Default;
			List<double> res = new List<double>();
			for(int i = 0; i < 10; i++) {
				res.Add(rnd.NextDouble() - 0.5);
			}
			return res;
		}
		protected override void OnEditValueChanged() {
			UpdateValues();
			if(AllowValueChangeAnimation)
				AnimateValueChanged();
		}
		public new RepositoryItemSparklineEdit Item { get { return base.Item as RepositoryItemSparklineEdit; } }
		internal RepositoryItemSparklineEdit SparklineItem { get { return Item; } }
		/// <summary>
		/// GetMappedPoints reads ValuesCore, so values is briefly swapped to the previous values to
		/// map them and then restored. When the two sequences are equal, the method returns early
		/// and any running animation is left in place; otherwise the old animation is replaced.
		/// </summary>
		public override void AnimateValueChanged() {
			// Cleared so that GetDataProvider uses its default range while both point sets are
			// mapped.
			AnimatedDataValueRange = null;
			prevValues = ConvertValuesToDouble(PrevEditValue);
			IList<double> newValues = this.values;
			this.values = prevValues;
			PrevPoints = GetMappedPoints();
			this.values = newValues;
			CurrPoints = GetMappedPoints();
			if(IsEqualsValues(PrevValuesCore, ValuesCore)) return;
			DestroyAnimation();
			CreateAnimation();
		}
		public override object GenerateStartEditValue() {
			return PrevEditValue;
		}
		/// <summary>
		/// Returns null when there are no values; otherwise it initializes the painter chosen for
		/// this view info with the current client rectangle and maps ValuesCore to points.
		/// </summary>
		List<SparklineMappedPointInfo> GetMappedPoints() {
			if(ValuesCore == null) return null;
			BaseSparklinePainter painter = ((SparklineEditPainter)Painter).GetPainter(this);
			painter.Initialize(this, this.SparklineItem, ClientRect);
			return painter.GetMappedPoints();
		}
		SparklineValueChangeAnimation GetAnimation() {
			return XtraAnimator.Current.Get(this, ValueChangeAnimationId) as SparklineValueChangeAnimation;
		}
		/// <summary>
		/// The random delay is capped at 40% of the duration; for example, a 1300 ms duration gives
		/// a cap of 520 ms.
		/// </summary>
		void CreateAnimation() {
			SparklineValueChangeAnimation ani = new SparklineValueChangeAnimation(this, GetDuration()) {
				MaxRandomDelay = (int)(0.4f * GetDuration())
			};
			XtraAnimator.Current.AddAnimation(ani);
		}
		void DestroyAnimation() {
			SparklineValueChangeAnimation ani = GetAnimation();
			if(ani != null) XtraAnimator.Current.Animations.Remove(ani);
		}
		/// <summary>
		/// Two nulls are equal; a null against a list, or lists of different lengths, are not;
		/// otherwise the lists are compared element by element.
		/// </summary>
		bool IsEqualsValues(IList<double> prev, IList<double> curr) {
			if(prev == null && curr == null) return true;
			if(prev == null || curr == null || prev.Count != curr.Count) return false;
			return prev.SequenceEqual(curr);
		}
		protected override bool SupportValueChangeAnimation {
			get {
				Control ownerControl = (this as ISupportXtraAnimation).OwnerControl;
				return SupportValueChangeAnimationCore(ownerControl, Item.AllowAnimationOnValueChanged, true);
			}
		}
		
		/// <summary>
		/// Minimum content width, enforced in CalcContentSize.
		/// </summary>
		protected virtual int CustomWidth { get { return 150; } }
		protected override Size CalcContentSize(Graphics g) {
			var size = base.CalcContentSize(g);
			size.Width = Math.Max(size.Width, this.CustomWidth);
			return size;
		}
		bool ISupportXtraAnimation.CanAnimate {
			get {
				return OwnerEdit != null || InplaceOwnerControl != null;
			}
		}
		/// <summary>
		/// An in-place owner takes precedence over the standalone editor as the control that is
		/// animated and invalidated.
		/// </summary>
		Control ISupportXtraAnimation.OwnerControl {
			get {
				if(InplaceOwnerControl != null) return InplaceOwnerControl;
				return OwnerEdit;
			}
		}
		protected override int GetDefaultDuration() {
			return 1300;
		}
		/// <summary>
		/// Data comes from this view info through ISparklineData.Values. The default value range
		/// (0, 1) is replaced by AnimatedDataValueRange only while a value-change animation runs
		/// and a range has been set.
		/// </summary>
		protected internal virtual SparklineDataProvider GetDataProvider() {
			SparklineDataProvider res = new SparklineDataProvider(new SparklineDataWrapper(this), 
				new SparklineRangeData(0, 1));
			if(InValueChangeAnimation && AnimatedDataValueRange != null) {
				res.DataValueRange = AnimatedDataValueRange;
			}
			return res;
		}
		protected internal SparklineRangeData AnimatedDataValueRange { get; set; }
		protected internal List<SparklineMappedPointInfo> GetAnimatedPoints() {
			var ani = ValueChangeAnimation;
			if(ani != null) return ((SparklineValueChangeAnimation)ani).Points;
			return null;
		}
		protected sealed override bool IsTryGetThreadSafeFuncValid { get { return false; } }
	}
	public class SparklineValueChangeAnimation : FloatAnimationInfo {
		/// <summary>
		/// RunThread is set only when the owner control paints with DirectX; bar views animate in
		/// sequence, and all other view types morph.
		/// </summary>
		public SparklineValueChangeAnimation(SparklineEditViewInfo viewInfo, int duration) : 
			base(viewInfo, viewInfo.ValueChangeAnimationId, duration, 0) {
			this.ViewInfo = viewInfo;
			var directXClient = (this.ViewInfo as ISupportXtraAnimation).OwnerControl as IDirectXClient;
			RunThread = directXClient != null && directXClient.UseDirectXPaint;
				   
			InitializeValues();
			ValueAnimation = ViewInfo.Item.View.Type == Sparkline.SparklineViewType.Bar ?
				SparklineValueAnimationType.Sequenced : SparklineValueAnimationType.Morphing;
		}
		SparklineValueAnimationType valueAnimation;
		/// <summary>
		/// Setting the type also sets the spline flag, which is off for Sequenced and on for every
		/// other type.
		/// </summary>
		public SparklineValueAnimationType ValueAnimation {
			get {
				return valueAnimation;
			}
			set {
				valueAnimation = value;
				UseSpline = !(ValueAnimation == SparklineValueAnimationType.Sequenced);
			}
		}
		/// <summary>
		/// Builds working copies sized to the longer of the two point lists, taken from the
		/// previous points where they exist and from the current points beyond them. For example, 3
		/// previous and 5 current points give the 3 previous points followed by current points 3
		/// and 4. New point objects are created, so frame steps never change PrevPoints or
		/// CurrPoints.
		/// </summary>
		private void InitializeValues() {
			if(ViewInfo.PrevPoints == null && ViewInfo.CurrPoints == null) return;
			int lenPrev = ViewInfo.PrevPoints == null ? 0 : ViewInfo.PrevPoints.Count;
			int lenCurr = ViewInfo.CurrPoints == null ? 0 : ViewInfo.CurrPoints.Count;
			Points = new List<SparklineMappedPointInfo>(Math.Max(lenCurr, lenPrev));
			for(int i = 0; i < Points.Capacity; i++) {
				if(ViewInfo.PrevPoints != null && i < ViewInfo.PrevPoints.Count) {
					var p = ViewInfo.PrevPoints[i];
					Points.Add(new SparklineMappedPointInfo() { Point = p.Point, Index = p.Index });
				}
				else {
					var p = ViewInfo.CurrPoints[i];
					Points.Add(new SparklineMappedPointInfo() { Point = p.Point, Index = p.Index });
				}
			}
		}
		public List<SparklineMappedPointInfo> Points { get; private set; }
		public SparklineEditViewInfo ViewInfo { get; protected set; }
		/// <summary>
		/// Only Y changes; X keeps the value from the initial copy. A missing previous or current
		/// point counts as Y = 0.
		/// </summary>
		protected override void FrameStepCore(float k) {
			base.FrameStepCore(k);
			if(Points.Count == 0) return;
			IEnumerator<SparklineMappedPointInfo> prevPointsEnum = ViewInfo.PrevPoints == null ? 
				null : ViewInfo.PrevPoints.GetEnumerator();
			IEnumerator<SparklineMappedPointInfo> currPointsEnum = ViewInfo.CurrPoints == null ?
				null : ViewInfo.CurrPoints.GetEnumerator();
			IEnumerator<SparklineMappedPointInfo> nextPointsEnum = Points.GetEnumerator();
			SplineAnimationHelper splineHelper = new SplineAnimationHelper();
			splineHelper.Init(0, 1, 1);
			if(ValueAnimation == SparklineValueAnimationType.Morphing) {
				// Morphing: every point interpolates linearly with Value capped at 1; for example,
				// yPrev 10, yCurr 30 and Value 0.25 give 15.
				float v = Math.Min(Value, 1); 
				for(int i = 0; i < Points.Count; i++) {
					nextPointsEnum.MoveNext();
					float yPrev = prevPointsEnum != null && prevPointsEnum.MoveNext() ? prevPointsEnum.Current.Point.Y : 0;
					float yCurr = currPointsEnum != null && currPointsEnum.MoveNext() ? currPointsEnum.Current.Point.Y : 0;
					float nextY = yPrev + v * (yCurr - yPrev);
					nextPointsEnum.Current.Point = new PointF(nextPointsEnum.Current.Point.X, nextY);
				}
				return;
			}
			// Sequenced: point i starts at step * i, where step is 0.3 / count, and spans 0.7 of
			// k. For example, with 3 points, point 2 starts at k = 0.2, and at k = 0.55 it gets v
			// = 0.5 before the spline is applied.
			float percentage = 0.7f;
			float step = (1 - percentage) / Points.Count;
			for(int i = 0; i < Points.Count; i++) {
				nextPointsEnum.MoveNext();
				float start = step * i;
				float yPrev = prevPointsEnum != null && prevPointsEnum.MoveNext() ? prevPointsEnum.Current.Point.Y : 0;
				float yCurr = currPointsEnum != null && currPointsEnum.MoveNext() ? currPointsEnum.Current.Point.Y : 0;
				// Both enumerators are advanced before this check, so later points stay paired
				// with their own previous and current points; a point that has not started keeps
				// its current Y.
				if(start > k) continue;
				float v = (k - start) / percentage; 
				float spline = (float)splineHelper.CalcSpline(v);
				// Caps the eased value at 1 so the point never goes past its target.
				if(spline > 1) spline = 1;
				float next = yPrev + spline * (yCurr - yPrev);
				nextPointsEnum.Current.Point = new PointF(nextPointsEnum.Current.Point.X, next);
			}
		}
		/// <summary>
		/// Repaints the full bounds of a standalone editor, or the in-place animation bounds when
		/// they are set; an in-place editor with empty animation bounds is not repainted.
		/// </summary>
		protected override void Invalidate() {
			Control ctrl = (ViewInfo as ISupportXtraAnimation).OwnerControl;
			if(ctrl == null) return;
			if(ViewInfo.InplaceType == XtraEditors.Repository.InplaceType.Standalone ||
				!ViewInfo.InplaceAnimationBounds.IsEmpty) {
				Rectangle rect = ViewInfo.InplaceType == XtraEditors.Repository.InplaceType.Standalone ? ViewInfo.Bounds : ViewInfo.InplaceAnimationBounds;
				XtraAnimator.Current.Invalidate(ctrl, rect);
			}
		}
	}
}
