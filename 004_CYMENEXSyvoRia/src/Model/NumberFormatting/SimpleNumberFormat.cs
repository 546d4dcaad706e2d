/*
 * Base class for a single-section number format, stored as a list of format elements. Format
 * routes a value by kind. An empty value gives an empty result, an error gives the error's name,
 * and a non-numeric value goes to FormatText. A number sets the context's locale and goes to the
 * subclass's FormatNumeric. Equality, hashing and copying cover the elements in order plus the
 * locale, and subclasses extend them with their own settings.
 */
using CYMENEX.Office;
using CYMENEX.Office.Utils;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

namespace CYMENEX.SyvoRia.Model.NumberFormatting
{
    public abstract class SimpleNumberFormat : List<INumberFormatElement>, INumberFormat, ICloneable<INumberFormat>, ISupportsCopyFrom<INumberFormat>, ICloneable<SimpleNumberFormat>
    {
        NumberFormatDisplayLocaleId locale;

        #region Properties
        public abstract NumberFormatType Type { get; }
        #endregion

        #region Methods
        public abstract NumberFormatType GetType(VariantValue value, WorkbookDataContext context);
        public abstract NumberFormatResult FormatNumeric(VariantValue value, NumberFormatContext context);
        public abstract SimpleNumberFormat Clone();
        #endregion

        protected SimpleNumberFormat()
        {
        }

        protected SimpleNumberFormat(IEnumerable<INumberFormatElement> elements, NumberFormatDisplayLocaleId locale)
        {
            AddRange(elements);
            this.locale = locale;
        }

        public NumberFormatDisplayLocaleId Locale { [DebuggerStepThrough]get { return locale; } }
        /// <summary>
        /// True only for a date-time-type format in which no element carries any DateMask designator
        /// bit.
        /// </summary>
        public bool IsTimeFormat
        {
            get
            {
                if (Type != NumberFormatType.DateTime)
                    return false;
                NumberFormatDesignator mask = NumberFormatDesignator.DateMask;
                return TrueForAll(x => (x.Designator & mask) == 0);
            }
        }

        /// <summary>
        /// As a single section, the count is 1, and the indexer below returns this for any index.
        /// </summary>
        public int SimpleFormatCount { [DebuggerStepThrough] get { return 1; } }

        SimpleNumberFormat INumberFormat.this[int index] { get { return this; } }

        public NumberFormatDesignator GetDesignators(WorkbookDataContext context)
        {
            // ORs every element's designator onto Default, giving all designator bits the format
            // uses.
            NumberFormatDesignator result = NumberFormatDesignator.Default;
            ForEach(x => result |= x.Designator);
            return result;
        }

        public virtual void AppendFormat(StringBuilder builder, WorkbookDataContext context)
        {
            foreach (INumberFormatElement format in this)
                format.AppendFormat(builder, context);
        }

        public virtual NumberFormatResult Format(VariantValue value, NumberFormatContext context)
        {
            if(value.IsEmpty)
                return new NumberFormatResult();
            if (value.IsError)
                return new NumberFormatResult(CellErrorFactory.GetErrorName(value.ErrorValue, context));
            if (!value.IsNumeric)
                return FormatText(value, context);
            // The locale is set on the context only for numbers, just before FormatNumeric runs.
            context.SetLocale(locale);
            return FormatNumeric(value, context);
        }

        public virtual NumberFormatResult FormatText(VariantValue value, NumberFormatContext context)
        {
            return new NumberFormatResult(value.ToText(context).InlineTextValue);
        }

        public virtual VariantValue Round(VariantValue value, WorkbookDataContext context)
        {
            return value;
        }

        public virtual void IncreaseDecimal() { }

        public virtual void DecreaseDecimal() { }

        public bool HasColorForPositiveOrNegative()
        {
            return false;
        }

        /// <summary>
        /// Returns true when quoted or backslashed text among the elements holds both '(' and ')',
        /// in either order and possibly within the same quoted text. It returns at the first pair
        /// found; other elements are ignored.
        /// </summary>
        public bool EnclosedInParenthesesForPositive()
        {
            bool hasLeftBracket = false;
            bool hasRightBracket = false;
            INumberFormatElement element;
            for (int i = 0; i < Count; i++)
            {
                element = this[i];
                NumberFormatQuotedText textElement = element as NumberFormatQuotedText;
                if (textElement != null)
                {
                    string text = textElement.Text;
                    for (int k = 0; k < text.Length; k++)
                    {
                        char ch = text[k];
                        if (ch == '(')
                        {
                            if (hasRightBracket)
                                return true;
                            hasLeftBracket = true;
                        }
                        if (ch == ')')
                        {
                            if (hasLeftBracket)
                                return true;
                            hasRightBracket = true;
                        }
                    }
                }
                else
                {
                    NumberFormatBackslashedText backElement = element as NumberFormatBackslashedText;
                    if (backElement != null)
                    {
                        char ch = backElement.Text;
                        if (ch == '(')
                        {
                            if (hasRightBracket)
                                return true;
                            hasLeftBracket = true;
                        }
                        if (ch == ')')
                        {
                            if (hasLeftBracket)
                                return true;
                            hasRightBracket = true;
                        }
                    }
                }
            }
            return false;
        }

        public override int GetHashCode()
        {
            // Folds each element's hash in order, so the same elements in another order give a
            // different value, then folds in the locale, with null counted as 0.
            int codes = 0;
            for (int i = 0; i < Count; i++)
                codes = HashCodeCalculator.CalcHashCode32(codes, this[i].GetHashCode());
            return HashCodeCalculator.CalcHashCode32(codes, locale == null ? 0 : locale.GetHashCode());
        }

        public override bool Equals(object obj)
        {
            SimpleNumberFormat other = obj as SimpleNumberFormat;
            if (other == null)
                return false;
            // Type, element count and locale are checked before any element. The locale uses
            // object.Equals, so two null locales match.
            if (Type != other.Type ||
                Count != other.Count ||
                !object.Equals(locale, other.locale))
                return false;
            for (int i = 0; i < Count; i++)
            {
                INumberFormatElement element = this[i];
                if (!element.Equals(other[i]))
                    return false;
            }
            return true;
        }

        public virtual void CopyFrom(INumberFormat value)
        {
            // Throws ArgumentException when value is not a SimpleNumberFormat. Existing elements
            // are cleared, and each of value's elements is added through its own Clone.
            var sNF = value as SimpleNumberFormat;
            if (sNF == null)
                throw new ArgumentException("CopyFrom( value): Cant cast value to SimpleNumberFormat");
            Clear();
            Capacity = sNF.Count;
            for (int i = 0; i < sNF.Count; i++)
                Add(sNF[i].Clone());
            this.locale = sNF.locale;
        }


        /// <summary>
        /// Explicit interface form that delegates to the subclass's Clone.
        /// </summary>
        INumberFormat ICloneable<INumberFormat>.Clone()
        {
            return Clone();
        }
    }
}
