using CYMENEX.AspNetCore.RichEdit.Internal;
using System;
using System.Collections.ObjectModel;

namespace CYMENEX.AspNetCore.RichEdit
{
    /// <summary>
    /// Allows to specify the appearance options of the RichEdit AutoCorrect settings.
    /// </summary>
    public class AutoCorrectSettingsBuilder
    {
        /// <summary>
        /// A settings, specifies the RichEdit AutoCorrect settings.
        /// </summary>
        protected AutoCorrectSettings Settings { get; private set; }

        /// <summary>
        /// A settings, specifies the RichEdit ReplaceInfoCollection settings.
        /// </summary>
        protected ReplaceInfoCollectionSettingsBuilder ReplaceInfoCollectionSettingsBuilder { get; private set; }

        /// <summary>
        /// The nested builder is created once, here, and bound to the same settings object.
        /// Repeated ReplaceInfoCollectionSettings calls therefore keep adding to one shared state.
        /// </summary>
        internal AutoCorrectSettingsBuilder(AutoCorrectSettings settings)
        {
            Settings = settings;
            // This must run after Settings is assigned, because the nested builder reads
            // Settings.ReplaceInfoCollection in its constructor.
            ReplaceInfoCollectionSettingsBuilder = new ReplaceInfoCollectionSettingsBuilder(Settings);
        }

        /// <summary>
        /// Enables the feature that automatically changes the text first if it contains two initial capitals.
        /// </summary>
        /// <param name="value">A Boolean value that specifies whether the automatical correction of text should be enabled.</param>
        /// <returns>The same settings builder instance.</returns>
        public AutoCorrectSettingsBuilder CorrectTwoInitialCapitals(bool value)
        {
            Settings.CorrectTwoInitialCapitals = value;
            return this;
        }

        /// <summary>
        /// Enables RichEdit to detect URLs automatically.
        /// </summary>
        /// <param name="value">A Boolean value that specifies whether the URL detection feature is enabled.</param>
        /// <returns>The same settings builder instance.</returns>
        public AutoCorrectSettingsBuilder DetectUrls(bool value)
        {
            Settings.DetectUrls = value;
            return this;
        }

        /// <summary>
        /// Enables the feature that automatically changes numbered list to bulleted.
        /// </summary>
        /// <param name="value">A Boolean value that specifies whether the automatical conversion numbered list to bulleted is enabled.</param>
        /// <returns>The same settings builder instance.</returns>
        public AutoCorrectSettingsBuilder EnableAutomaticNumbering(bool value)
        {
            Settings.EnableAutomaticNumbering = value;
            return this;
        }

        /// <summary>
        /// Enables the feature that automatically changes the text as you type it.
        /// </summary>
        /// <param name="value">A Boolean value that specifies whether the automatical replacing text as typing is enabled.</param>
        /// <returns>The same settings builder instance.</returns>
        public AutoCorrectSettingsBuilder ReplaceTextAsYouType(bool value)
        {
            Settings.ReplaceTextAsYouType = value;
            return this;
        }

        /// <summary>
        /// Enables to supply parameters to automatically convert entered text. 
        ///	The ReplaceInfoCollectionSettingsBuilder object provides methods for this.
        /// </summary>
        /// <param name="configure">Supplied object with the RichEdit AutoCorrect settings.</param>
        /// <returns>The same settings builder instance.</returns>
        public AutoCorrectSettingsBuilder ReplaceInfoCollectionSettings(Action<ReplaceInfoCollectionSettingsBuilder> configure)
        {
            // The callback runs at once on the shared nested builder. Calling this twice adds
            // entries from both calls rather than replacing the first set.
            configure(ReplaceInfoCollectionSettingsBuilder);
            return this;
        }

    }

    /// <summary>
    /// Allows to specify the appearance options of the RichEdit ReplaceInfoCollectionSettings builder.
    /// </summary>
    public class ReplaceInfoCollectionSettingsBuilder
    {
        /// <summary>
        /// A settings, specifies the RichEdit AutoCorrect settings.
        /// </summary>
        protected AutoCorrectSettings Settings { get; private set; }

        /// <summary>
        /// An object, specifies the ReplaceInfoCollection.
        /// </summary>
        protected ReplaceInfoCollectionBuilder ReplaceInfoCollectionBuilder { get; private set; }

        internal ReplaceInfoCollectionSettingsBuilder(AutoCorrectSettings settings) 
        {
            Settings = settings;
            // The collection reference is read only once. If Settings.ReplaceInfoCollection were
            // later swapped for a new instance, this builder would keep writing into the old one.
            ReplaceInfoCollectionBuilder = new ReplaceInfoCollectionBuilder(Settings.ReplaceInfoCollection);
        }

        /// <summary>
        /// Sets whether it is necessary to make the automatic replacing of texts case-sensitive.
        /// </summary>
        /// <param name="value">A Boolean value that sets whether it is necessary to make the automatic replacing of texts case-sensitive.</param>
        /// <returns>The same settings builder instance.</returns>
        public ReplaceInfoCollectionSettingsBuilder CaseSensitive(bool value)
        {
            // This sets the AutoCorrect-wide CaseSensitiveReplacement flag, which holds for every
            // entry in the collection, not just one.
            Settings.CaseSensitiveReplacement = value;
            return this;
        }

        /// <summary>
        /// Allows to supply parameters to automatically convert entered text. 
        ///	The ReplaceInfoCollectionBuilder object provides methods for this.
        /// </summary>
        /// <param name="configure">Supplied object with the ReplaceInfoCollectionBuilder settings.</param> 
        /// <returns>The same settings builder instance.</returns>
        public ReplaceInfoCollectionSettingsBuilder ReplaceInfoCollection(Action<ReplaceInfoCollectionBuilder> configure)
        {
            // The callback runs at once. Entries it adds are appended after any already present.
            configure(ReplaceInfoCollectionBuilder);
            return this;
        }
    }

    /// <summary>
    /// Allows to configure text replacement tables.
    /// </summary>
    public class ReplaceInfoCollectionBuilder
    {
        /// <summary>
        /// A settings, specifies the RichEdit AutoCorrect settings.
        /// </summary>
        protected Collection<AutoCorrectReplaceInfo> Collection { get; private set; }

        /// <summary>
        /// Writes go directly into the caller's collection, so this builder never holds a separate
        /// copy.
        /// </summary>
        internal ReplaceInfoCollectionBuilder(Collection<AutoCorrectReplaceInfo> collection)
        {
            this.Collection = collection;
        }

        /// <summary>
        /// Adds information about the replaced characters to the End of the collection.
        /// </summary>
        /// <returns>The same settings builder instance.</returns>
        public ReplaceInfoBuilder Add() 
        {
            // The entry is added to the collection before it is configured. It stays in the
            // collection even if What or With is never called on the returned builder.
            var i = new AutoCorrectReplaceInfo();
            this.Collection.Add(i);
            // Unlike the other Add overload, this returns a builder for the single new entry, so
            // it breaks the collection-level fluent chain.
            return new ReplaceInfoBuilder(i);
        }

        /// <summary>
        /// Adds information about the replaced characters to the End of the collection.
        /// </summary>
        /// <param name="what">A String value that specifies a character that should be replaced.</param>
        /// <param name="with">A String value that specifies a character that should be used instead of the character that should be replaced.</param>
        /// <returns>The same settings builder instance.</returns>
        public ReplaceInfoCollectionBuilder Add(string what, string with)
        {
            // Duplicate or empty What values are not checked for. Each call appends one more entry
            // at the end.
            var i = new AutoCorrectReplaceInfo(what, with);
            this.Collection.Add(i);
            return this;
        }


    }

    /// <summary>
    /// Allows to configure text replacement tables.
    /// </summary>
    public class ReplaceInfoBuilder
    {
        /// <summary>
        /// An object, specifies the options.
        /// </summary>
        protected AutoCorrectReplaceInfo Info { get; private set; }

        internal ReplaceInfoBuilder(AutoCorrectReplaceInfo info)
        {
            Info = info;
        }

        /// <summary>
        /// Specifies a character that should be replaced.
        /// </summary>
        /// <param name="value">A String value that specifies a character that should be replaced.</param>
        /// <returns>The same settings builder instance.</returns>
        public ReplaceInfoBuilder What(string value)
        {
            // This edits the entry already stored in the collection, so the change shows without
            // adding the entry again.
            Info.Replace = value;
            return this;
        }

        /// <summary>
        /// Specifies a character that should be used instead of the character that should be replaced.
        /// </summary>
        /// <param name="value">A String value that specifies a character that should be used instead of the character that should be replaced.</param>
        /// <returns>The same settings builder instance.</returns>
        public ReplaceInfoBuilder With(string value)
        {
            Info.With = value;
            return this;
        }
    }
}
