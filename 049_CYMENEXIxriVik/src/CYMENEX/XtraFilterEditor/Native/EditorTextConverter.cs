/*
 * Translates filter criteria text in both directions between stored values and the display text
 * shown for lookup columns. Each conversion parses the text through the control's filter tree
 * model, then walks the parsed criteria as a visitor and rewrites the constant values that are
 * compared with a property. Going to the editor, each lookup value is replaced by its display text
 * and the pair is recorded in a shared list. Going back, display text is turned into the recorded
 * value again. That list is cleared only by ConvertToEditor, so ConvertFromEditor can restore only
 * values seen in the latest ConvertToEditor call. Enum lookup values are matched by name or
 * display text in both directions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CYMENEX.Data;
using CYMENEX.Data.Filtering;
using CYMENEX.Data.Filtering.Helpers;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Filtering;

namespace CYMENEX.XtraFilterEditor.Native {
    public class EditorTextConverter : CYMENEX.Data.Filtering.Helpers.DisplayNameVisitor {
        /// <summary>
        /// Pairs of display text and real value, filled while converting to the editor and read
        /// while converting back.
        /// </summary>
        readonly List<ConstantConverterItem> knownItems = new List<ConstantConverterItem>();
        readonly ISupportEditorTextConverter control;
        public EditorTextConverter(ISupportEditorTextConverter control) {
            this.control = control;
        }
        /// <summary>
        /// Does not clear knownItems, so it relies on the entries left by the previous
        /// ConvertToEditor call.
        /// </summary>
        public CriteriaOperator ConvertFromEditor(string editorText) {
            return Convert(editorText, true);
        }
        public string ConvertToEditor(string editorText) {
            // Starts a fresh mapping so display texts from earlier criteria cannot be matched.
            knownItems.Clear();
            var result = Convert(editorText, false);
            return result == null ? "" : result.ToString();
        }
        CriteriaOperator Convert(string editorText, bool fromEditor) {
            CriteriaOperator criteria = null;
            try {
                control.WrapParseCriteria(() => {
                    criteria = ((FilterTreeNodeModel)control.Tree.Model).CriteriaParse(editorText);
                    return true;
                });
            }catch { }
            if(criteria == null)
                return null;

            // Direction and column list are set on the base visitor before Accept, because
            // VisitValue and GetCurrentProperty read them during the walk.
            FromEditor = fromEditor;
            Columns = control.Tree.FilterColumns.Cast<IBoundProperty>();
            // The visit changes constant values inside the parsed tree itself, and that same tree
            // is returned.
            criteria.Accept(this);
            
            return criteria;
        }
        public ConstantConverterItem GetConstantConverterItem(FilterColumn filterColumn, string displayText) {
           // Items match by display text and full column name, whereas TryGetValue compares names
           // that include lists.
           string fullName = filterColumn.GetFullName();
            foreach (var item in knownItems) {
                if(item.DisplayText == displayText && item.FilterColumn.GetFullName() == fullName)
                    return item;
            }
            return null;
        }
        public void AddKnownItem(ConstantConverterItem item) {
            knownItems.Add(item);
        }
        public override void Visit(FunctionOperator theOperator) {
            // For a custom function, operand 0 is skipped, operand 1 must be the property, and
            // operands from index 2 on are treated as its values.
            if (theOperator.OperatorType == FunctionOperatorType.Custom && theOperator.Operands.Count > 2 && theOperator.Operands[1] is OperandProperty) {
                OperandProperty property = theOperator.Operands[1] as OperandProperty;
                if (!property.ReferenceEqualsNull())
                    for (int i = 2; i < theOperator.Operands.Count; i++) {
                        TryUpdateValue(property, theOperator.Operands[i]);
                    }
            }
            base.Visit(theOperator);
        }
        public override void Visit(CYMENEX.Data.Filtering.InOperator theOperator) {
            if (theOperator.LeftOperand is OperandProperty) {
                OperandProperty property = theOperator.LeftOperand as OperandProperty;
                if (!property.ReferenceEqualsNull())
                    for (int i = 0; i < theOperator.Operands.Count; i++) {
                        TryUpdateValue(property, theOperator.Operands[i]);
                    }
            }
            base.Visit(theOperator);
        }
        public override void Visit(CYMENEX.Data.Filtering.BetweenOperator theOperator) {
            // Both bounds are converted against the tested property, and only when all three
            // expressions are present.
            if (theOperator.TestExpression != null && theOperator.BeginExpression != null && theOperator.EndExpression != null) {
                OperandProperty property = theOperator.TestExpression as OperandProperty;
                if (!property.ReferenceEqualsNull()) {
                    TryUpdateValue(property, theOperator.BeginExpression);
                    TryUpdateValue(property, theOperator.EndExpression);
                }
            }
            base.Visit(theOperator);
        }
        public override void Visit(CYMENEX.Data.Filtering.BinaryOperator theOperator) {
            if (theOperator.LeftOperand != null && theOperator.RightOperand != null) {
                OperandProperty property = theOperator.LeftOperand as OperandProperty;
                if (!property.ReferenceEqualsNull())
                    TryUpdateValue(property, theOperator.RightOperand);
            }
            base.Visit(theOperator);
        }

        void TryUpdateValue(OperandProperty property, CriteriaOperator constantCandidate) {
            ConstantValue constant;
            // Only ConstantValue operands are rewritten; parameters, properties or nested
            // expressions are left as they are.
            if (constantCandidate.Is(out constant)) {
                constant.Value = VisitValue(property, constant.Value);
            }
        }
        object VisitValue(OperandProperty property, object value) {
            FilterColumn column = GetCurrentProperty(property.PropertyName) as FilterColumn;
            if (column != null) {
                // Only columns whose editor is a filter lookup are converted; other values are
                // returned unchanged.
                if (column.ColumnEditor != null && column.ColumnEditor.IsFilterLookUp) {
                    // A null value is treated as empty text, so it can be displayed and later
                    // matched as "".
                    if (value == null) value = "";
                    string strValue = value as string;
                    // Enum values are tried in order: by member name, then by
                    // EnumDisplayTextHelper text, then by the column editor's display text; the
                    // first match is returned in either direction.
                    if (column.ColumnType != null && column.ColumnType.IsEnum && strValue != null) {
                        object[] values = Enum.GetValues(column.ColumnType).Cast<object>().ToArray();
                        object enumValue = values.FirstOrDefault(v => string.Equals(v.ToString(), strValue, StringComparison.InvariantCulture));
                        if (enumValue == null) {
                            enumValue = values.FirstOrDefault(v => {
                                string v2s = EnumDisplayTextHelper.GetDisplayText(v);
                                return string.Equals(strValue, v2s, StringComparison.InvariantCulture);
                            });
                        }
                        if (enumValue == null) {
                            enumValue = values.Select(v => new { v, displayName = column.ColumnEditor.GetDisplayText(v) }).Where(a => string.Equals(a.displayName, strValue, StringComparison.InvariantCulture)).Select(a => a.v).FirstOrDefault();
                        }
                        if (enumValue != null) return enumValue;
                    }
                    if (!FromEditor) {
                        // Single quotes become spaces, so a display text of O'Brien is shown and
                        // recorded as O Brien.
                        string displayText = column.ColumnEditor.GetDisplayText(value).Replace('\'', ' ');
                        // The recorded item keeps the display text, the control's serialized form
                        // of the value and the value itself.
                        AddKnownItem(new ConstantConverterItem(column, displayText, control.SerializeFilterValue(column, value), value));
                        return displayText;
                    }
                    object result;
                    // When converting back, display text with no recorded match leaves the
                    // constant as the typed text.
                    if (TryGetValue(value.ToString(), column, out result))
                        return result;
                }
            }
            return value;
        }
        protected virtual bool TryGetValue(string text, FilterColumn column, out object value) {
            // Matching uses the column's full name with lists, so the same display text under
            // different columns maps to different values.
            string columnFullName = column.GetFullNameWithLists();
            ConstantConverterItem res = knownItems.Find((item) => {
                return item.DisplayText == text && item.FilterColumn.GetFullNameWithLists() == columnFullName;
            });
            if(res != null) {
                value = res.Value;
                return true;
            }
            value = null;
            return false;
        }
    }
}
