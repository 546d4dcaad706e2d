/*
 * Seven status bar items that show selection statistics and the end mode indicator, each bound to
 * its own status bar command id. They share one pattern. The constructor sets a default caption
 * padded with trailing spaces, a default border and an alignment. Every control UI update outside
 * design mode calls ResetCaption. The caption is serialized only when it differs from the padded
 * default. The end mode item is left-aligned; the other six are right-aligned.
 */
using CYMENEX.SyvoRia.Commands;
using CYMENEX.XtraBars;
using CYMENEX.XtraEditors.Controls;
using System;

namespace CYMENEX.SyvoRia.UI {
    /// <summary>
    /// Left-aligned end mode indicator. Its padded default caption is the text the designer treats
    /// as unchanged.
    /// </summary>
    public class EndModeInfoStaticItem : SpreadsheetCommandStatusBarStaticItem {
        private readonly string defaultCaption = "End Mode    ";
        public EndModeInfoStaticItem() {
            Caption = defaultCaption;
            Border = BorderStyles.Default;
            Alignment = BarItemLinkAlignment.Left;
        }
        protected override SpreadsheetCommandId CommandId {
            get { return SpreadsheetCommandId.EndModeStatusBar; }
        }
        /// <summary>
        /// The base handler always runs first. In design mode the method then returns, so
        /// ResetCaption runs only at run time.
        /// </summary>
        protected override void OnControlUpdateUI(object sender, EventArgs e) {
            base.OnControlUpdateUI(sender, e);
            if (DesignMode)
                return;
            ResetCaption();
        }
        /// <summary>
        /// Returns false while Caption still equals the padded default, so an unchanged caption is
        /// not written out. Any other text is serialized, including the same word without its
        /// trailing spaces.
        /// </summary>
        protected override bool ShouldSerializeCaption() {
            return Caption != defaultCaption;
        }
    }
    /// <summary>
    /// Right-aligned item for the average of the selection's values, using the same update and
    /// serialization rules as the end mode item.
    /// </summary>
    public class AverageInfoStaticItem : SpreadsheetCommandStatusBarStaticItem {
        private readonly string defaultCaption = "Average    ";
        public AverageInfoStaticItem() {
            Caption = defaultCaption;
            Border = BorderStyles.Default;
            Alignment = BarItemLinkAlignment.Right;
        }
        protected override SpreadsheetCommandId CommandId {
            get { return SpreadsheetCommandId.AverageInfoStatusBar; }
        }
        protected override void OnControlUpdateUI(object sender, EventArgs e) {
            base.OnControlUpdateUI(sender, e);
            if (DesignMode)
                return;
            ResetCaption();
        }
        protected override bool ShouldSerializeCaption() {
            return Caption != defaultCaption;
        }
    }
    /// <summary>
    /// Right-aligned count item. Its default caption is compared with the same exact-match rule,
    /// trailing spaces included.
    /// </summary>
    public class CountInfoStaticItem : SpreadsheetCommandStatusBarStaticItem {
        private readonly string defaultCaption = "Count    ";
        public CountInfoStaticItem() {
            Caption = defaultCaption;
            Border = BorderStyles.Default;
            Alignment = BarItemLinkAlignment.Right;
        }
        protected override SpreadsheetCommandId CommandId {
            get { return SpreadsheetCommandId.CountInfoStatusBar; }
        }
        protected override void OnControlUpdateUI(object sender, EventArgs e) {
            base.OnControlUpdateUI(sender, e);
            if (DesignMode)
                return;
            ResetCaption();
        }
        protected override bool ShouldSerializeCaption() {
            return Caption != defaultCaption;
        }
    }
    /// <summary>
    /// Right-aligned numeric count item, bound to its own command id and distinct from the plain
    /// count item above.
    /// </summary>
    public class NumericalCountInfoStaticItem : SpreadsheetCommandStatusBarStaticItem {
        private readonly string defaultCaption = "NumCount    ";
        public NumericalCountInfoStaticItem() {
            Caption = defaultCaption;
            Border = BorderStyles.Default;
            Alignment = BarItemLinkAlignment.Right;
        }
        protected override SpreadsheetCommandId CommandId {
            get { return SpreadsheetCommandId.NumericalCountInfoStatusBar; }
        }
        protected override void OnControlUpdateUI(object sender, EventArgs e) {
            base.OnControlUpdateUI(sender, e);
            if (DesignMode)
                return;
            ResetCaption();
        }
        protected override bool ShouldSerializeCaption() {
            return Caption != defaultCaption;
        }
    }
    /// <summary>
    /// Right-aligned minimum item. Like the others, it resets its caption on every control UI
    /// update at run time.
    /// </summary>
    public class MinInfoStaticItem : SpreadsheetCommandStatusBarStaticItem {
        private readonly string defaultCaption = "Min    ";
        public MinInfoStaticItem() {
            Caption = defaultCaption;
            Border = BorderStyles.Default;
            Alignment = BarItemLinkAlignment.Right;
        }
        protected override SpreadsheetCommandId CommandId {
            get { return SpreadsheetCommandId.MinInfoStatusBar; }
        }
        protected override void OnControlUpdateUI(object sender, EventArgs e) {
            base.OnControlUpdateUI(sender, e);
            if (DesignMode)
                return;
            ResetCaption();
        }
        protected override bool ShouldSerializeCaption() {
            return Caption != defaultCaption;
        }
    }
    /// <summary>
    /// Right-aligned maximum item, following the same caption, border and serialization pattern.
    /// </summary>
    public class MaxInfoStaticItem : SpreadsheetCommandStatusBarStaticItem {
        private readonly string defaultCaption = "Max    ";
        public MaxInfoStaticItem() {
            Caption = defaultCaption;
            Border = BorderStyles.Default;
            Alignment = BarItemLinkAlignment.Right;
        }
        protected override SpreadsheetCommandId CommandId {
            get { return SpreadsheetCommandId.MaxInfoStatusBar; }
        }
        protected override void OnControlUpdateUI(object sender, EventArgs e) {
            base.OnControlUpdateUI(sender, e);
            if (DesignMode)
                return;
            ResetCaption();
        }
        protected override bool ShouldSerializeCaption() {
            return Caption != defaultCaption;
        }
    }
    /// <summary>
    /// Right-aligned sum item, the last of the statistics items, with the same run-time caption
    /// reset.
    /// </summary>
    public class SumInfoStaticItem : SpreadsheetCommandStatusBarStaticItem {
        private readonly string defaultCaption = "Sum    ";
        public SumInfoStaticItem() {
            Caption = defaultCaption;
            Border = BorderStyles.Default;
            Alignment = BarItemLinkAlignment.Right;
        }
        protected override SpreadsheetCommandId CommandId {
            get { return SpreadsheetCommandId.SumInfoStatusBar; }
        }
        protected override void OnControlUpdateUI(object sender, EventArgs e) {
            base.OnControlUpdateUI(sender, e);
            if (DesignMode)
                return;
            ResetCaption();
        }
        protected override bool ShouldSerializeCaption() {
            return Caption != defaultCaption;
        }
    }
}
