/*
 * Three adapters let a LabelControl serve the file icon, clock and keyboard indicator behaviors,
 * and each Register call tells BehaviorManager how to wrap a label. Each adapter keeps only the
 * label reference. It reads or writes the label's text and appearance when its behavior asks, and
 * drops the reference on Dispose.
 */
#pragma warning disable 1591

namespace CYMENEX.XtraEditors.Behaviors {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using CYMENEX.Utils;
    using CYMENEX.Utils.Behaviors;
    using CYMENEX.Utils.Behaviors.Common;

    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public class FileIconBehaviorSourceForLabelControl : IFileIconBehaviorSource {
        private LabelControl source;

        public static void Register() {
            BehaviorManager.Register<LabelControl, FileIconBehavior, FileIconBehaviorSourceForLabelControl>(source => new FileIconBehaviorSourceForLabelControl(source));
        }

        public FileIconBehaviorSourceForLabelControl(LabelControl source) {
            this.source = source;
        }
        void IDisposable.Dispose() {
            this.source = null;

            GC.SuppressFinalize(this);
        }

        Image IFileIconBehaviorSource.Image {
            set {
                // After Dispose, writes are ignored. Otherwise the image is stored with UseImage
                // switched on and is placed to the left of the text, centered vertically.
                if(source == null || source.Appearance == null)
                    return;

                source.Appearance.Image = value;
                source.Appearance.Options.UseImage = true;
                source.ImageAlignToText = CYMENEX.XtraEditors.ImageAlignToText.LeftCenter;
            }
        }
        /// <summary>
        /// The label's text serves as the file path, and PathChanged hooks TextChanged directly, so
        /// any text change is reported as a path change.
        /// </summary>
        string IFileIconBehaviorSource.Path {
            get { return source.Text; }
        }
        event EventHandler IFileIconBehaviorSource.PathChanged {
            add { source.TextChanged += value; }
            remove { source.TextChanged -= value; }
        }
    }

    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public class ClockBehaviorSourceForLabelControl : IClockBehaviorSource {
        private LabelControl source;

        public static void Register() {
            BehaviorManager.Register<LabelControl, ClockBehavior, ClockBehaviorSourceForLabelControl>(source => new ClockBehaviorSourceForLabelControl(source));
        }

        public ClockBehaviorSourceForLabelControl(LabelControl source) {
            this.source = source;
        }
        void IDisposable.Dispose() {
            this.source = null;

            GC.SuppressFinalize(this);
        }

        string IClockBehaviorSource.HtmlText {
            set {
                // HTML rendering is switched on with every write, not only in Initialize, so the
                // clock markup is still interpreted if the flag was cleared in the meantime.
                source.AllowHtmlString = true;
                source.Text = value;
            }
        }
        /// <summary>
        /// On a label, the clock shows both time and date by default.
        /// </summary>
        DateTimeShowMode IClockBehaviorSource.DefaultShowMode {
            get { return DateTimeShowMode.TimeAndDate; }
        }
        void IClockBehaviorSource.Initialize() {
            source.AllowHtmlString = true;
            // Turning off wrapping keeps the clock text on one line.
            source.Appearance.TextOptions.WordWrap = WordWrap.NoWrap;
        }
    }

    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public class KeyboardIndicatorBehaviorSourceForLabelControl : IKeyboardIndicatorBehaviorSource {
        private LabelControl source;

        public static void Register() {
            BehaviorManager.Register<LabelControl, KeyboardIndicatorBehavior, KeyboardIndicatorBehaviorSourceForLabelControl>(source => new KeyboardIndicatorBehaviorSourceForLabelControl(source));
        }

        public KeyboardIndicatorBehaviorSourceForLabelControl(LabelControl source) {
            this.source = source;
        }
        void IDisposable.Dispose() {
            this.source = null;

            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Writes go straight to the label's text, without the HTML flag that the clock adapter
        /// sets.
        /// </summary>
        string IKeyboardIndicatorBehaviorSource.Text {
            set {
                source.Text = value;
            }
        }
    }
}
