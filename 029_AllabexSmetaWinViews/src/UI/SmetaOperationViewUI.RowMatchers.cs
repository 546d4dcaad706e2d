/*
 * Holds part of the operation view: the debit and credit highlight colors and small helper objects
 * whose Matches methods compare a DataRow with the row carried by a column-change event. Each
 * matcher keeps the event args in its public field e, which must be set before Matches is called,
 * or the call throws a NullReferenceException. Matches compares column values with object.Equals,
 * so DBNull equals DBNull, but boxed values of different types, such as an int and a long, never
 * match.
 */
namespace Allabex.Smeta.WinViews.UI
{
    using Infragistics.Win.UltraWinGrid;
    using Allabex.Core.DomainObjects;
    using System;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    public partial class SmetaOperationViewUI : Allabex.Core.WinViews.UI.BaseDocumentEditView, Allabex.Smeta.Views.UI.ISmetaOperationView, Allabex.Core.Views.IBaseDocumentEditView, Allabex.Core.Views.IDocumentView, Allabex.Core.Views.UI.Abstract.IView, Allabex.Core.Views.UI.IToolbarHostView, Allabex.Core.Views.ICanShowProtocol, Allabex.Core.DomainModels.Documents.IDataRowIndexProvider, Allabex.Smeta.Views.UI.Abstract.ISelectedView
    {
        /// <summary>
        /// Light green (red 200, green 255, blue 200); ColorKt swaps the red and green channels to
        /// give light red.
        /// </summary>
        public static readonly Color ColorDt = Color.FromArgb(200, 0xff, 200);
        public static readonly Color ColorKt = Color.FromArgb(0xff, 200, 200);

        /// <summary>
        /// A single shared instance whose static delegate fields start out null; IsKsControl fits
        /// Predicate&lt;Control&gt; and returns true for any control that implements IKSControl.
        /// </summary>
        [Serializable]
        private sealed class CachedDelegates
        {
            // Fields
            public static readonly SmetaOperationViewUI.CachedDelegates Instance = new SmetaOperationViewUI.CachedDelegates();
            public static Predicate<Control> ControlFilter;
            public static Func<FunctionsFunctionParam, bool> ParamFilter;
            public static Func<string, bool> StringFilter;
            public static Predicate<Control> SecondControlFilter;
            public static Func<UltraGridRow, bool> GridRowFilter;
            public static Func<UltraGridRow, bool> SecondGridRowFilter;
            public static Func<DataRow, bool> DataRowFilter;
            public static Func<DataRow, string> DataRowSelector;
            public static Predicate<Control> ThirdControlFilter;

            // Methods
            internal bool IsKsControl(Control c)
            {
                return (c is Allabex.Core.Views.Controls.IKSControl);
            }
        }

        /// <summary>
        /// A row matches only when OPERATION, DOCUMENT, OBJECT and DEP_LINK all equal the changed
        /// row's values; if either row lacks one of these columns, the name indexer throws.
        /// </summary>
        private sealed class DocumentRowMatch
        {
            // Fields
            public System.Data.DataColumnChangeEventArgs e;

            // Methods
            internal bool Matches(DataRow r)
            {
                return ((((r["OPERATION"].Equals(e.Row["OPERATION"]) && r["DOCUMENT"].Equals(e.Row["DOCUMENT"])) && r["OBJECT"].Equals(e.Row["OBJECT"])) && r["DEP_LINK"].Equals(e.Row["DEP_LINK"])));
            }
        }

        /// <summary>
        /// A looser match on OPERATION and DEP_LINK only, so rows with a different DOCUMENT or
        /// OBJECT still match.
        /// </summary>
        private sealed class OperationRowMatch
        {
            // Fields
            public System.Data.DataColumnChangeEventArgs e;

            // Methods
            internal bool Matches(DataRow r)
            {
                return ((r["OPERATION"].Equals(e.Row["OPERATION"]) && r["DEP_LINK"].Equals(e.Row["DEP_LINK"])));
            }
        }
    }
}
