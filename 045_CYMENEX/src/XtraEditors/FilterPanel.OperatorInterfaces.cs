/*
 * Provides text helpers for filter panel element painters and the operator shapes that the panel
 * maps criteria into. ApplyForeColorAndFont fills args.Appearance, which DrawText and CalcTextSize
 * then read, so it must run first. DrawText and CalcTextSize both use the same no-wrap string
 * format. IMapper adds a Visit overload for each operator interface to the standard criteria
 * visitors.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq.Expressions;
using System.Windows.Forms;
using CYMENEX.Data.Filtering;
using CYMENEX.Skins;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Filtering;

namespace CYMENEX.XtraEditors {
    public partial class FilterPanel : INotifyPropertyChanged, IFilterPanelDefaultAppearanceProvider, IFilterCriteriaBindingAware, IDisposable {
        protected abstract partial class TextElementPainter : FilterElementPainter {
            /// <summary>
            /// Builds a fresh default appearance and applies the skin's font and color. When the
            /// element tracks state and the skin defines a color for that state, that color
            /// replaces the default one. The result is always true.
            /// </summary>
            protected internal static bool ApplyForeColorAndFont(FilterElementInfoArgs args, SkinElement element) {
                AppearanceDefault appearance = args.CreateDefaultAppearance();
                element.ApplyForeColorAndFont(appearance, args.Cache);
                if (!args.Stateless) {
                    Color userForeColor = element.GetForeColor(args.State, false);
                    if (!userForeColor.IsEmpty) {
                        appearance.ForeColor = userForeColor;
                    }
                }
                // DrawText and CalcTextSize read args.Appearance, so this copy is what they use.
                args.Appearance.Assign(appearance);
                return true;
            }
            protected internal static void DrawText(FilterElementInfoArgs args, string text) {
                args.Appearance.DrawString(args.Cache, text, args.Bounds, GetFormat(args));
            }
            /// <summary>
            /// The text width is capped at the bounds width, and in right-to-left layout the
            /// rectangle is anchored to the right edge. Example: bounds (10,20,100,16), text 140
            /// wide and maxHeight 14 give w 100 and (10,19,100,16). The height is then cut to 14,
            /// and after Inflate the result is (10,20,100,12).
            /// </summary>
            protected internal static Rectangle CalcTextSize(FilterElementInfoArgs args, string text, int maxHeight) {
                SizeF size = args.Appearance.CalcTextSize(args.Cache, GetFormat(args), text, 0);
                int w = (int)size.Width;
                if (args.Bounds.Width < w) w = args.Bounds.Width;
                int x = args.RightToLeft ? args.Bounds.Right - w : args.Bounds.Left;
                // Starting one pixel up and then inflating by -1 leaves Y at Bounds.Y, with the
                // height two pixels smaller.
                Rectangle r = new Rectangle(x, args.Bounds.Y - 1, w, args.Bounds.Height);
                if (r.Height > maxHeight) r.Height = maxHeight;
                if (r.Width > w) r.Width = w;
                r.Inflate(0, -1);
                return r;
            }
            static StringFormat GetFormat(FilterElementInfoArgs args) {
                return args.Appearance.GetStringFormat(TextOptions.DefaultOptionsNoWrapEx);
            }
        }
        public interface ICustomFunctionsOperator {
            OperandProperty Property { get; }
            ICollection<string> Types { get; }
        }
        public interface IDateFunctionsOperator {
            OperandProperty Property { get; }
            ICollection<FunctionOperatorType> Types { get; }
        }
        /// <summary>
        /// It has no access modifier, so it is private to FilterPanel.
        /// </summary>
        interface IMapper<T> : IClientCriteriaVisitor<T>, ICriteriaVisitor<T> {
            T Visit(ISetOperator set);
            T Visit(IRangeOperator range);
            T Visit(IQuartersOperator quarters);
            T Visit(IDateFunctionsOperator dateFunctions);
            T Visit(ICustomFunctionsOperator dateFunctions);
            T Visit(IStringFunctionsOperator dateFunctions);
        }
        public interface IQuartersOperator {
            OperandProperty Property { get; }
            ICollection<string> Quarters { get; }
        }
        public interface IRangeOperator {
            OperandProperty Property { get; }
            OperandValue From { get; }
            OperandValue To { get; }
        }
        public interface ISetOperator {
            OperandProperty Property { get; }
            ICollection<OperandValue> Values { get; }
        }
        public interface IStringFunctionsOperator {
            FunctionOperatorType Type { get; }
            OperandProperty Property { get; }
            ICollection<OperandValue> Values { get; }
        }
    }
}
