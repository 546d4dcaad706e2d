/*
 * Carries one ruler label to a custom-draw handler: its text, tick value and previous tick,
 * bounds, drawing cache and ruler, plus a Handled flag and an appearance the handler can restyle,
 * created on first use.
 */
using System;

using System.Drawing;



using CYMENEX.Utils;

using CYMENEX.Utils.Drawing;



namespace CYMENEX.XtraEditors {

    public class DateTimeRangeClientCustomDrawLabelEventArgs : EventArgs {

        AppearanceObject obj;

        public bool Handled { get; set; }

        public GraphicsCache Cache { get; internal set; }

        public String Text { get; set; }

        internal Font Font { get; set; }

        internal Color Color { get; set; }

        public DateTime Value { get; set; }

        public DateTime? PrevValue { get; set; }

        public Rectangle Bounds { get; set; }

        public DateTimeRangeClientRuler Ruler { get; set; }

        internal AppearanceObject OriginalAppearance { get; set; }

        internal bool HasSetAppearance {

            get {

                return obj != null;

            }

        }

        public AppearanceObject Appearance {

            get {

                // The first read clones OriginalAppearance and applies this label's Color and Font
                // to the clone. From then on HasSetAppearance is true, even if the handler changes
                // nothing.
                if(obj == null) {

                    obj = (AppearanceObject)OriginalAppearance.Clone();

                    obj.ForeColor = Color;

                    obj.Font = Font;

                }

                return obj;

            }

        }

    }

}
