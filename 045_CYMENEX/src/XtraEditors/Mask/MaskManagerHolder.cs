/*
 * Keeps a mask manager in step with the mask configuration of a text editor's repository item.
 * Mask lazily adopts the repository item's MaskProperties, and the holder subscribes to its
 * events. BeforeChange creates a trial manager from the proposed value before that value is
 * applied. AfterChange and SettingsPropertyChanged rebuild the real manager. While
 * BeginInitMask/EndInitMask calls are nested no manager exists, and EndInitMask rebuilds it once
 * the count returns to zero. Subclasses supply the repository item, the manager factory and the
 * handlers that the holder attaches to each new manager and detaches when the manager is replaced.
 */
using CYMENEX.Data.Mask;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.Mask;
using CYMENEX.XtraEditors.Repository;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;

namespace CYMENEX.XtraEditors.Mask
{
    internal abstract class MaskManagerHolder
    {
        private MaskProperties _mask;
        private MaskManager _manager;
        /// <summary>
        /// Nesting depth of BeginInitMask/EndInitMask calls; any nonzero value suppresses manager
        /// creation in both ChangeManager overloads and in ValidateManager.
        /// </summary>
        private int _initializeInProgress = 0;

        public bool IsInitializeInProgress
        {
            get { return _initializeInProgress != 0; }
        }

        public void BeginInitMask()
        {
            _initializeInProgress++;
            if (!IsInitializeInProgress)
                ChangeManager(Mask);
        }

        /// <summary>
        /// Once the count falls back to zero, the manager is rebuilt from Mask, so every change
        /// made during initialization takes effect in one step.
        /// </summary>
        public void EndInitMask()
        {
            _initializeInProgress--;
            if (!IsInitializeInProgress)
                ChangeManager(Mask);
        }

        /// <summary>
        /// True while initializing, or when no manager exists, for example because MaskType is
        /// None.
        /// </summary>
        public bool UseSimpleMaskStrategy
        {
            get { return IsInitializeInProgress || _manager == null; }
        }

        public bool IsManagerCreated
        {
            get { return _manager != null; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public MaskProperties Mask
        {
            get
            {
                // The first access adopts the repository item's Mask, or a new MaskProperties when
                // GetRepositoryItem returns null. It goes through the setter so that the events
                // get subscribed.
                if (_mask == null)
                    Mask = CreateMaskProperties(true);
                return _mask;
            }
            protected set
            {
                // The manager is rebuilt for the incoming properties first. Then the subscriptions
                // move from the old properties object to the new one, so later edits to the old
                // object no longer reach this holder.
                ChangeManager(value);
                UnsubscribeMaskPropertiesEvents();
                _mask = value;
                SubscribeMaskPropertiesEvents();
            }
        }

        void SubscribeMaskPropertiesEvents()
        {
            if (_mask != null)
            {
                _mask.BeforeChange += OnMaskBeforeChanged;
                _mask.AfterChange += OnMaskAfterChanged;
                _mask.SettingsPropertyChanged += OnMaskSettingsPropertyChanged;
            }
        }

        void UnsubscribeMaskPropertiesEvents()
        {
            if (_mask != null)
            {
                _mask.SettingsPropertyChanged -= OnMaskSettingsPropertyChanged;
                _mask.BeforeChange -= OnMaskBeforeChanged;
                _mask.AfterChange -= OnMaskAfterChanged;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public MaskManager ActualManager
        {
            get
            {
                // A missing manager is not remembered as absent. Each access retries EnsureManager
                // and returns null again if the mask still yields no manager.
                if (_manager == null)
                    EnsureManager();
                return _manager;
            }
        }

        /// <summary>
        /// Detaches from the mask properties and the manager but keeps _mask. Because _mask is not
        /// null, the Mask getter will not resubscribe; only a new assignment to Mask does.
        /// </summary>
        public void Reset()
        {
            UnsubscribeMaskPropertiesEvents();
            SetManagerCore(null);
        }

        /// <summary>
        /// Passing true returns the repository item's own Mask. Passing false returns a fresh
        /// instance from the item, which ValidateManager fills with trial values without touching
        /// the live properties.
        /// </summary>
        MaskProperties CreateMaskProperties(bool useRepositoryItemMask)
        {
            RepositoryItemTextEdit properties = GetRepositoryItem();
            if (properties == null)
                return new MaskProperties();  
            if (!useRepositoryItemMask)
                return properties.CreateMaskProperties();
            else
                return properties.Mask;
        }

        void ChangeManager(MaskProperties mask)
        {
            // MaskType None and an active initialization both mean that no manager should exist.
            if (IsInitializeInProgress || mask.MaskType == MaskType.None)
            {
                SetManagerCore(null);
                return;
            }
            else
            {
                MaskManager manager = CreateMaskManagerWithCheck(mask);
                // Handlers are attached to the new manager before SetManagerCore detaches them
                // from the old one.
                OnCreateManagerCore(manager);
                SetManagerCore(manager);
            }
        }

        /// <summary>
        /// Driven by the repository item's MaskSettings. The settings only decide whether a manager
        /// exists; the manager itself is built from the current Mask, without the null check
        /// applied on the MaskProperties path.
        /// </summary>
        void ChangeManager(MaskSettings maskSettings)
        {
            if (IsInitializeInProgress ||
                maskSettings == null || !maskSettings.HasValue)
            {
                SetManagerCore(null);
                return;
            }
            else
            {
                MaskManager manager = CreateMaskManager(Mask);
                OnCreateManagerCore(manager);
                SetManagerCore(manager);
            }
        }

        /// <summary>
        /// Returns its argument unchanged and passes a null manager through without subscribing
        /// anything.
        /// </summary>
        MaskManager OnCreateManagerCore(MaskManager manager)
        {
            if (manager != null)
            {
                manager.EditTextChanged += OnManagerEditTextChanged;
                manager.EditTextChanging += OnManagerEditTextChanging;
                manager.LocalEditAction += OnLocalEditAction;
            }
            return manager;
        }

        /// <summary>
        /// Old handlers are removed before the field is replaced, so a discarded manager stops
        /// raising events into this holder.
        /// </summary>
        void SetManagerCore(MaskManager manager)
        {
            if (_manager != null)
            {
                _manager.EditTextChanged -= OnManagerEditTextChanged;
                _manager.EditTextChanging -= OnManagerEditTextChanging;
                _manager.LocalEditAction -= OnLocalEditAction;
            }
            _manager = manager;
        }

        /// <summary>
        /// Copies the proposed values into a throwaway properties object and creates a checked
        /// manager from it. The manager is then dropped; only the creation and its null check
        /// matter. It is skipped while initializing or when the proposed type is None.
        /// </summary>
        void ValidateManager(
            MaskType maskType, string editMask, AutoCompleteType autoComplete,
            bool showPlaceHolders, char placeHolder, bool saveLiteral, bool ignoreMaskBlank, CultureInfo culture)
        {
            if (IsInitializeInProgress || maskType == MaskType.None)
                return;
            MaskProperties mask = CreateMaskProperties(false);
            mask.MaskType = maskType;
            mask.EditMask = editMask;
            mask.AutoComplete = autoComplete;
            mask.ShowPlaceHolders = showPlaceHolders;
            mask.PlaceHolder = placeHolder;
            mask.SaveLiteral = saveLiteral;
            mask.IgnoreMaskBlank = ignoreMaskBlank;
            mask.Culture = culture;
            CreateMaskManagerWithCheck(mask);
        }

        MaskManager CreateMaskManagerWithCheck(MaskProperties mask)
        {
            MaskManager manager = CreateMaskManager(mask);
            if (manager == null)
                mask.ThrowNullManager();
            return manager;
        }

        /// <summary>
        /// MaskSettings take over only when the repository item reports HasMaskSettings; otherwise
        /// Mask drives the choice.
        /// </summary>
        void EnsureManager()
        {
            var properties = GetRepositoryItem();
            if (properties == null || !properties.HasMaskSettings)
                ChangeManager(Mask);
            else
                ChangeManager(properties.MaskSettings);
        }

        /// <summary>
        /// Lets MaskSettings supply a manager when none exists yet and the given mask has MaskType
        /// None. The properties argument is dereferenced, so it must not be null.
        /// </summary>
        internal void EnsureManager(MaskProperties mask, RepositoryItemTextEdit properties)
        {
            if (_manager == null && mask.MaskType == MaskType.None && properties.HasMaskSettings)
                ChangeManager(properties.MaskSettings);
        }

        protected abstract RepositoryItemTextEdit GetRepositoryItem();
        protected abstract MaskManager CreateMaskManager(MaskProperties mask);
        protected abstract void OnManagerEditTextChanged(object sender, EventArgs e);
        protected abstract void OnManagerEditTextChanging(object sender, MaskChangingEventArgs e);
        protected abstract void OnLocalEditAction(object sender, CancelEventArgs e);

        /// <summary>
        /// Each case puts e.Value in place of the property named in e.Name and keeps the other
        /// seven current values. For example, a change to EditMask validates the new mask text
        /// together with the current type, culture and other settings. Names not listed are
        /// ignored.
        /// </summary>
        void OnMaskBeforeChanged(object sender, ChangeEventArgs e)
        {
            MaskProperties mask = sender as MaskProperties;
            switch (e.Name)
            {
                case "MaskType":
                    ValidateManager((MaskType)e.Value, mask.EditMask, mask.AutoComplete,
                        mask.ShowPlaceHolders, mask.PlaceHolder, mask.SaveLiteral, mask.IgnoreMaskBlank, mask.Culture);
                    break;
                case "EditMask":
                    ValidateManager(mask.MaskType, (string)e.Value, mask.AutoComplete,
                        mask.ShowPlaceHolders, mask.PlaceHolder, mask.SaveLiteral, mask.IgnoreMaskBlank, mask.Culture);
                    break;
                case "AutoComplete":
                    ValidateManager(mask.MaskType, mask.EditMask, (AutoCompleteType)e.Value,
                        mask.ShowPlaceHolders, mask.PlaceHolder, mask.SaveLiteral, mask.IgnoreMaskBlank, mask.Culture);
                    break;
                case "ShowPlaceHolders":
                    ValidateManager(mask.MaskType, mask.EditMask, mask.AutoComplete,
                        (bool)e.Value, mask.PlaceHolder, mask.SaveLiteral, mask.IgnoreMaskBlank, mask.Culture);
                    break;
                case "PlaceHolder":
                    ValidateManager(mask.MaskType, mask.EditMask, mask.AutoComplete,
                        mask.ShowPlaceHolders, (char)e.Value, mask.SaveLiteral, mask.IgnoreMaskBlank, mask.Culture);
                    break;
                case "SaveLiteral":
                    ValidateManager(mask.MaskType, mask.EditMask, mask.AutoComplete,
                        mask.ShowPlaceHolders, mask.PlaceHolder, (bool)e.Value, mask.IgnoreMaskBlank, mask.Culture);
                    break;
                case "IgnoreMaskBlank":
                    ValidateManager(mask.MaskType, mask.EditMask, mask.AutoComplete,
                        mask.ShowPlaceHolders, mask.PlaceHolder, mask.SaveLiteral, (bool)e.Value, mask.Culture);
                    break;
                case "Culture":
                    ValidateManager(mask.MaskType, mask.EditMask, mask.AutoComplete,
                        mask.ShowPlaceHolders, mask.PlaceHolder, mask.SaveLiteral, mask.IgnoreMaskBlank, (CultureInfo)e.Value);
                    break;
            }
        }

        void OnMaskAfterChanged(object sender, EventArgs e)
        {
            // After a change has been applied, the real manager is rebuilt from the changed
            // properties object.
            ChangeManager(sender as MaskProperties);
        }

        void OnMaskSettingsPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ChangeManager(sender as MaskSettings);
        }
    }
}
