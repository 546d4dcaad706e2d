/*
 * Holds an editable, form-side copy of an icon set rule: the icon set kind, three flags and two
 * parallel five-slot arrays of threshold values and custom icons. Both arrays are created filled
 * with Invalid entries first. The model-based constructor then overwrites one slot per point value
 * in the rule and leaves any later slots Invalid. Indexed properties read and write single slots,
 * and Equals compares all five slots of both arrays plus the four scalar settings.
 */
using System;
using CYMENEX.SyvoRia.Model;
using CYMENEX.Drawing;
using CYMENEX.SyvoRia.Localization;
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Forms {
    #region IconSetConditionalFormattingViewInfo
    public class IconSetConditionalFormattingViewInfo : ConditionalFormattingViewInfoBase {
        IconSetType iconSet;
        ConditionalFormattingViewInfoValue[] values;
        CustomIconViewInfo[] customIcons;

        bool showIconOnly;
        bool reverseIconOrder;
        bool isCustom;

        /// <summary>
        /// Creates both five-slot arrays; the model-based constructor chains here so that CopyFrom
        /// has slots to write into.
        /// </summary>
        public IconSetConditionalFormattingViewInfo() {
            CreateArrays();
        }
        public IconSetConditionalFormattingViewInfo(IconSetConditionalFormatting cf)
            : this() {
            CopyFrom(cf);
        }

        public override ConditionalFormattingType Type { get { return ConditionalFormattingType.IconSet; } }
        public override string Caption { get { return GetLocalized(SyvoRiaStringId.ConditionalFormattingRulesManagerForm_IconSetCaption); } }
        public IconSetType IconSet { get { return iconSet; } set { iconSet = value; } }
        public bool IsCustom { get { return isCustom; } set { isCustom = value; } }
        public bool ReverseIconOrder { get { return reverseIconOrder; } set { reverseIconOrder = value; } }
        public bool ShowIconOnly { get { return showIconOnly; } set { showIconOnly = value; } }
        /// <summary>
        /// Returns the live array, not a copy, so element writes made by a caller change this view
        /// and show up in Equals.
        /// </summary>
        public ConditionalFormattingViewInfoValue[] Values { get { return values; } }
        public ConditionalFormattingViewInfoValue FirstValue { get { return values[0]; } set { SetValueCore(0, value); } }
        public ConditionalFormattingViewInfoValue SecondValue { get { return values[1]; } set { SetValueCore(1, value); } }
        public ConditionalFormattingViewInfoValue ThirdValue { get { return values[2]; } set { SetValueCore(2, value); } }
        public ConditionalFormattingViewInfoValue FourthValue { get { return values[3]; } set { SetValueCore(3, value); } }
        public ConditionalFormattingViewInfoValue FifthValue { get { return values[4]; } set { SetValueCore(4, value); } }

        public CustomIconViewInfo[] CustomIcons { get { return customIcons; } }
        public CustomIconViewInfo FirstCustomIcon { get { return customIcons[0]; } set { SetCustomIconCore(0, value); } }
        public CustomIconViewInfo SecondCustomIcon { get { return customIcons[1]; } set { SetCustomIconCore(1, value); } }
        public CustomIconViewInfo ThirdCustomIcon { get { return customIcons[2]; } set { SetCustomIconCore(2, value); } }
        public CustomIconViewInfo FourthCustomIcon { get { return customIcons[3]; } set { SetCustomIconCore(3, value); } }
        public CustomIconViewInfo FifthCustomIcon { get { return customIcons[4]; } set { SetCustomIconCore(4, value); } }

        /// <summary>
        /// Fills every slot with Invalid, so an icon set with fewer than five points keeps Invalid
        /// in its unused slots and Equals can still compare all five.
        /// </summary>
        void CreateArrays() {
            this.values = new ConditionalFormattingViewInfoValue[] { 
                ConditionalFormattingViewInfoValue.Invalid, ConditionalFormattingViewInfoValue.Invalid, 
                ConditionalFormattingViewInfoValue.Invalid, ConditionalFormattingViewInfoValue.Invalid, ConditionalFormattingViewInfoValue.Invalid 
            };
            this.customIcons = new CustomIconViewInfo[] { 
                CustomIconViewInfo.Invalid, CustomIconViewInfo.Invalid, 
                CustomIconViewInfo.Invalid, CustomIconViewInfo.Invalid, CustomIconViewInfo.Invalid 
            };
        }

        /// <summary>
        /// Writes the slot only when the new value differs by Equals; unlike the color scale and
        /// data bar setters, it stores the given instance itself rather than a rebuilt one.
        /// </summary>
        void SetValueCore(int index, ConditionalFormattingViewInfoValue newValue) {
            if (!newValue.Equals(values[index]))
                values.SetValue(newValue, index);
        }
        void SetCustomIconCore(int index, CustomIconViewInfo newValue) {
            if (!newValue.Equals(customIcons[index]))
                customIcons.SetValue(newValue, index);
        }

        /// <summary>
        /// showIconOnly is the negation of the rule's ShowValue and reverseIconOrder comes from
        /// Reversed; the per-point data is copied last.
        /// </summary>
        void CopyFrom(IconSetConditionalFormatting cf) {
            base.CopyFrom(cf);
            iconSet = cf.IconSet;
            isCustom = cf.IsCustom;
            reverseIconOrder = cf.Reversed;
            showIconOnly = !cf.ShowValue;
            CopyValuesAndCustomIcons(cf);
        }
        /// <summary>
        /// Walks the rule's point values by index and fetches the icon with the same index, so
        /// values[i] and customIcons[i] describe the same threshold. The rule may have at most five
        /// points, since the arrays have five slots and SetValue throws IndexOutOfRangeException
        /// past them. For example, three point values fill slots 0 to 2, and slots 3 and 4 stay
        /// Invalid.
        /// </summary>
        void CopyValuesAndCustomIcons(IconSetConditionalFormatting cf) {
            ConditionalFormattingValueObject[] pointValues = cf.GetPointValues();
            for (int i = 0; i < pointValues.Length; i++) {
                this.values.SetValue(ConditionalFormattingViewInfoValue.Create(pointValues[i]), i);
                this.customIcons.SetValue(CustomIconViewInfo.Create(cf.GetIcon(i)), i);
            }
        }

        public override bool Equals(IConditionalFormattingViewInfo other) {
            IconSetConditionalFormattingViewInfo otherIconSetCF = other as IconSetConditionalFormattingViewInfo;
            if (otherIconSetCF == null)
                return false;
            // Compares all five slots whatever the icon set's size; slots a rule does not fill
            // stay Invalid, so two views of the same three-point rule also match on slots 3 and 4.
            for (int i = 0; i < 5; i++) {
                if (!this.values[i].Equals(otherIconSetCF.Values[i]) || !this.customIcons[i].Equals(otherIconSetCF.CustomIcons[i]))
                    return false;
            }
            return iconSet == otherIconSetCF.IconSet && isCustom == otherIconSetCF.IsCustom &&
                showIconOnly == otherIconSetCF.ShowIconOnly && reverseIconOrder == otherIconSetCF.ReverseIconOrder;
        }
        public override void Visit(IConditionalFormattingViewInfoVisitor visitor) {
            visitor.Visit(this);
        }
    }
    #endregion
}
