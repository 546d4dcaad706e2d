/*
 * Builds a read-only list of preview masks for one mask manager type, drawing on a design-time
 * settings source. The constructor resolves the manager's design info once: first from the
 * predefined entries, else by building it from the manager's standard mask specifiers. Enumerating
 * the view model then yields one Mask per specifier, in specifier order, each paired with a sample
 * value to preview.
 */
using CYMENEX.Data.Mask;
using CYMENEX.Utils.MVVM.Internal;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Repository;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace CYMENEX.XtraEditors.Mask.Design {
    public class MasksPreviewViewModel : IReadOnlyCollection<Mask> {
        readonly Type maskManagerType;
        readonly MaskSettingsForm.DesignInfo.MaskManagerInfo maskManagerInfo;
        readonly object editValue;
        readonly RepositoryItemTextEdit settingsSource;

        public static MasksPreviewViewModel Create(Type maskManagerType, object value, RepositoryItemTextEdit settingsSource) {
            return POCOSource.Create(() => new MasksPreviewViewModel(maskManagerType, value, settingsSource));
        }
        protected MasksPreviewViewModel(Type maskManagerType, object editValue, RepositoryItemTextEdit settingsSource) {
            this.maskManagerType = maskManagerType;
            this.editValue = editValue;
            this.settingsSource = settingsSource;
            // The predefined lookup returns null when nothing matches, and only then is the
            // manager's own specifier list used.
            maskManagerInfo = GetMaskManagerInfo(maskManagerType) ?? GetCustomMaskManagerInfo(maskManagerType);
        }
        static MaskSettingsForm.DesignInfo.MaskManagerInfo GetMaskManagerInfo(Type maskManagerType) {
            // Matching is by the type's simple Name, so two manager types with the same name in
            // different namespaces resolve to the same entry.
            return MaskSettingsForm.PredefinedDesignInfo.Items.FirstOrDefault(x => x.Type == maskManagerType.Name);
        }
        MaskSettingsForm.DesignInfo.MaskManagerInfo GetCustomMaskManagerInfo(Type maskManagerType) {
            var res = new MaskSettingsForm.DesignInfo.MaskManagerInfo();
            res.Type = maskManagerType.Name;
            // A null specifier list becomes an empty array, so Count is zero and enumeration
            // yields no masks, with no null checks needed later.
            var specifiers = MaskManager.GetMaskManagerInfoProperty(maskManagerType, x => x.StandardMaskSpecifiers) ?? EmptyArray<MaskManager.ManagerInfo.StandardMaskSpecifier>.Instance;
            res.Specifiers = new MaskSettingsForm.DesignInfo.MaskManagerInfo.Specifier[specifiers.Count];
            var index = 0;
            foreach(var specifier in specifiers) {
                res.Specifiers[index++] = new MaskSettingsForm.DesignInfo.MaskManagerInfo.Specifier(
                   null, specifier.Name, (string)specifier.Specifier, MaskSettingsForm.GetValue(maskManagerType, specifier));
            }
            return res;
        }
        /// <summary>
        /// Returns the instance itself, so binding to Masks uses the explicit Count and enumerator
        /// below.
        /// </summary>
        public IReadOnlyCollection<Mask> Masks => this;
        public MaskSettings MaskSettings => settingsSource.MaskSettings;
        
        /// <summary>
        /// Stays equal to the number of items GetMasksCore yields, since both read the same
        /// Specifiers array.
        /// </summary>
        int IReadOnlyCollection<Mask>.Count => maskManagerInfo.Specifiers.Length;
        IEnumerator<Mask> IEnumerable<Mask>.GetEnumerator() {
            return GetMasksCore();
        }
        IEnumerator IEnumerable.GetEnumerator() {
            return GetMasksCore();
        }
        IEnumerator<Mask> GetMasksCore() {
            foreach(var spec in maskManagerInfo.Specifiers)
                yield return new Mask(maskManagerType, spec.Name, spec.Value, editValue ?? spec.GetStringValue());
        }
    }
    /// <summary>
    /// One preview entry, whose properties are set only by the constructor.
    /// </summary>
    public class Mask {
        public Mask(Type maskManagerType, string name, string editMask, object value) {
            MaskManagerType = maskManagerType;
            Name = name;
            EditMask = editMask;
            Value = value;
        }
        public Type MaskManagerType { get; private set; }
        public string EditMask { get; private set; }
        public object Value { get; private set; }
        public string Name { get; private set; }
    }
}
