using CYMENEX.AspNetCore.Office.Internal;
using CYMENEX.AspNetCore.RichEdit.Internal;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CYMENEX.AspNetCore.RichEdit
{
    /// <summary>
    /// Allows to specify the RichEdit fonts.
    /// </summary>
    public class FontsSettingsBuilder
    {
        /// <summary>
        /// This list is built lazily by ChangeRibbonFontNames and stays null until the first font
        /// is added.
        /// </summary>
        internal List<RibbonSelectBoxItemInfo> RibbonFontNameItems;

        /// <summary>
        /// A settings, specifies the RichEdit fonts.
        /// </summary>
        protected FontSettings Settings { get; private set; }

        /// <summary>
        /// A settings, specifies RibbonSettings.
        /// </summary>
        protected RibbonSettings Ribbon { get; private set; }

        /// <summary>
        /// A settings, specifies the FontMapping settings.
        /// </summary>
        protected FontMappingsSettingsBuilder FontMappingSettingsBuilder { get; private set; }

        /// <summary>
        /// The ribbon settings are kept so that adding fonts can refresh the font-name drop-downs
        /// already present on the ribbon.
        /// </summary>
        internal FontsSettingsBuilder(FontSettings settings, RibbonSettings ribbon)
        {
            Settings = settings;
            Ribbon = ribbon;
            // The mapping builder is bound to Settings.Mappings once. Repeated Mapping calls
            // therefore add to one shared set of rules.
            FontMappingSettingsBuilder = new FontMappingsSettingsBuilder(Settings.Mappings);
        }

        /// <summary>
        /// Sets the path to the folder where the Fonts folder with loaded fonts are stored. 
        /// It is an internal server path. Relative URL addresses are not allowed. Also, you can specify an absolute URL address to the server. 
        /// Note the absolute URL address should start with the application's virtual root path.
        /// </summary>
        /// <param name="DefaultFolder">A String value that specifies the default folder.</param>
        /// <returns>The same settings builder instance.</returns>
        public FontsSettingsBuilder DefaultFolder(string DefaultFolder) { 
            this.Settings.DefaultFolder = DefaultFolder;
            return this;
        }

        /// <summary>
        /// Allows to adds a new font or a list of fonts to the Fonts collection.
        /// </summary>
        /// <param name="name">A string value that specifies the font name.</param>
        /// <param name="fontFamily">A string value that specifies the font family.</param>
        /// <returns>The same settings builder instance.</returns>
        public FontsSettingsBuilder AddFont(string name, string fontFamily)
        {
            // Delegates to the full overload with no Google Fonts and null file URIs, so the
            // ribbon refresh there also runs for this overload.
            AddFont(name, fontFamily, false, null, null, null, null);
            return this;
        }

        /// <summary>
        /// Allows to adds a new font or a list of fonts to the Fonts collection.
        /// </summary>
        /// <param name="name">A string value that specifies the font name.</param>
        /// <param name="fontFamily">A string value that specifies the font family.</param>
        /// <param name="useGoogleFonts">A Boolean value that specifies whether the Google Fonts should be used.</param>
        /// <returns>The same settings builder instance.</returns>
        public FontsSettingsBuilder AddFont(string name, string fontFamily, bool useGoogleFonts)
        {
            AddFont(name, fontFamily, useGoogleFonts, null, null, null, null);
            return this;
        }

        /// <summary>
        /// Allows to adds a new font or a list of fonts to the Fonts collection.
        /// </summary>
        /// <param name="name">A string value that specifies the font name.</param>
        /// <param name="fontFamily">A string value that specifies the font family.</param>
        /// <param name="regularFontUri">A string value that specifies the path to the font file (.ttf, .woff).</param>
        /// <param name="boldFontUri">A string value that specifies the path to the bold font file (.ttf, .woff).</param>
        /// <param name="italicFontUri">A string value that specifies the path to the italic font file (.ttf, .woff).</param>
        /// <param name="boldItalicFontUri">A string value that specifies the path to the bold italic font file (.ttf, .woff).</param>
        /// <returns>The same settings builder instance.</returns>
        public FontsSettingsBuilder AddFont(string name, string fontFamily, string regularFontUri, string boldFontUri, string italicFontUri, string boldItalicFontUri)
        {
            AddFont(name, fontFamily, false, regularFontUri, boldFontUri, italicFontUri, boldItalicFontUri);
            return this;
        }

        /// <summary>
        /// Allows to adds a new font or a list of fonts to the Fonts collection.
        /// </summary>
        /// <param name="name">A string value that specifies the font name.</param>
        /// <param name="fontFamily">A string value that specifies the font family.</param>
        /// <param name="useGoogleFonts">A Boolean value that specifies whether the Google Fonts should be used.</param>
        /// <param name="regularFontUri">A string value that specifies the path to the font file (.ttf, .woff).</param>
        /// <param name="boldFontUri">A string value that specifies the path to the bold font file (.ttf, .woff).</param>
        /// <param name="italicFontUri">A string value that specifies the path to the italic font file (.ttf, .woff).</param>
        /// <param name="boldItalicFontUri">A string value that specifies the path to the bold italic font file (.ttf, .woff).</param>
        /// <returns>The same settings builder instance.</returns>
        public FontsSettingsBuilder AddFont(string name, string fontFamily, bool useGoogleFonts, string regularFontUri, string boldFontUri, string italicFontUri, string boldItalicFontUri)
        {
            // Fonts are appended without a duplicate check. Adding the same name twice puts it
            // twice in the ribbon list.
            var font = new Font(name, fontFamily) { UseGoogleFonts = useGoogleFonts, RegularFontUri = regularFontUri, BoldFontUri = boldFontUri, ItalicFontUri = italicFontUri, BoldItalicFontUri = boldItalicFontUri };
            Settings.Fonts.Add(font);
            // The font list in the ribbon is rebuilt after every add. With n fonts added one at a
            // time, that is n full rebuilds of each font-name item.
            ChangeRibbonFontNames();
            return this;
        }

        /// <summary>
        /// Provides rules for mapping of fonts.
        /// </summary>
        /// <param name="configure">Supplied object to configure the Collection.</param>
        /// <returns>The same settings builder instance.</returns>
        public FontsSettingsBuilder Mapping(Action<FontMappingsSettingsBuilder> configure)
        {
            configure(FontMappingSettingsBuilder);
            return this;
        }

        /// <summary>
        /// Adds default fonts to the Fonts collection.
        /// </summary>
        /// <returns>The same settings builder instance.</returns>
        public FontsSettingsBuilder AddDefaultFonts() {
            // Each default name is used as both the font name and the family. Because it goes
            // through AddFont, the ribbon is refreshed once per name.
            foreach (var fontName in RibbonItemsData.FontNames)
                AddFont(fontName, fontName);
            return this;
        }

        internal void ChangeRibbonFontNames() {
            void addItem(RibbonItemInfo item)
            {
                // Ribbon items are matched by name against the FontName command number written as
                // a string. The cast assumes any item carrying that name is a select box; any
                // other type would throw here.
                if (item.Name == ((int)RichEditCommand.FontName).ToString()) {
                    RibbonFontNameItems.Add((RibbonSelectBoxItemInfo)item);
                }
            }
            // Ribbon items are collected only once. Font-name items added to the ribbon after the
            // first font was added are not found and get no data source.
            if (RibbonFontNameItems == null) {
                RibbonFontNameItems = new List<RibbonSelectBoxItemInfo>();
                // Tabs of contextual categories are searched as well, so every FontName box
                // anywhere on the ribbon stays in sync.
                foreach (var tab in Ribbon.Tabs) {
                    foreach (var item in tab.Items) {
                        addItem(item);
                    }
                }
                // This walks the ribbon once, on the first call only.
                foreach (var categories in Ribbon.ContextTabCategories) {
                    foreach (var tab in categories.Items) {
                        foreach (var item in tab.Items) {
                            addItem(item);
                        }
                    }
                }
            }
            foreach (var item in RibbonFontNameItems) {
                // The whole data source is replaced with a new collection holding every current
                // font, so the order follows Settings.Fonts. For example, after three AddFont
                // calls each box lists those three names.
                item.DataSource = new System.Collections.ObjectModel.Collection<RibbonSelectBoxSubItemInfo>(Settings.Fonts.Select(font => new RibbonSelectBoxSubItemInfo(font.Name, font.Name)).ToList());
            }
        }
    }

    /// <summary>
    /// Allows to specify the RichEdit fonts mapping.
    /// </summary>
    public class FontMappingsSettingsBuilder
    {
        /// <summary>
        /// A settings, specifies the RichEdit fonts mapping.
        /// </summary>
        protected FontMapping Settings { get; private set; }

        internal FontMappingsSettingsBuilder(FontMapping mapping)
        {
            Settings = mapping;
        }

        /// <summary>
        /// Provides fonts by default. 
        /// </summary>
        /// <param name="defaultFontName">A string value that specifies default fonts.</param>
        /// <returns>The same settings builder instance.</returns>
        public FontMappingsSettingsBuilder DefaultFontName(string defaultFontName)
        {
            this.Settings.DefaultFontName = defaultFontName;
            return this;
        }

        /// <summary>
        /// Adds a mapping rule. 
        /// </summary>
        /// <param name="sourceFontFamily">A string value that specifies the source font family.</param>
        /// <param name="destinationFontName">A string value that specifies the destination font name.</param>
        /// <returns>The same settings builder instance.</returns>
        public FontMappingsSettingsBuilder AddRule(string sourceFontFamily, string destinationFontName)
        {
            // Rules are appended without a duplicate check, in call order.
            var rule = new FontMappingRule(sourceFontFamily, destinationFontName);
            this.Settings.Rules.Add(rule);
            return this;
        }
    }

}
