/*
 * Defines the layout options of step progress bar items and how their effective values are built.
 * DefaultStepProgressBarItemOptions is a lazily created shared set of built-in values.
 * StepProgressBarItemOptions holds the connector offset and indicator settings and can be combined
 * from defaults, control-level options and item-level options. StepProgressBarCommonItemOptions
 * adds text width limits. Setters notify the owner through OnPropertiesChanged unless the options
 * were built with change calls switched off.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.CompilerServices;

using CYMENEX.Drawing;
using CYMENEX.Utils;
using CYMENEX.Utils.Design;
using CYMENEX.Utils.DPI;
using CYMENEX.Utils.Filtering.Internal;
using CYMENEX.Utils.ViewInfo;

namespace CYMENEX.XtraEditors {
    internal sealed class DefaultStepProgressBarItemOptions {
        static DefaultStepProgressBarItemOptions instanceCore;
        static readonly object instaceLocker = new object();
        /// <summary>
        /// Built-in indicator width, 32 until Scale changes it.
        /// </summary>
        int indicatorWidthCore = 32;

        DefaultStepProgressBarItemOptions() { }

        public int IndicatorWidth { get { return indicatorWidthCore; } }
        public IndicatorDrawMode IndicatorActiveStateDrawMode {
            get { return IndicatorDrawMode.Full; }
        }
        public IndicatorDrawMode IndicatorInactiveStateDrawMode {
            get { return IndicatorDrawMode.Full; }            
        }
        public DefaultBoolean AutoFitImage {
            get { return DefaultBoolean.True; }
        }
        /// <summary>
        /// Scales the width with the helper's horizontal line scaling. It changes this object, so
        /// scaling the shared Instance affects every later reader and Clone.
        /// </summary>
        public void Scale(ScaleHelper helper) {
            indicatorWidthCore = helper.ScaleHLine(indicatorWidthCore);
        }
        public static DefaultStepProgressBarItemOptions Instance {
            get {
                // Double-checked locking: the lock is taken only while the instance is still null,
                // and the second check stops two threads from each creating one.
                if(instanceCore == null) {
                    lock(instaceLocker) {
                        if(instanceCore == null) instanceCore = new DefaultStepProgressBarItemOptions();
                    }
                }
                return instanceCore;
            }
        }
        void Assign(DefaultStepProgressBarItemOptions opt) {
            indicatorWidthCore = opt.IndicatorWidth;            
        }
        /// <summary>
        /// The copy takes its width from the shared Instance rather than from the object Clone is
        /// called on.
        /// </summary>
        public DefaultStepProgressBarItemOptions Clone() {
            DefaultStepProgressBarItemOptions res = new DefaultStepProgressBarItemOptions();
            res.Assign(DefaultStepProgressBarItemOptions.Instance);
            return res;
        }
    }
    public class StepProgressBarCommonItemOptions : StepProgressBarItemOptions {
        int maxTextWidth;
        int minTextWidth;

        internal StepProgressBarCommonItemOptions(IStepProgressBarItemOptionsOwner owner) : base(owner) {
            maxTextWidth = minTextWidth = 0;
        }
        [DefaultValue(0), DXCategory("Layout")]
        [Description("Gets or sets the maximum width of text strings in both content blocks. If a content block has a text string that is wider than this property value, the string is clipped. Note that the total width of a content block can be larger than the MaxTextWidth property value since content blocks can also display images.")]
        public int MaxTextWidth {
            get {
                return maxTextWidth;
            }
            set {
                // Negative widths are clamped to 0. Setting -10 stores 0, and if the width was
                // already 0 no change is raised.
                value = Math.Max(0, value);
                if(MaxTextWidth == value) return;
                maxTextWidth = value;
                OnPropertiesChanged();
            }
        }
        [DefaultValue(0), DXCategory("Layout")]
        [Description("Gets or sets the minimum width of text strings in both content blocks. If your items dynamically change content block text, set this property to match the widest text string. This way, you can force these items to remain static and prevent them from flickering.")]
        public int MinTextWidth {
            get {
                return minTextWidth;
            }
            set {
                value = Math.Max(0, value);
                if(MinTextWidth == value) return;
                minTextWidth = value;
                OnPropertiesChanged();
            }
        }
    }
    public class StepProgressBarItemOptions : StepProgressBarOptionsBase {
        int connectorOffset;
        StepProgressBarIndicatorOptions indicator;

        internal StepProgressBarItemOptions(IStepProgressBarItemOptionsOwner owner, bool isNeedCallChanged = true) : base(owner, isNeedCallChanged) {
            connectorOffset = 0;
            // Indicator options get the same owner and notification flag, so a silent options
            // object also has a silent indicator.
            indicator = CreateIndicatorOptions(owner, isNeedCallChanged);
        }

        [DefaultValue(0), DXCategory("Layout")]
        [Description("Gets or sets the distance (in pixels) between the end of connector lines, and the item indicator outline.")]
        public int ConnectorOffset {
            get {
                return connectorOffset;
            }
            set {
                // Unlike the text widths, the offset is not clamped, so negative values are stored
                // as given.
                if(ConnectorOffset == value) return;
                connectorOffset = value;
                OnPropertiesChanged();
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content), DXCategory("Properties"), Description("Provides access to settings that affect item indicator(s).")]
        public StepProgressBarIndicatorOptions Indicator { get { return indicator; } }

        StepProgressBarIndicatorOptions CreateIndicatorOptions(IStepProgressBarItemOptionsOwner owner, bool isNeedCallChanged) {
            return new StepProgressBarIndicatorOptions(owner, isNeedCallChanged);
        }
        protected override void Dispose(bool disposing) {
            if(disposing) {
                if(indicator != null) indicator.Dispose();
                indicator = null;
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Builds the effective options in three layers. It first resets to the built-in defaults,
        /// then applies control-level values, then item-level values. For the connector offset, an
        /// item value therefore overrides a control value.
        /// </summary>
        internal void Combine(StepProgressBarItemOptions controlOptions, StepProgressBarItemOptions itemOptions, DefaultStepProgressBarItemOptions defaultOptions) {
            CombineWithDefault(defaultOptions);
            Combine(controlOptions);
            Combine(itemOptions);
        }
        internal void SetDpiScaleFactor(float scaleFactor) {
            Indicator.SetDpiScaleFactor(scaleFactor);
        }
        void Combine(StepProgressBarItemOptions options) {
            // Zero means not set. With a control offset of 4 and an item offset of 0, the result
            // stays 4, and an item cannot force the offset back to 0 this way.
            if(options.connectorOffset != 0) ConnectorOffset = options.connectorOffset;
            Indicator.Combine(options.Indicator);
        }
        void CombineWithDefault(DefaultStepProgressBarItemOptions defaultOptions) {
            // The field is written directly, so resetting the offset raises no change
            // notification.
            connectorOffset = 0;
            Indicator.ImageOptions.Reset();
            Indicator.Width = defaultOptions.IndicatorWidth;
            Indicator.ActiveStateDrawMode = defaultOptions.IndicatorActiveStateDrawMode;
            Indicator.InactiveStateDrawMode = defaultOptions.IndicatorInactiveStateDrawMode;
            Indicator.AutoFitImage = defaultOptions.AutoFitImage;
        }
        /// <summary>
        /// Both values pass through their setters, so each may raise a change notification.
        /// </summary>
        internal void Scale(ScaleHelper helper) {
            ConnectorOffset = helper.ScaleHLine(ConnectorOffset);
            Indicator.Width = helper.ScaleHLine(Indicator.Width);
        }
    }
}
