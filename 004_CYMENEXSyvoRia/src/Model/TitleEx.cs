/*
 * Chart title element whose visibility follows its text: any text type other than None makes it
 * visible. Setting Text turns null into empty text, ignores equal values, replaces Auto text with
 * a title auto-text bound to the chart, and adds and executes a history item. SetTextCore stores
 * the text and invalidates the chart directly.
 */
using CYMENEX.Office;
using CYMENEX.SyvoRia.Model.History;

namespace CYMENEX.SyvoRia.Model {
	public class TitleEx : ChartExPositionedElement, ISupportsCopyFrom<TitleEx>, IChartTextOwnerEx, IChartTextOwner, IChartExTitle {
		IChartText text;
		public TitleEx(IChartEx parent) : base(parent, SidePosition.Top) {
			text = ChartText.Empty;
		}
		IChartBase IChartTextOwner.Parent { get { return Parent; } }
		public bool Visible { get { return text.TextType != CYMENEX.SyvoRia.Model.ChartTextType.None; } }
		public IChartText Text {
			get { return text; }
			set {
				if (value == null)
					value = ChartText.Empty;
				if (!text.Equals(value)) {
					// The equality check runs before the Auto substitution, so an incoming Auto
					// value is only rebuilt when it differs from the current text.
					if (value.TextType == CYMENEX.SyvoRia.Model.ChartTextType.Auto)
						value = new ChartTitleAutoText(Parent);
					ChartTextPropertyChangedHistoryItem historyItem = new ChartTextPropertyChangedHistoryItem(DocumentModel, this, text, value);
					DocumentModel.History.Add(historyItem);
					historyItem.Execute();
				}
			}
		}
		public void SetTextCore(IChartText value) {
			this.text = value;
			Parent.Invalidate();
		}
		public void CopyFrom(TitleEx other) {
			base.CopyFrom(other);
			// Assigning through Text rather than SetTextCore records the copy in history, and the
			// text is cloned to belong to this title's chart.
			Text = other.Text.CloneTo(Parent);
		}
	}
}
