/*
 * Chooses and builds the mask manager for a time-span editor. CreateDefaultMaskManager passes this
 * object to CreateTimeSpanMaskManager, which fills in a missing edit mask and culture and then
 * calls CreateTimeSpanMaskManagerCore. That method switches on the mask type and, for the
 * time-span types, reads extra settings from the repository item held in the field. Subclasses can
 * override both the core method and the culture-wrapping method.
 */
using System.Globalization;
using CYMENEX.Data.Mask;
using CYMENEX.XtraEditors.Mask;
using CYMENEX.XtraEditors.Repository;

namespace CYMENEX.XtraEditors
{
    /// <summary>
    /// A text mask box for TimeSpanEdit that adds nothing to its base beyond taking the editor as
    /// its owner.
    /// </summary>
    public class TimeSpanEditMaskBox : TextBoxMaskBox
    {
        public TimeSpanEditMaskBox(TimeSpanEdit owner)
            : base(owner)
        {
        }
    }

    public class TimeSpanMaskProperties : MaskProperties
    {
        /// <summary>
        /// Editor settings read while a manager is built; set once, in the constructor.
        /// </summary>
        readonly RepositoryItemTimeSpanEdit properties;

        public TimeSpanMaskProperties(RepositoryItemTimeSpanEdit properties)
        {
            this.properties = properties;
        }

        public override MaskManager CreateDefaultMaskManager()
        {
            return CreateTimeSpanMaskManager(this);
        }

        /// <summary>
        /// The mask type and null-input flag come from the mask argument, while the edit mask and
        /// culture always come from this instance.
        /// </summary>
        public virtual MaskManager CreateTimeSpanMaskManager(MaskProperties mask)
        {
            // Nulls are replaced here, so the core method always gets a non-null mask string and
            // culture.
            return CreateTimeSpanMaskManagerCore(properties, mask, EditMask ?? string.Empty, Culture ?? CultureInfo.CurrentCulture);
        }

        protected virtual MaskManager CreateTimeSpanMaskManagerCore(RepositoryItemTimeSpanEdit properties, MaskProperties mask, string editMask, CultureInfo cultureInfo)
        {
            // The TimeSpan and TimeSpanAdvancingCaret cases differ only in the second constructor
            // argument, false for the first and true for the second.
            switch (mask.MaskType)
            {
                case MaskType.TimeSpan:
                    // With mask settings, every option comes from the repository item; without
                    // them, only the mask, culture and null-input flag are passed, and mnemonics
                    // are switched off.
                    if (properties.HasMaskSettings)
                    {
                        return new TimeSpanMaskManager(
                            editMask,
                            false,
                            CreateTimeSpanCultureInfo(cultureInfo),
                            mask.AllowNullInput,
                            properties.GetEnableMnemonics(),
                            true,
                            properties.GetInputMode(),
                            properties.GetHideInsignificantPartsOnly(),
                            properties.GetDefaultPart(),
                            properties.GetAllowNegativeValues(),
                            properties.GetResetPartsOnSelectAllInput(),
                            properties.GetDayDuration());
                    }
                    else
                    {
                        return new TimeSpanMaskManager(
                            editMask,
                            false,
                            CreateTimeSpanCultureInfo(cultureInfo),
                            mask.AllowNullInput, /*enableMnemonics*/
                            false);
                    }
                case MaskType.TimeSpanAdvancingCaret:
                    if (properties.HasMaskSettings)
                    {
                        return new TimeSpanMaskManager(
                            editMask,
                            true,
                            CreateTimeSpanCultureInfo(cultureInfo),
                            mask.AllowNullInput,
                            properties.GetEnableMnemonics(),
                            true,
                            properties.GetInputMode(),
                            properties.GetHideInsignificantPartsOnly(),
                            properties.GetDefaultPart(),
                            properties.GetAllowNegativeValues(),
                            properties.GetResetPartsOnSelectAllInput(),
                            properties.GetDayDuration());
                    }
                    else
                    {
                        return new TimeSpanMaskManager(
                            editMask,
                            true,
                            CreateTimeSpanCultureInfo(cultureInfo),
                            mask.AllowNullInput, /*enableMnemonics*/
                            false);
                    }
                // The date-time types use an overload that takes the repository item itself and
                // the plain culture, not the wrapped time-span culture.
                case MaskType.DateTime:
                    return new TimeSpanMaskManager(properties, editMask, false, cultureInfo, mask.AllowNullInput);
                case MaskType.DateTimeAdvancingCaret:
                    return new TimeSpanMaskManager(properties, editMask, true, cultureInfo, mask.AllowNullInput);
                default:
                    // Any other mask type goes to the base factory, with the mask and culture
                    // already defaulted.
                    return CreateDefaultMaskManagerBase(mask, editMask, cultureInfo);
            }
        }

        /// <summary>
        /// Overridable hook that by default wraps the culture through
        /// CreateTimeSpanCultureInfoBase.
        /// </summary>
        protected virtual TimeSpanCultureInfoBase CreateTimeSpanCultureInfo(CultureInfo ci)
        {
            return CreateTimeSpanCultureInfoBase(ci);
        }
    }
}
