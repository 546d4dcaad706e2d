using CYMENEX.AspNetCore.RichEdit.Internal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace CYMENEX.AspNetCore.RichEdit
{
    /// <summary>
    /// Allows to specify the appearance of the RichEdit Mail Merge settings.
    /// </summary>
    public class MailMergeSettingsBuilder
    {
        /// <summary>
        /// A settings, specifies the MailMerge settings.
        /// </summary>
        protected MailMergeSettings Settings { get; private set; }

        /// <summary>
        /// The builder writes straight into the given settings instance.
        /// </summary>
        internal MailMergeSettingsBuilder(MailMergeSettings settings)
        {
            Settings = settings;
        }

        /// <summary>
        /// Whether merged data is viewed.
        /// </summary>
        /// <param name="value">A Boolean that specifies whether merged data is viewed.</param>
        /// <returns>The same settings builder instance.</returns>
        public MailMergeSettingsBuilder ViewMergedData(bool value)
        {
            Settings.ViewMergedData = value;
            return this;
        }

        /// <summary>
        /// Sets the number of the active record to be displayed.
        /// </summary>
        /// <param name="value">The number of the active record to be displayed.</param>
        /// <returns>The same settings builder instance.</returns>
        public MailMergeSettingsBuilder ActiveRecord(int value)
        {
            // The value is stored without a range check. Negative or out-of-range record numbers
            // are passed through as given.
            Settings.ActiveRecord = value;
            return this;
        }

        /// <summary>
        /// An object that specifies the data source for mail merge.
        /// </summary>
        /// <param name="configurator">A Func&lt;DataSourceFactory, SettingsOwnerBuilder&gt; object which allows to configure it.</param>
        /// <returns>The same settings builder instance.</returns>
        public MailMergeSettingsBuilder DataSource(Func<DataSourceFactory, SettingsOwnerBuilder> configurator)
        {
            ConfigureDataSource(configurator);
            return this;
        }

        /// <summary>
        /// An object that specifies the data source for mail merge.
        /// </summary>
        /// <param name="data">An IEnumerable object that contains the data source for mail merge.</param>
        /// <returns>The same settings builder instance.</returns>
        public MailMergeSettingsBuilder DataSource(IEnumerable data)
        {
            // Every DataSource overload goes through ConfigureDataSource, so the last call
            // replaces any data source set earlier.
            return DataSource(d => d.Array().Data(data));
        }

        /// <summary>
        /// An object that specifies the data source for mail merge.
        /// </summary>
        /// <param name="data">A DataTable object that contains the data source for mail merge.</param>
        /// <returns>The same settings builder instance.</returns>
        public MailMergeSettingsBuilder DataSource(DataTable data)
        {
            return DataSource(d => d.Array().Data(data));
        }

        /// <summary>
        /// An object that specifies the data source for mail merge.
        /// </summary>
        /// <param name="data">An IDictionary object that contains the data source for mail merge.</param>
        /// <returns>The same settings builder instance.</returns>
        public MailMergeSettingsBuilder DataSource(IDictionary data)
        {
            return DataSource(d => d.Array().Data(data));
        }

        /// <summary>
        /// An object that specifies the data source for mail merge.
        /// </summary>
        /// <param name="js">A JS object containing the data source for mail merge.</param>
        /// <returns>The same settings builder instance.</returns>
        public MailMergeSettingsBuilder DataSource(JS js)
        {
            return DataSource(d => d.Array().Data(js));
        }

        /// <summary>
        /// An object that specifies the data source for mail merge.
        /// </summary>
        /// <param name="staticJsonUrl">A string value that specifies url of the static JSON data.</param>
        /// <returns>The same settings builder instance.</returns>
        public MailMergeSettingsBuilder DataSource(string staticJsonUrl)
        {
            return DataSource(d => d.StaticJson().Url(staticJsonUrl));
        }

        /// <summary>
        /// Configures the data source for mail merge.
        /// </summary>
        /// <param name="configurator">A Func&lt;DataSourceFactory, SettingsOwnerBuilder&gt; object which allows to configure it.</param>
        protected internal void ConfigureDataSource(Func<DataSourceFactory, SettingsOwnerBuilder> configurator)
        {
            // This key must match the one under which the data-source builder stores its options,
            // because it is read back from optionStorage below.
            string options = "dataSource";
            var dataSourceContext = new SettingsOwnerContext(options, null);
            var datasourceBuilder = new DataSourceFactory(dataSourceContext);
            // A fresh, local dictionary collects the options. Nothing is written into the settings
            // until the key is found.
            IDictionary<string, object> optionStorage = new Dictionary<string, object>();
            var settingsOwnerBuilder = configurator(datasourceBuilder);
            // Nested settings are written into the local dictionary, not into the settings object
            // itself.
            settingsOwnerBuilder.AttachNestedSettingsToParent(optionStorage);
            // If the configurator leaves the key unset, Settings.DataSource is left unchanged
            // rather than cleared.
            if (optionStorage.ContainsKey(options))
            {
                Settings.DataSource = optionStorage[options];
            }
        }
    }
}
