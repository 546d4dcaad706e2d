/*
 * Holds the states that drive floating-table retries in FloatingTableFormatter. The states form a
 * chain: Start, then SkipFormattingForFirstParentPage, then Forced, then Final. A restart moves to
 * the next state in the chain, and no restart jumps straight to Final. Each state chooses the
 * strategy for its attempt: Start picks the current or next page, Skip always uses the next page,
 * and Forced uses the current page again. Only Start can report an empty parent page; every other
 * state returns false, so later restarts depend on fit alone.
 */
namespace CYMENEX.IxriVik.Layout.Engine {
    using CYMENEX.Office.Utils;
    using CYMENEX.IxriVik.Layout;
    using CYMENEX.IxriVik.Model;

    public abstract class FloatingTableFormattingStateBase {
        protected abstract FloatingTableFormattingStateBase GetNextFormattingAffectedState();
        public abstract FloatingTableFormattingStateType FormattingStateType { get; }
        public abstract StartFromCurrentPageFloatingTableFormatterStrategy CreateFloatingTableFormatter();
        public abstract bool IsCurrentParentPageEmpty();

        protected FloatingTableFormattingStateBase(ParagraphFormatter parentFormatter) {
            this.ParentFormatter = parentFormatter;
        }
        protected ParagraphFormatter ParentFormatter { get; }
        /// <summary>
        /// Example: from Start, true gives SkipFormattingForFirstParentPage, while false gives
        /// Final from any state.
        /// </summary>
        public FloatingTableFormattingStateBase GetNextState(bool shouldRestart) {
            return shouldRestart ? GetNextFormattingAffectedState() : new FinalFloatingTableFormattingState(ParentFormatter);
        }
    }

    public class StartFloatingTableFormattingState : FloatingTableFormattingStateBase {
        public StartFloatingTableFormattingState(ParagraphFormatter parentFormatter) : base(parentFormatter) { }
        public override FloatingTableFormattingStateType FormattingStateType { get { return FloatingTableFormattingStateType.Start; } }
        public override StartFromCurrentPageFloatingTableFormatterStrategy CreateFloatingTableFormatter() {
            // The table is laid out from the current page only when the paragraph start lies
            // before the page's last recorded position; otherwise it starts on the next page.
            if(ParentFormatter.LineFormatter.ParagraphStartPos < ParentFormatter.PageController.PageLastPosition.Position)
                return new StartFromCurrentPageFloatingTableFormatterStrategy(ParentFormatter);
            return new StartFromNextPageFloatingTableFormatterStrategy(ParentFormatter);
        }
        public override bool IsCurrentParentPageEmpty() {
            return ParentFormatter.Context.CurrentPage.IsEmpty;
        }
        protected override FloatingTableFormattingStateBase GetNextFormattingAffectedState() {
            return new SkipFormattingForFirstParentPageState(ParentFormatter);
        }
    }

    public class SkipFormattingForFirstParentPageState : FloatingTableFormattingStateBase {
        public SkipFormattingForFirstParentPageState(ParagraphFormatter parentFormatter) : base(parentFormatter) { }
        public override FloatingTableFormattingStateType FormattingStateType { get { return FloatingTableFormattingStateType.SkipFormattingForFirstParentPage; } }
        /// <summary>
        /// The second attempt always starts the table on the next page.
        /// </summary>
        public override StartFromCurrentPageFloatingTableFormatterStrategy CreateFloatingTableFormatter() {
            return new StartFromNextPageFloatingTableFormatterStrategy(ParentFormatter);
        }
        public override bool IsCurrentParentPageEmpty() {
            return false;
        }
        protected override FloatingTableFormattingStateBase GetNextFormattingAffectedState() {
            return new ForcedFloatingTableFormattingState(ParentFormatter);
        }
    }

    public class ForcedFloatingTableFormattingState : FloatingTableFormattingStateBase {
        public ForcedFloatingTableFormattingState(ParagraphFormatter parentFormatter) : base(parentFormatter) { }
        public override FloatingTableFormattingStateType FormattingStateType { get { return FloatingTableFormattingStateType.Forced; } }
        /// <summary>
        /// The last real attempt goes back to the current page. Its successor is Final whether or
        /// not a restart is asked for.
        /// </summary>
        public override StartFromCurrentPageFloatingTableFormatterStrategy CreateFloatingTableFormatter() {
            return new StartFromCurrentPageFloatingTableFormatterStrategy(ParentFormatter);
        }
        public override bool IsCurrentParentPageEmpty() {
            return false;
        }
        protected override FloatingTableFormattingStateBase GetNextFormattingAffectedState() {
            return new FinalFloatingTableFormattingState(ParentFormatter);
        }
    }

    public class FinalFloatingTableFormattingState : FloatingTableFormattingStateBase {
        public FinalFloatingTableFormattingState(ParagraphFormatter parentFormatter) : base(parentFormatter) { }
        public override FloatingTableFormattingStateType FormattingStateType { get { return FloatingTableFormattingStateType.Final; } }
        public override StartFromCurrentPageFloatingTableFormatterStrategy CreateFloatingTableFormatter() {
            // Format returns as soon as the state is Final, so this state is never asked for a
            // strategy; reaching it throws an internal exception.
            Exceptions.ThrowInternalException();
            return null;
        }
        public override bool IsCurrentParentPageEmpty() {
            return false;
        }
        protected override FloatingTableFormattingStateBase GetNextFormattingAffectedState() {
            Exceptions.ThrowInternalException();
            return null;
        }
    }
}
