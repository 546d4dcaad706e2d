/*
 * Queues drawing callbacks and runs them later as one batch. DrawItems runs them in registration
 * order, inside the origin modifier first and then the zoom modifier, and empties the queue
 * afterwards.
 */
using CYMENEX.Printing;
using System;
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Drawing {
    public class RichTextPaintHelper {
        /// <summary>
        /// Stays null until the first Register, which is why DrawItems returns early when nothing
        /// was queued.
        /// </summary>
        List<Action> actions;

        public SpreadsheetHdcZoomModifier ZoomModifier { get; set; }
        public SpreadsheetHdcOriginModifier OriginModifier { get; set; }

        public void Register(Action draw) {
            if (actions == null)
                actions = new List<Action>();
            actions.Add(draw);
        }
        public void DrawItems() {
            if (actions == null)
                return;
            // The actions run with the origin and zoom modifiers applied when they are set, and each
            // modifier is restored afterwards.
            Action drawZoomed = () =>
            {
                if (ZoomModifier != null)
                    ZoomModifier.PerformActionRestored(() => DrawItemsCore());
                else
                    DrawItemsCore();
            };
            if (OriginModifier != null)
                OriginModifier.PerformActionRestored(drawZoomed);
            else
                drawZoomed();
        }
        void DrawItemsCore() {
            actions.ForEach(a => a());
            // Clearing makes each callback run once; if a callback throws, the clear is not
            // reached and the queue keeps its callbacks.
            actions.Clear();
        }
    }
}
