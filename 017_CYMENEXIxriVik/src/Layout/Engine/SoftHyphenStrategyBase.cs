/*
 * Decides how a soft hyphen enters the current row through the shared formatter state. The hyphen
 * is first measured at its soft-hyphen size and offered; if that fits, it is added and the
 * iterator advances. If not, it is retried at dash width. If the dash fits, the hyphen is added as
 * the row's last box, and otherwise NotFitted is returned. The default strategy gives a fitted
 * hyphen zero size, while the hidden-text strategy keeps its measured size.
 */
using System.Drawing;

namespace CYMENEX.IxriVik.Layout.Engine {
	#region SoftHyphenStrategyBase
	public abstract class SoftHyphenStrategyBase {
		protected SoftHyphenStrategyBase(SoftHyphenRowFormatter softHyphenRowFormatter) {
			this.SoftHyphenRowFormatter = softHyphenRowFormatter;
		}
		protected LineFormatterStateBase State { get { return SoftHyphenRowFormatter.State; } }
		protected LineFormatter Formatter { get { return State.Formatter; } }
		protected ParagraphBoxIterator Iterator { get { return State.Iterator; } }
		protected BoxMeasurer Measurer { get { return Formatter.Measurer; } }
		protected SoftHyphenRowFormatter SoftHyphenRowFormatter { get; }
		public AddHyphenResult AddSoftHyphen(BoxInfo boxInfo) {
			boxInfo.Size = Measurer.MeasureSoftHyphen(boxInfo);
			AddBoxResult result = State.ObtainAddBoxResult(boxInfo);
			return AddSoftHyphenCore(result, boxInfo);
	    }
		protected virtual AddHyphenResult AddSoftHyphenCore(AddBoxResult result, BoxInfo boxInfo) {
			if (result != AddBoxResult.Success) {
				if (CanFitSoftHyphenAsDash(boxInfo)) {
					AddFittedAsDashHyphen(boxInfo);
					return AddHyphenResult.FittedAsDash;
				}
				else
					return AddHyphenResult.NotFitted;
			}
			State.AddSuccess(boxInfo);
			Iterator.NextBox();
			return AddHyphenResult.Fitted;
		}	  
		public bool CanFitSoftHyphenAsDash(BoxInfo boxInfo) {
			// A failed dash trial restores the old size; a successful one leaves the dash size on
			// boxInfo for adding.
			Size oldSize = boxInfo.Size;
			Size dashSize = Measurer.MeasureDashHyphen(boxInfo);
			boxInfo.Size = dashSize;
			AddBoxResult result = State.ObtainAddBoxResult(boxInfo);
			if (result == AddBoxResult.Success)
				return true;
			boxInfo.Size = oldSize;
			return false;
		}
		/// <summary>
		/// Adds the hyphen even though it did not fit, advancing past it like any added box.
		/// </summary>
		public virtual void AddNotFittedSoftHyphen(BoxInfo boxInfo) {
			AddLastHyphenCore(boxInfo);
		}
		public virtual void AddFittedAsDashHyphen(BoxInfo boxInfo) {
			AddLastHyphenCore(boxInfo);
			((SoftHyphenBox)boxInfo.Box).IsLastInRow = true;
		}
		void AddLastHyphenCore(BoxInfo boxInfo) {
			State.AddSuccess(boxInfo);
			Iterator.NextBox();
		}
	}
	#endregion
	public class SoftHyphenStrategy : SoftHyphenStrategyBase {
		public SoftHyphenStrategy(SoftHyphenRowFormatter softHyphenRowFormatter)
			: base(softHyphenRowFormatter) {
		}
		protected override AddHyphenResult AddSoftHyphenCore(AddBoxResult result, BoxInfo boxInfo) {
			// The fit was already decided with the measured size. The hyphen is then added with no
			// width, unless the dash path resizes it.
			boxInfo.Size = Size.Empty;
			return base.AddSoftHyphenCore(result, boxInfo);
		}
	}
	public class SoftHyphenIncludeHiddenStrategy : SoftHyphenStrategyBase {
		public SoftHyphenIncludeHiddenStrategy(SoftHyphenRowFormatter softHyphenRowFormatter)
			: base(softHyphenRowFormatter) {
		}
	}
}
