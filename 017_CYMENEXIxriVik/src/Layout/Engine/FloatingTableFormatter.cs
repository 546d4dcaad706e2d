/*
 * Formats a floating table, retrying with another placement strategy when the first table part
 * does not fit. The formatter holds a state and a strategy built by that state. Format runs the
 * strategy, asks the state for its successor, and loops until the Final state, rebuilding the
 * strategy for each new state. Starting from Start, the strategy runs at most three times.
 * ForcedFloatingTableFormatter starts in the Forced state, which always moves to Final, so it runs
 * exactly once.
 */
namespace CYMENEX.IxriVik.Layout.Engine {
    using System.Collections.Generic;
    using CYMENEX.IxriVik.Model;

    public class FloatingTableFormatter {
        FloatingTableFormattingStateBase state;
        public FloatingTableFormatter(ParagraphFormatter paragraphFormatter) {
            // The state must exist first because CreateFloatingTableFormatter delegates to it.
            state = CreateInitialState(paragraphFormatter);
            InnerFloatingTableFormatter = CreateFloatingTableFormatter();
        }

        protected virtual FloatingTableFormattingStateBase CreateInitialState(ParagraphFormatter paragraphFormatter) {
            return new StartFloatingTableFormattingState(paragraphFormatter);
        }

        StartFromCurrentPageFloatingTableFormatterStrategy InnerFloatingTableFormatter { get; set; }

        public ParagraphIndex EndParagraphIndex { get { return InnerFloatingTableFormatter.EndParagraphIndex; } }

        /// <summary>
        /// Only the boxes of the last run are returned; the results of earlier runs are discarded.
        /// </summary>
        public List<FloatingTableBox> Format() {
            List<FloatingTableBox> result;
            while(true) {
                result = InnerFloatingTableFormatter.Format();
                state = state.GetNextState(ShouldRestart(result));
                if(state.FormattingStateType == FloatingTableFormattingStateType.Final)
                    return result;
                InnerFloatingTableFormatter = CreateFloatingTableFormatter();
            }
        }

        /// <summary>
        /// Only the first box is tested, and its height includes the top and bottom from-text
        /// distances. A restart happens only when that part does not fit and the state reports a
        /// non-empty parent page.
        /// </summary>
        bool ShouldRestart(List<FloatingTableBox> result) {
            return InnerFloatingTableFormatter.IsTablePartFitted(result[0].Bounds.Height) ? false : !state.IsCurrentParentPageEmpty();
        }

        StartFromCurrentPageFloatingTableFormatterStrategy CreateFloatingTableFormatter() {
            return state.CreateFloatingTableFormatter();
        }
        /// <summary>
        /// Page count of the nested formatting controller of the most recent strategy.
        /// </summary>
        public int GetPageCount() {
            return InnerFloatingTableFormatter.Controller.PageCount;
        }
    }

    public class ForcedFloatingTableFormatter : FloatingTableFormatter {
        public ForcedFloatingTableFormatter(ParagraphFormatter paragraphFormatter) : base(paragraphFormatter) { }
        protected override FloatingTableFormattingStateBase CreateInitialState(ParagraphFormatter paragraphFormatter) {
            return new ForcedFloatingTableFormattingState(paragraphFormatter);
        }
    }
}
