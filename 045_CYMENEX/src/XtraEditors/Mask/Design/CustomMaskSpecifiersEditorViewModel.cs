/*
 * View model for editing one custom mask specifier, seeded from a StandardMaskSpecifier and a
 * MaskSettingsViewModel whose MaskSettings object it shares. Each new MaskExpression is tried by
 * writing it into that MaskSettings through a property descriptor and building a mask manager. On
 * failure the previous value is restored and Error and HasError are set. The On…Changed methods
 * refresh Title and the Save command's can-execute state. Save builds Result and, unless the
 * original is the current specifier, adds or updates its design info through MaskSettingsForm.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using CYMENEX.Data.Mask;
using static CYMENEX.Data.Mask.MaskManager.ManagerInfo;
using CYMENEX.Utils.Design;
using CYMENEX.Utils.MVVM.Internal;

namespace CYMENEX.XtraEditors.Mask.Design {
    public class CustomMaskSpecifiersEditorViewModel {
        private readonly MaskSettingsViewModel maskSettingsViewModel;
        private readonly StandardMaskSpecifier originalSpecifier;
        private readonly string initialMaskExpression;
        private readonly string initialName;
        private readonly bool isNew;
        /// <summary>
        /// Instances come from POCOSource.Create rather than direct construction; the constructor
        /// is protected.
        /// </summary>
        public static CustomMaskSpecifiersEditorViewModel Create(MaskSettingsViewModel maskSettingsViewModel, StandardMaskSpecifier value) {
            return POCOSource.Create(() => new CustomMaskSpecifiersEditorViewModel(maskSettingsViewModel, value));
        }

        protected CustomMaskSpecifiersEditorViewModel(MaskSettingsViewModel maskSettingsViewModel, StandardMaskSpecifier originalSpecifier) {
            this.maskSettingsViewModel = maskSettingsViewModel;
            this.originalSpecifier = originalSpecifier;
            // isNew decides the generated name, the fixed Title and which branch Save takes.
            isNew = MaskSettingsForm.CustomMaskSpecifier.Equals(originalSpecifier);
            var maskManagerType = maskSettingsViewModel.GetMaskManagerType();
            // initialName and initialMaskExpression are kept so HasChanges can compare the edited
            // values against them.
            initialName = Name = GetName(maskManagerType, originalSpecifier);
            NameReadOnly = StandardMaskSpecifiersEditorViewModel.IsCurrentMaskSpecifier(originalSpecifier);
            HelpLink = MaskManager.GetMaskManagerInfoProperty<string>(maskManagerType, x => x.CustomPlaceholdersHelpLink);
            // Falls back to a shared empty array so Placeholders is not left null.
            Placeholders = GetPlaceholders(maskManagerType) ?? EmptyPlaceholders;
            initialMaskExpression = MaskExpression = originalSpecifier.Specifier;
            // InitialValue is the edit value fed to the test mask manager, and HasChanges compares
            // it against Preview.
            InitialValue = originalSpecifier.Preview ?? maskSettingsViewModel.CreatePreview(originalSpecifier);
        }

        private string GetName(Type maskManagerType, StandardMaskSpecifier originalSpecifier) {
            // An existing specifier named "Phone" that is neither a user nor the current specifier
            // becomes "Phone - Copy". User and current specifiers keep their name.
            return isNew ? GetNewName(maskManagerType) : originalSpecifier.Name + (StandardMaskSpecifiersEditorViewModel.IsUserOrCurrentMaskSpecifier(originalSpecifier) ? string.Empty : " - Copy");
        }
        private string GetNewName(Type maskManagerType) {
            return "New " + MaskManager.GetName(null, maskManagerType) + " Mask";
        }
        private IReadOnlyCollection<CustomPlaceholder> GetPlaceholders(Type maskManagerType) {
            Type type = MaskManager.GetCompatibleMaskManagerType(maskManagerType);
            // If the compatible type resolves to the base MaskManager, the manager type itself is
            // queried instead.
            return MaskManager.GetMaskManagerInfoProperty(type != typeof(MaskManager) ? type : maskManagerType, x => x.CustomPlaceholders);
        }

        /// <summary>
        /// A new specifier always shows "New … Mask". Otherwise the title is Name, with "*"
        /// appended while HasChanges is true.
        /// </summary>
        public string Title { get { return isNew ? GetNewName(maskSettingsViewModel.GetMaskManagerType()) : Name + (HasChanges ? "*" : string.Empty); } }

        public string CreateButtonTitle { get { return StandardMaskSpecifiersEditorViewModel.IsUserOrCurrentMaskSpecifier(originalSpecifier) ? "Save" : "Create"; } }
        public StandardMaskSpecifier Result { get; private set; }
        public virtual string Name { get; set; }
        public bool NameReadOnly { get; private set; }
        public virtual string MaskExpression { get; set; }
        public MaskSettings MaskSettings { get { return maskSettingsViewModel.MaskSettings; } }
        public string InitialValue { get; protected set; }
        public virtual string TestInputMaskExpression { get; protected set; }
        public virtual bool HasError { get; protected set; }
        public string Error { get; private set; }
        public virtual string Preview { get; set; }
        protected PropertyDescriptor MaskExpressionDescriptor { get { return maskSettingsViewModel.MaskExpressionDescriptor; } }
        public virtual IReadOnlyCollection<CustomPlaceholder> Placeholders { get; protected set; }
        public StandardMaskSpecifier SelectedSpecifier { get { return maskSettingsViewModel.StandardMaskSpecifiersEditorViewModel.SelectedSpecifier; } }
        static readonly CustomPlaceholder[] EmptyPlaceholders = EmptyArray<CustomPlaceholder>.Instance;
        public virtual string HelpLink { get; protected set; }
        public int CursorPosition { get; set; }
        /// <summary>
        /// Inserts the placeholder at CursorPosition. Mask-part placeholders are padded with spaces
        /// so they stay separate from neighbouring text. For expression "ab", cursor 1 and
        /// mask-part "X", both neighbours are non-space, so the insert is " X " and the result is
        /// "a X b".
        /// </summary>
        public void AddPlaceholderToExpression(CustomPlaceholder value) {
            if(value == null || string.IsNullOrEmpty(value.Placeholder))
                return;

            string placeholder = value.Placeholder;
            string expression = MaskExpression;
            // isMaskPart is false for a blank expression, so the character checks below never
            // index an empty string.
            var isMaskPart = value.IsMaskPart && !string.IsNullOrWhiteSpace(expression);
            // A zero or negative cursor prepends the placeholder.
            if(CursorPosition <= 0) {
                //if the cursor is not specified, place the placeholder at start position
                if(isMaskPart && !char.IsWhiteSpace(expression[0]))
                    placeholder += " ";
                MaskExpression = placeholder + expression;
                return;
            }
            // A cursor at or past the end appends the placeholder.
            if(CursorPosition >= expression.Length) {
                //if the cursor position is greater than the string length, place the placeholder at end position
                if(isMaskPart && !char.IsWhiteSpace(expression[expression.Length - 1]))
                    placeholder = " " + placeholder;
                MaskExpression = expression + placeholder;
                return;
            }
            if(isMaskPart) {
                // These checks look at the characters just before and just after the cursor.
                if(!char.IsWhiteSpace(expression[CursorPosition - 1]))
                    placeholder = " " + placeholder;
                if(!char.IsWhiteSpace(expression[CursorPosition]))
                    placeholder += " ";
            }
            string start = expression.Substring(0, CursorPosition);
            string end = expression.Substring(CursorPosition, expression.Length - CursorPosition);
            MaskExpression = start + placeholder + end;
        }

        protected void OnMaskExpressionChanged() {
            // Receives the expression that MaskSettings actually holds after the attempt: the new
            // one, or the restored old one on error.
            TestInputMaskExpression = TryMaskExpression();
            // On error the last good preview is kept.
            Preview = !HasError ? maskSettingsViewModel.CreatePreview(originalSpecifier) : Preview;
            this.RaisePropertyChanged(x => x.Title);
            this.RaiseCanExecuteChanged(x => x.Save());
        }
        protected void OnNameChanged() {
            this.RaisePropertyChanged(x => x.Title);
            this.RaiseCanExecuteChanged(x => x.Save());
        }
        protected void OnHasErrorChanged() {
            this.RaiseCanExecuteChanged(x => x.Save());
        }
        protected void OnPreviewChanged() {
            this.RaiseCanExecuteChanged(x => x.Save());
        }
        string TryMaskExpression() {
            // The current value is saved so a rejected expression can be rolled back.
            string oldValue = MaskExpressionDescriptor.GetValue(MaskSettings) as string;
            try {
                MaskExpressionDescriptor.SetValue(MaskSettings, MaskExpression ?? string.Empty);
                Error = string.Empty;
                // The display text is discarded. The call only serves to throw if the expression
                // cannot build a working mask manager around InitialValue.
                CreateMaskManagerAndGetDisplayText();
                HasError = false;
                return MaskExpression;
            }
            catch(Exception e) {
                // Restores the previous expression, so MaskSettings never keeps an invalid one.
                MaskExpressionDescriptor.SetValue(MaskSettings, oldValue ?? string.Empty);
                Error = e.Message;
                HasError = true;
                return oldValue;
            }
        }
        string CreateMaskManagerAndGetDisplayText() {
            MaskManager maskManager = MaskSettings.CreateMaskManager();
            maskManager.SetInitialEditValue(InitialValue);
            maskManager.SelectAll();
            return maskManager.DisplayText;
        }

        /// <summary>
        /// Any difference in expression, name, or preview versus the initial values counts as a
        /// change.
        /// </summary>
        protected bool HasChanges { get { return initialMaskExpression != MaskExpression || initialName != Name || InitialValue != Preview; } }
        protected bool IsValidNameAndExpression {
            get { return !string.IsNullOrEmpty(MaskExpression) && !string.IsNullOrEmpty(Name); }
        }
        public bool CanSave() {
            return HasChanges && !HasError && IsValidNameAndExpression;
        }
        public void Save() {
            // Result is always set. For the current specifier, Save returns here without touching
            // design info or Tag.
            Result = new StandardMaskSpecifier(null, Name, MaskExpression, Preview);
            if(StandardMaskSpecifiersEditorViewModel.IsCurrentMaskSpecifier(originalSpecifier))
                return;
            Type maskManagerType = maskSettingsViewModel.GetMaskManagerType();
            if(!isNew) {
                // For an existing specifier, Tag is expected to be a tuple of the design info and
                // its specifier entry. If that tuple is missing or has no design info, a new entry
                // is added instead of saving over one.
                var info = originalSpecifier.Tag as Tuple<MaskSettingsForm.DesignInfo, MaskSettingsForm.DesignInfo.MaskManagerInfo.Specifier>;
                if(info == null || info.Item1 == null)
                    Result.Tag = MaskSettingsForm.AddToDesignInfo(maskManagerType, Result);
                else {
                    MaskSettingsForm.SaveDesignInfo(info.Item1, info.Item2, maskManagerType, Result);
                    Result.Tag = info;
                }
                return;
            }
            // A new specifier always gets a fresh design-info entry.
            Result.Tag = MaskSettingsForm.AddToDesignInfo(maskManagerType, Result);
        }
    }
}
