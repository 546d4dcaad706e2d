/*
 * Builds and caches per-culture tables that map format-string characters to NumberFormatDesignator
 * flags and back, together with the culture's short date, long date and long time formats.
 * NumberFormatLocalizer picks a letter table by the culture's LCID and merges it with the
 * culture's separators from CulturePatterns and with fixed symbols. It then derives the reverse
 * lookup from designator to character. CulturePatterns turns the .NET date and time patterns into
 * format strings, parses them through the WorkbookDataContext and swaps literal separators for
 * separator elements. Initialize must run before SetCulture, and at most one invariant and one
 * custom localization are cached at a time.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Model.NumberFormatting {

    public class NumberFormatLocalizer {
        /// <summary>
        /// The localization returned by Localization. While CreateLocalization parses the .NET
        /// formats it briefly points at the invariant localization.
        /// </summary>
        NumberFormatLocalization currentLocalization;
        /// <summary>
        /// Set only through Initialize. It is reused whenever SetCulture receives the very same
        /// CultureInfo instance.
        /// </summary>
        NumberFormatLocalization cachedInvariantLocalization;
        /// <summary>
        /// Holds the most recently built localization, so only one non-invariant culture stays
        /// cached. After Initialize it is the same object as the invariant cache.
        /// </summary>
        NumberFormatLocalization cachedCustomLocalization;

        /// <summary>
        /// Leaves all three localizations null. Initialize therefore has to run before SetCulture,
        /// which reads currentLocalization.Culture.
        /// </summary>
        public NumberFormatLocalizer() {
        }
        public NumberFormatLocalization Localization { get { return currentLocalization; } }
        public NumberFormatLocalization CachedCustomLocalization { get { return cachedCustomLocalization; } }
        public NumberFormatLocalization CachedInvariantLocalization { get { return cachedInvariantLocalization; } }

        /// <summary>
        /// Builds the invariant localization and stores it in the current, custom and invariant
        /// slots in one step.
        /// </summary>
        public void Initialize(WorkbookDataContext context) {

            CreateLocalization(CultureInfo.InvariantCulture, context, true);
        }

        /// <summary>
        /// Cultures are compared with ==, which for CultureInfo compares references, so an equal
        /// culture held in another instance misses the caches and is rebuilt. Switching back and
        /// forth between two non-invariant cultures rebuilds each one every time, because building
        /// a culture replaces the custom cache.
        /// </summary>
        public void SetCulture(CultureInfo culture, WorkbookDataContext context) {
            if (currentLocalization.Culture == culture)
                return;

            if (cachedInvariantLocalization.Culture == culture)
                currentLocalization = cachedInvariantLocalization;
            else if (cachedCustomLocalization.Culture == culture)
                currentLocalization = cachedCustomLocalization;
            else
                CreateLocalization(culture, context);
        }

        /// <summary>
        /// Builds the designator maps first and then fills in the date and time formats. The second
        /// step needs the new localization object to exist, but it runs with the invariant
        /// localization in place.
        /// </summary>
        void CreateLocalization(CultureInfo culture, WorkbookDataContext context, bool invariant = false) {
            CulturePatterns patterns = new CulturePatterns(culture);
            NumberFormatLocalization localization = CreateLocalization(culture, patterns);
            // Publishes the new localization before parsing, so it is already cached when the
            // formats are filled in. With invariant set, it also becomes the invariant cache
            // before the switch below reads that cache.
            this.currentLocalization = this.cachedCustomLocalization = localization;

            if (invariant)
                this.cachedInvariantLocalization  = localization;

            // The converted .NET patterns are written with invariant letters such as d, M, y, h
            // and AM/PM, so while they are parsed Localization reports the invariant localization.
            // The finally block restores the new localization even when parsing throws.
            currentLocalization = cachedInvariantLocalization;
            try {
                patterns.SetNetFormats(localization, context);
            } finally {
                currentLocalization = localization;
            }
        }

        NumberFormatLocalization CreateLocalization(CultureInfo culture, CulturePatterns patterns) {
            // A neutral culture is replaced by the specific culture created from its name for the
            // separator-independent letter lookup. The culture passed in is still handed to the
            // localization as its first argument.
            CultureInfo specificCulture = culture.IsNeutralCulture ? CultureInfoExtensions.CreateSpecificCulture(culture.Name) : culture;

            string generalDesignator;
            Dictionary<char, NumberFormatDesignator> designators = GenerateDesignators(culture, specificCulture, patterns, out generalDesignator);
            Dictionary<NumberFormatDesignator, char> chars = GenerateChars(designators);

            return new NumberFormatLocalization(culture, specificCulture, generalDesignator, designators, chars);
        }

        /// <summary>
        /// Order matters because most later steps add only missing keys. Separators win over
        /// localized letters, and localized letters win over fixed symbols. Only '#', '0', ';' and
        /// the General letters overwrite or combine. For example, a culture with ',' decimal, '.'
        /// group and '.' date separators maps '.' to GroupSeparator|DateSeparator before any letter
        /// is added.
        /// </summary>
        Dictionary<char,NumberFormatDesignator> GenerateDesignators(CultureInfo culture, CultureInfo specificCulture, CulturePatterns patterns, out string generalDesignator) {
            Dictionary<char, NumberFormatDesignator> designators = new Dictionary<char, NumberFormatDesignator>();
            // AddSymbol ORs the flags when two separators share a character, so none of them is
            // lost.
            AddSeparator(designators, patterns.DecimalSeparator, NumberFormatDesignator.DecimalSeparator);
            AddSeparator(designators, patterns.GroupSeparator, NumberFormatDesignator.GroupSeparator);
            AddSeparator(designators, patterns.DateSeparator, NumberFormatDesignator.DateSeparator);
            AddSeparator(designators, patterns.TimeSeparator, NumberFormatDesignator.TimeSeparator);
            // '/' is always mapped. When it is also the culture's date separator, it ends up as
            // DateSeparator|FractionOrDateSeparator.
            AddSeparator(designators, '/', NumberFormatDesignator.FractionOrDateSeparator);

            // Add the users localized designators (both lower & upper case)
            Designators localized = Generate(specificCulture);
            generalDesignator = localized.GeneralDesignator;
            for (int i = 0; i < localized.Values.Length; i++) {
                Designator designator = localized.Values[i];
                // A letter is skipped when either its lower or upper form is already taken, for
                // example by a separator. A letter that is added always gets both cases with the
                // same flags.
                AddSymbolIfNotExistsLowerUpper(designators, designator.Key, designator.Value);
            }

            // Add all the none localizable designators
            AddSymbolIfNotExists(designators, '上', NumberFormatDesignator.AmPmChinese);
            AddSymbolIfNotExists(designators, '*', NumberFormatDesignator.Asterisk);
            AddSymbolIfNotExists(designators, '@', NumberFormatDesignator.At);
            AddSymbolIfNotExists(designators, '\\', NumberFormatDesignator.Backslash);
            AddSymbolIfNotExists(designators, '[', NumberFormatDesignator.Bracket);
            // '#', '0' and ';' are assigned outright, replacing whatever a separator or letter put
            // there, so the digit placeholders and the section separator keep their meaning.
            designators['#'] = NumberFormatDesignator.DigitEmpty;
            AddSymbolIfNotExists(designators, '?', NumberFormatDesignator.DigitSpace);
            designators['0'] = NumberFormatDesignator.DigitZero;
            designators[';'] = NumberFormatDesignator.EndOfPart;
            AddSymbolIfNotExists(designators, 'e', NumberFormatDesignator.InvariantYear);
            AddSymbolIfNotExists(designators, 'E', NumberFormatDesignator.Exponent);
            AddSymbolIfNotExists(designators, '%', NumberFormatDesignator.Percent);
            AddSymbolIfNotExists(designators, '"', NumberFormatDesignator.Quote);
            // 'b' and 'B' become ThaiYear only if neither is already in use.
            AddSymbolIfNotExistsLowerUpper(designators, 'b', NumberFormatDesignator.ThaiYear);
            AddSymbolIfNotExists(designators, '_', NumberFormatDesignator.Underline);

            // Both "General" & "G" can be used
            char generalSymbol = generalDesignator[0];
            AddSymbol(designators, generalSymbol, NumberFormatDesignator.General);
            AddSymbol(designators, Char.ToLowerInvariant(generalSymbol), NumberFormatDesignator.General);

            return designators;
        }

        /// <summary>
        /// Reverses the map. Each listed flag points to the first symbol carrying it that is met
        /// while enumerating the keys. A value holding none of the listed flags is stored whole
        /// against its symbol. For invariant 'm' (Month|Minute), both Month and Minute map to 'm',
        /// while DigitEmpty maps to '#'. chars.Add throws if two symbols carry the same unlisted
        /// value, so each such value must come from a single key.
        /// </summary>
        Dictionary<NumberFormatDesignator, char> GenerateChars(Dictionary<char, NumberFormatDesignator> designators) {
            Dictionary<NumberFormatDesignator, char> chars = new Dictionary<NumberFormatDesignator, char>();

            foreach (char symbol in designators.Keys) {
                NumberFormatDesignator designator = designators[symbol];

                bool combined = false;

                combined |= AddDesignator(chars, designator, NumberFormatDesignator.AmPm, symbol);
                combined |= AddDesignator(chars, designator, NumberFormatDesignator.Year, symbol);
                combined |= AddDesignator(chars, designator, NumberFormatDesignator.InvariantYear, symbol);
                combined |= AddDesignator(chars, designator, NumberFormatDesignator.Month, symbol);
                combined |= AddDesignator(chars, designator, NumberFormatDesignator.Minute, symbol);
                
                combined |= AddDesignator(chars, designator, NumberFormatDesignator.DateSeparator, symbol);
                combined |= AddDesignator(chars, designator, NumberFormatDesignator.DecimalSeparator, symbol);
                combined |= AddDesignator(chars, designator, NumberFormatDesignator.FractionOrDateSeparator, symbol);
                combined |= AddDesignator(chars, designator, NumberFormatDesignator.GroupSeparator, symbol);
                combined |= AddDesignator(chars, designator, NumberFormatDesignator.TimeSeparator, symbol);
              
                combined |= AddDesignator(chars, designator, NumberFormatDesignator.Day, symbol);
                combined |= AddDesignator(chars, designator, NumberFormatDesignator.Second, symbol);
                combined |= AddDesignator(chars, designator, NumberFormatDesignator.General, symbol);
                combined |= AddDesignator(chars, designator, NumberFormatDesignator.JapaneseEra, symbol);

                combined |= AddDesignator(chars, designator, NumberFormatDesignator.DayOfWeek, symbol);
                combined |= AddDesignator(chars, designator, NumberFormatDesignator.Hour, symbol);
                combined |= AddDesignator(chars, designator, NumberFormatDesignator.ThaiYear, symbol);

                // Reached for symbols such as '上', '*' or '@', whose flags are not in the list
                // above. 'a' with AmPm|AmPmChinese counts as combined through AmPm, so the
                // AmPmChinese entry comes from '上'.
                if (!combined)
                    chars.Add(designator, symbol);
            }

            return chars;
        }

        /// <summary>
        /// Returns true when the symbol's flags include symbolDesignator, and adds the pair only if
        /// that flag has no symbol yet. A flag that is already taken still counts as combined, so
        /// the caller does not store the symbol again as a whole value.
        /// </summary>
        bool AddDesignator(
            Dictionary<NumberFormatDesignator, char> chars,
            NumberFormatDesignator designator,
            NumberFormatDesignator symbolDesignator,
            char symbol
        ) {
            // The > 0 test treats NumberFormatDesignator as bit flags; any overlapping bit counts.
            if ((designator & symbolDesignator) > 0) {
                if (!chars.ContainsKey(symbolDesignator))
                    chars.Add(symbolDesignator, symbol);
                
                return true;
            }
            else 
                return false;
        }
        /// <summary>
        /// A null separator adds nothing. CulturePatterns returns null when the culture's separator
        /// is missing or too long.
        /// </summary>
        void AddSeparator(Dictionary<char, NumberFormatDesignator> designators, char? separator, NumberFormatDesignator designator) {
            if (separator != null)
                AddSymbol(designators, (char)separator, designator);
        }
        /// <summary>
        /// Combines flags rather than replacing them, so one character may carry several meanings
        /// at once.
        /// </summary>
        void AddSymbol(Dictionary<char, NumberFormatDesignator> designators, char symbol, NumberFormatDesignator designator) {
            if (designators.ContainsKey(symbol))
                designators[symbol] |= designator;
            else
                designators.Add(symbol, designator);
        }

        /// <summary>
        /// Both cases receive the same designator. The whole pair is skipped if either case already
        /// exists, so an existing mapping is never mixed with the new one.
        /// </summary>
        static void AddSymbolIfNotExistsLowerUpper(Dictionary<char, NumberFormatDesignator> designators, char symbol, NumberFormatDesignator designator) {
            char symbolUpper = Char.ToUpperInvariant(symbol);
            if (designators.ContainsKey(symbol) || designators.ContainsKey(symbolUpper)) return;

            designators.Add(symbol, designator);
            designators.Add(symbolUpper, designator);
        }

        /// <summary>
        /// The first writer wins; later calls for the same character are ignored without error.
        /// </summary>
        static void AddSymbolIfNotExists(Dictionary<char, NumberFormatDesignator> designators, char symbol, NumberFormatDesignator designator) {
            if (!designators.ContainsKey(symbol))
                designators.Add(symbol, designator);
        }

        #region Generate platform design by platform defined culture info

        /// <summary>
        /// Chooses the letter table from the LCID returned by the GetLCID extension. Any LCID that
        /// is not listed, as well as 127, falls back to the invariant letters. For example, 1031
        /// selects the German table, where 't' is Day and 'j' is Year.
        /// </summary>
        static Designators Generate(CultureInfo specificCulture) {
            int lcid = specificCulture.GetLCID();

            switch (lcid) {
                case 127: // Invariant
                    return InvariantDesignators();
                case 1133: // Bashkir (Russia)
                case 1059: // Belarusian (Belarus)
                case 1087: // Kazakh (Kazakhstan)
                case 1049: // Russian (Russia)
                case 1157: // Yakut (Russia)
                case 1092: // Tatar (Russia)
                case 2115: // Uzbek, Cyrillic (Uzbekistan)
                case 1091: // Uzbek, Latin (Uzbekistan)
                    return RussianDesignators();
                case 1156: // Alsatian (France)
                case 1150: // Breton (France)
                case 1155: // Corsican (France)
                case 2060: // French (Belgium)
                case 3084: // French (Canada)
                case 1036: // French (France)
                case 4108: // French (Switzerland)
                case 1154: // Occitan (France)
                    return FrenchDesignators();
                case 1069: // Basque (Basque)
                case 1027: // Catalan (Catalan)
                case 1110: // Galician (Galician)
                case 2058: // Spanish (Mexico)
                case 3082: // Spanish (Spain)
                case 2051: // Catalan (Valencia)
                    return SpanishDesignators();
                case 1046: // Portuguese (Brasil)
                    return PortugueseBrazilDesignators();
                case 2070: // Portuguese, Portugal
                    return PortuguesePortugalDesignators();
                case 1029: // Czech, Czech
                    return CzechDesignators();
                case 1030: // Danish (Denmark)
                case 1044: // Norwegian, Bokmal (Norway)
                case 2068: // Norwegian, Nynorsk (Norway)
                case 4155: // Lule Sami (Norway)
                case 5179: // Lule Sami (Sweden)
                case 1083: // Northern Sami (Norway)
                case 2107: // Northern Sami (Sweden)
                case 6203: // Southern Sami (Norway)
                case 7227:  // Southern Sami (Sweden)
                case 1053: // Swedish (Sweden)
                    return DanishDesignators();
                case 2067: // Dutch (Belgium)
                case 1043: // Dutch (Netherlands)
                case 1122: // Frisian (Netherlands)
                    return DutchDesignators();
                case 1035: // Finish (Finland)
                case 9275: // Inari Sami (Finland)
                case 3131: // Northern Sami, Finland
                case 8251: // Sami, Skolt, Finland
                case 2077: // Swedish, Finland
                    return FinnishDesignators();
                case 3079: // German (Austria)
                case 1031: // German (Germany)
                case 5127: // German (Liechtenstein)
                case 2055: // German (Switzerland)
                case 2094: // Lower Sorbian, Germany
                case 1070: // Upper Sorbian, Germany
                    return GermanDesignators();
                case 1032: // Greek (Greece)
                    return GreekDesignators();
                case 1038: // Hungarian (Hungary)
                    return HungarianDesignators();
                case 1040: // Italian (Italy)
                case 2064: // Italian (Switzerland)
                    return ItalianDesignators();
                case 1045: // Polish (Poland)
                    return PolishDesignators();
                case 1055: // Turkish (Turkey)
                    return TurkishDesignators();
                default:
                    return InvariantDesignators();
            }
        }

        /// <summary>
        /// Each table pairs the word used for the General format with lowercase letters;
        /// AddSymbolIfNotExistsLowerUpper adds the uppercase forms. Here 'a' stands for both AmPm
        /// and AmPmChinese, and 'm' for both Month and Minute, which GenerateChars maps to the same
        /// symbol.
        /// </summary>
        static Designators InvariantDesignators() {
            return 
                new Designators("General", new Designator[] {
                    new Designator('a', NumberFormatDesignator.AmPm | NumberFormatDesignator.AmPmChinese),  // "am/pm"
                    new Designator('d', NumberFormatDesignator.Day),
                    new Designator('h', NumberFormatDesignator.Hour),
                    new Designator('m', NumberFormatDesignator.Month | NumberFormatDesignator.Minute),
                    new Designator('s', NumberFormatDesignator.Second),
                    new Designator('y', NumberFormatDesignator.Year),
                    new Designator('g', NumberFormatDesignator.JapaneseEra)
                }
            );
        }

        /// <summary>
        /// Same shape as the invariant table, but with Cyrillic letters for day, hour,
        /// month/minute, second and year. 'a' and 'g' stay Latin.
        /// </summary>
        static Designators RussianDesignators() {
            // http://office.microsoft.com/uk-ua/excel-help/xl0000932.aspx

            // Designator group separators are: \, [, ; and ]

            return
                new Designators("Основной", new Designator[] {
                    new Designator('a', NumberFormatDesignator.AmPm | NumberFormatDesignator.AmPmChinese),  // "am/pm"
                    new Designator('д', NumberFormatDesignator.Day),
                    new Designator('ч', NumberFormatDesignator.Hour),
                    new Designator('м', NumberFormatDesignator.Month | NumberFormatDesignator.Minute),
                    new Designator('с', NumberFormatDesignator.Second),
                    new Designator('г', NumberFormatDesignator.Year),
                    new Designator('g', NumberFormatDesignator.JapaneseEra)
                }
            );
        }

        /// <summary>
        /// 'a' carries AmPm|Year, so GenerateChars maps both AmPm and Year to 'a'. 'o' adds
        /// DayOfWeek, which the invariant table lacks. The general word makes 'S' and 's'
        /// Second|General.
        /// </summary>
        static Designators FrenchDesignators() {
            return
                new Designators("Standard", new Designator[] {
                    new Designator('o', NumberFormatDesignator.DayOfWeek ),
                    new Designator('a', NumberFormatDesignator.AmPm | NumberFormatDesignator.Year),  
                    new Designator('j', NumberFormatDesignator.Day),
                    new Designator('h', NumberFormatDesignator.Hour),
                    new Designator('m', NumberFormatDesignator.Month | NumberFormatDesignator.Minute),
                    new Designator('s', NumberFormatDesignator.Second),
                    new Designator('g', NumberFormatDesignator.JapaneseEra)
                }
            );
        }

        /// <summary>
        /// Same flag layout as the French table, except that 'd' is Day.
        /// </summary>
        static Designators SpanishDesignators() {
            return
                new Designators("Estándar", new Designator[] {
                    new Designator('o', NumberFormatDesignator.DayOfWeek ),
                    new Designator('a', NumberFormatDesignator.AmPm | NumberFormatDesignator.Year),  
                    new Designator('d', NumberFormatDesignator.Day),
                    new Designator('h', NumberFormatDesignator.Hour),
                    new Designator('m', NumberFormatDesignator.Month | NumberFormatDesignator.Minute),
                    new Designator('s', NumberFormatDesignator.Second),
                    new Designator('g', NumberFormatDesignator.JapaneseEra)
                }
            );
        }

        /// <summary>
        /// Same letters as the Spanish table; only the general word differs.
        /// </summary>
        static Designators PortugueseBrazilDesignators() {
            return
                new Designators("Geral", new Designator[] {
                    new Designator('o', NumberFormatDesignator.DayOfWeek ),
                    new Designator('a', NumberFormatDesignator.AmPm | NumberFormatDesignator.Year),  
                    new Designator('d', NumberFormatDesignator.Day),
                    new Designator('h', NumberFormatDesignator.Hour),
                    new Designator('m', NumberFormatDesignator.Month | NumberFormatDesignator.Minute),
                    new Designator('s', NumberFormatDesignator.Second),
                    new Designator('g', NumberFormatDesignator.JapaneseEra)
                }
            );
        }

        /// <summary>
        /// Same letters as the Brazilian table; only the general word differs.
        /// </summary>
        static Designators PortuguesePortugalDesignators() {
            return
                new Designators("Estandar", new Designator[] {
                    new Designator('o', NumberFormatDesignator.DayOfWeek ),
                    new Designator('a', NumberFormatDesignator.AmPm | NumberFormatDesignator.Year),  
                    new Designator('d', NumberFormatDesignator.Day),
                    new Designator('h', NumberFormatDesignator.Hour),
                    new Designator('m', NumberFormatDesignator.Month | NumberFormatDesignator.Minute),
                    new Designator('s', NumberFormatDesignator.Second),
                    new Designator('g', NumberFormatDesignator.JapaneseEra)
                }
            );
        }

        /// <summary>
        /// Year uses 'r'; the other letters match the invariant table.
        /// </summary>
        static Designators CzechDesignators() {
            return
                new Designators("Vęeobecný", new Designator[] {
                    new Designator('a', NumberFormatDesignator.AmPm | NumberFormatDesignator.AmPmChinese),  
                    new Designator('d', NumberFormatDesignator.Day),
                    new Designator('h', NumberFormatDesignator.Hour),
                    new Designator('m', NumberFormatDesignator.Month | NumberFormatDesignator.Minute),
                    new Designator('s', NumberFormatDesignator.Second),
                    new Designator('r', NumberFormatDesignator.Year),
                    new Designator('g', NumberFormatDesignator.JapaneseEra)
                }
            );
        }

        /// <summary>
        /// Hour is 't' and Year is 'å', whose upper form 'Å' comes from ToUpperInvariant.
        /// "Standard" makes 'S' and 's' Second|General.
        /// </summary>
        static Designators DanishDesignators() {
            return
                new Designators("Standard", new Designator[] {
                    new Designator('a', NumberFormatDesignator.AmPm | NumberFormatDesignator.AmPmChinese),  
                    new Designator('d', NumberFormatDesignator.Day),
                    new Designator('t', NumberFormatDesignator.Hour),
                    new Designator('m', NumberFormatDesignator.Month | NumberFormatDesignator.Minute),
                    new Designator('s', NumberFormatDesignator.Second),
                    new Designator('å', NumberFormatDesignator.Year),
                    new Designator('g', NumberFormatDesignator.JapaneseEra)
                }
            );
        }

        /// <summary>
        /// Hour is 'u' and Year is 'j'; the other letters match the invariant table.
        /// </summary>
        static Designators DutchDesignators() {
            return
                new Designators("Standaard", new Designator[] {
                    new Designator('a', NumberFormatDesignator.AmPm | NumberFormatDesignator.AmPmChinese),  
                    new Designator('d', NumberFormatDesignator.Day),
                    new Designator('u', NumberFormatDesignator.Hour),
                    new Designator('m', NumberFormatDesignator.Month | NumberFormatDesignator.Minute),
                    new Designator('s', NumberFormatDesignator.Second),
                    new Designator('j', NumberFormatDesignator.Year),
                    new Designator('g', NumberFormatDesignator.JapaneseEra)
                }
            );
        }

        /// <summary>
        /// Month and Minute are split here: 'k' is Month and 'm' is only Minute, so GenerateChars
        /// maps them to different symbols. The general word puts General on 'Y' and 'y', which
        /// carry nothing else in this table.
        /// </summary>
        static Designators FinnishDesignators() {
            return
                new Designators("Yleinen", new Designator[] {
                    new Designator('a', NumberFormatDesignator.AmPm | NumberFormatDesignator.AmPmChinese),  
                    new Designator('p', NumberFormatDesignator.Day),
                    new Designator('t', NumberFormatDesignator.Hour),
                    new Designator('m', NumberFormatDesignator.Minute),
                    new Designator('k', NumberFormatDesignator.Month ),
                    new Designator('s', NumberFormatDesignator.Second),
                    new Designator('v', NumberFormatDesignator.Year),
                    new Designator('g', NumberFormatDesignator.JapaneseEra)
                }
            );
        }

        /// <summary>
        /// Day is 't' and Year is 'j'. "Standard" makes 's' and 'S' Second|General.
        /// </summary>
        static Designators GermanDesignators() {
            return
                new Designators("Standard", new Designator[] {
                    new Designator('a', NumberFormatDesignator.AmPm | NumberFormatDesignator.AmPmChinese),  
                    new Designator('t', NumberFormatDesignator.Day),
                    new Designator('h', NumberFormatDesignator.Hour),
                    new Designator('m', NumberFormatDesignator.Month | NumberFormatDesignator.Minute),
                    new Designator('s', NumberFormatDesignator.Second),
                    new Designator('j', NumberFormatDesignator.Year),
                    new Designator('g', NumberFormatDesignator.JapaneseEra)
                }
            );
        }

        /// <summary>
        /// Greek letters cover every date and time part, with Minute 'λ' and Month 'μ' kept apart.
        /// The general word begins with 'Γ', and its lowercase form 'γ' also maps to General.
        /// </summary>
        static Designators GreekDesignators() {
            return
                new Designators("Γενικός τύπος", new Designator[] {
                    new Designator('a', NumberFormatDesignator.AmPm | NumberFormatDesignator.AmPmChinese),  
                    new Designator('η', NumberFormatDesignator.Day),
                    new Designator('ω', NumberFormatDesignator.Hour),
                    new Designator('λ', NumberFormatDesignator.Minute),
                    new Designator('μ', NumberFormatDesignator.Month),
                    new Designator('δ', NumberFormatDesignator.Second),
                    new Designator('ε', NumberFormatDesignator.Year),
                    new Designator('g', NumberFormatDesignator.JapaneseEra)
                }
            );
        }

        /// <summary>
        /// 'm' is Second and 'h' is Month here, with 'p' for Minute, so these letters mean
        /// different parts than in most tables. "Normál" makes 'n' and 'N' Day|General.
        /// </summary>
        static Designators HungarianDesignators() {
            return
                new Designators("Normál", new Designator[] {
                    new Designator('a', NumberFormatDesignator.AmPm | NumberFormatDesignator.AmPmChinese),  
                    new Designator('n', NumberFormatDesignator.Day),
                    new Designator('ó', NumberFormatDesignator.Hour),
                    new Designator('p', NumberFormatDesignator.Minute),
                    new Designator('h', NumberFormatDesignator.Month ),
                    new Designator('m', NumberFormatDesignator.Second),
                    new Designator('é', NumberFormatDesignator.Year),
                    new Designator('g', NumberFormatDesignator.JapaneseEra)
                }
            );
        }

        /// <summary>
        /// Day uses 'g', so JapaneseEra moves to 'x'. "Standard" makes 's' and 'S' Second|General.
        /// </summary>
        static Designators ItalianDesignators() {
            return
                new Designators("Standard", new Designator[] {
                    new Designator('o', NumberFormatDesignator.DayOfWeek ),
                    new Designator('a', NumberFormatDesignator.AmPm | NumberFormatDesignator.Year),                      
                    new Designator('g', NumberFormatDesignator.Day),
                    new Designator('h', NumberFormatDesignator.Hour),
                    new Designator('m', NumberFormatDesignator.Month | NumberFormatDesignator.Minute),
                    new Designator('s', NumberFormatDesignator.Second),
                    new Designator('x', NumberFormatDesignator.JapaneseEra)
                }
            );
        }

        /// <summary>
        /// 'g' carries Hour|JapaneseEra and Year is 'r'. "Standardowy" makes 's' and 'S'
        /// Second|General.
        /// </summary>
        static Designators PolishDesignators() {
            return
                new Designators("Standardowy", new Designator[] {
                    new Designator('a', NumberFormatDesignator.AmPm | NumberFormatDesignator.AmPmChinese),  
                    new Designator('d', NumberFormatDesignator.Day),
                    new Designator('g', NumberFormatDesignator.Hour | NumberFormatDesignator.JapaneseEra),
                    new Designator('m', NumberFormatDesignator.Month | NumberFormatDesignator.Minute),
                    new Designator('s', NumberFormatDesignator.Second),
                    new Designator('r', NumberFormatDesignator.Year)
                }
            );
        }

        /// <summary>
        /// 'a' adds Month to the two am/pm flags, 'g' combines Day and JapaneseEra, 'd' is Minute
        /// and 'n' is Second. "Genel" makes 'g' and 'G' Day|JapaneseEra|General.
        /// </summary>
        static Designators TurkishDesignators() {
            return
                new Designators("Genel", new Designator[] {
                    new Designator('a', NumberFormatDesignator.AmPm | NumberFormatDesignator.AmPmChinese | NumberFormatDesignator.Month),  
                    new Designator('g', NumberFormatDesignator.Day | NumberFormatDesignator.JapaneseEra),
                    new Designator('s', NumberFormatDesignator.Hour),
                    new Designator('d', NumberFormatDesignator.Minute),
                    new Designator('n', NumberFormatDesignator.Second),
                    new Designator('y', NumberFormatDesignator.Year),
                }
            );
        }
        #endregion
    }

    /// <summary>
    /// Reads a culture's separators as single characters and produces the .NET-derived date and
    /// time formats for a localization. The separators are also used to recognise literal separator
    /// text in those formats.
    /// </summary>
    public class CulturePatterns {
        readonly char? decimalSeparator;
        readonly char? groupSeparator;
        readonly char? dateSeparator;
        readonly char? timeSeparator;

        public CulturePatterns(CultureInfo culture) {
            this.decimalSeparator = GetSeparator(culture.NumberFormat.NumberDecimalSeparator);
            this.groupSeparator = GetSeparator(culture.NumberFormat.NumberGroupSeparator);
            // A whitespace group separator, such as a non-breaking space, is stored as a plain
            // space, so the designator map uses ' ' for GroupSeparator.
            if (this.groupSeparator != null && char.IsWhiteSpace(this.groupSeparator.Value))
                this.groupSeparator = ' ';

            // The date separator may be longer than one character and keeps only its first
            // character; for example ". " gives '.'. The decimal, group and time separators become
            // null when they are longer than one character.
            this.dateSeparator = GetSeparator(culture.GetDateSeparator(), int.MaxValue);
            this.timeSeparator = GetSeparator(culture.GetTimeSeparator());
        }

        /// <summary>
        /// Returns null for null, empty or too-long input, otherwise the first character.
        /// </summary>
        char? GetSeparator(string separator, int maxLength = 1) {
            if (string.IsNullOrEmpty(separator) || separator.Length > maxLength)
                return null;

            return separator[0];
        }

        public char? DecimalSeparator { get { return this.decimalSeparator; } }
        public char? GroupSeparator { get { return this.groupSeparator; } }
        public char? DateSeparator { get { return this.dateSeparator; } }
        public char? TimeSeparator { get { return this.timeSeparator; } }

        public void SetNetFormats(NumberFormatLocalization localization, WorkbookDataContext context) {
            CultureInfo culture = localization.Culture;

            // The flag is forced to true for the three parses. The finally block restores its
            // previous value, even if a parse throws.
            bool suppress = context.SuppressSameNumberFormatChecks;
            context.SuppressSameNumberFormatChecks = true;
            try {
                localization.ShortDate = GetFormat(GetShortDatePattern(culture), context);
                localization.LongDate = GetFormat(culture.DateTimeFormat.LongDatePattern, context);
                localization.LongTime = GetFormat(culture.DateTimeFormat.LongTimePattern, context);
            } finally {
                context.SuppressSameNumberFormatChecks = suppress;
            }
        }

        /// <summary>
        /// A null or empty .NET pattern, or a parse that yields null, falls back to
        /// NumberFormat.Generic. A parsed format has its literal separators replaced before it is
        /// returned.
        /// </summary>
        NumberFormat GetFormat(string pattern, WorkbookDataContext context) {
            if (!String.IsNullOrEmpty(pattern)) {
                pattern = NetToExcelFormat((string)pattern);
                NumberFormat result = context.ParseNumberFormat(pattern);
                if (result != null) {
                    ConvertSeparators(result);
                    return result;
                }
            }

            return NumberFormat.Generic;
        }

        /// <summary>
        /// Converts a .NET pattern to format-string syntax. Single quotes become double quotes,
        /// quoted text is copied as is, and outside quotes every character except 't' is copied
        /// unchanged. A run of 't' is held back until the next non-'t' character or the end. A
        /// single 't' is written back as 't', and two or more become "AM/PM". For example, "h:mm
        /// tt" becomes "h:mm AM/PM" and "H:mm t" stays "H:mm t".
        /// </summary>
        string NetToExcelFormat(string pattern) {
            StringBuilder builder = new StringBuilder();
            bool insideQuote = false;

            // "tt" is a special case.  We don't want to write "AM/PM" twice.
            int t = -1;

            for (int i = 0; i < pattern.Length; i++) {
                char c = pattern[i];

                if (c == '\'') {
                    c = '"';
                    insideQuote = !insideQuote;
                    builder.Append(c);
                } else if (insideQuote) 
                    builder.Append(c);
                else if (c == 't') {
                    if (t < 0)
                        t = i;
                } else if (t < 0) 
                    builder.Append(c);
                else 
                    ConvertAMPM(builder, i, c, ref t);
            }

            if (insideQuote)
                return string.Empty; // Mismatched quotes

            // A run of 't' at the very end is flushed here with no following character.
            if (t >= 0)
                ConvertAMPM(builder, pattern.Length, null, ref t);

            return builder.ToString();
        }

        /// <summary>
        /// first == i - 1 means the run was a single 't', which is written back followed by c. A
        /// longer run writes "AM/PM", and c itself is not appended. Either way the pending index is
        /// cleared.
        /// </summary>
        void ConvertAMPM(StringBuilder builder, int i, char? c, ref int first) {
            // Excel put AM/PM before the time, for example AM/PM 00:00:00, but Net put hh.mm.ss after AM/PM
            if (first == i - 1) {
                builder.Append('t');
                if (c!= null) builder.Append((char)c);
            } else
                builder.Append("AM/PM");
            
            first = -1;
        }

        /// <summary>
        /// Walks every section of the parsed format and skips null sections; only backslashed text
        /// is examined. The date separator is checked first, so when date and time separators are
        /// the same character the text becomes a date separator element.
        /// </summary>
        void ConvertSeparators(NumberFormat numberFormat) {
            INumberFormat innerFormat = numberFormat.InnerFormat;

            // Change '.' when used as a date separator or ':' when used as a time separator into a special element
            for (int i = 0; i < innerFormat.SimpleFormatCount; i++) {
                SimpleNumberFormat simpleNumberFormat = innerFormat[i];
                if (simpleNumberFormat == null)
                    continue;

                for (int j = 0; j < simpleNumberFormat.Count; j++) {
                    NumberFormatBackslashedText backslashed = simpleNumberFormat[j] as NumberFormatBackslashedText;
                    if (backslashed == null)
                        continue;

                    if (backslashed.Text == this.dateSeparator)
                        simpleNumberFormat[j] = NumberFormatDateSeparator.Instance;
                    else if (backslashed.Text == this.timeSeparator)
                        simpleNumberFormat[j] = NumberFormatTimeSeparator.Instance;
                }
            }
        }


        /// <summary>
        /// The pattern is used as given when it differs from a CultureInfo(name, false), which
        /// ignores user overrides, so a short date changed in Regional Settings is kept. Otherwise
        /// LCID 127 gets "MM-dd-yy" and LCID 1088 gets "d mm yy". Every other culture has its
        /// default pattern stripped down to date parts and separators.
        /// </summary>
        string GetShortDatePattern(CultureInfo culture) {
            string pattern = culture.DateTimeFormat.ShortDatePattern;
            CultureInfo specificCulture = new CultureInfo(culture.Name, false);
            if (pattern != specificCulture.DateTimeFormat.ShortDatePattern)
                return pattern; // User set Regional Settings

            int lcid = culture.GetLCID();
            if (lcid == 127)
                return "MM-dd-yy";
            if (lcid == 1088)
                return "d mm yy";

            return GetShortDatePattern(pattern);
        }

        /// <summary>
        /// Keeps only d, M, y, the date separator and quoted text (without the quote marks). It
        /// then trims everything before the first and after the last d, M or y. For example,
        /// "d.M.yyyy' r.'" with '.' as date separator becomes "d.M.yyyy r." and then "d.M.yyyy". A
        /// pattern with no d, M or y ends up empty, which GetFormat turns into
        /// NumberFormat.Generic.
        /// </summary>
        string GetShortDatePattern(string pattern) {
            StringBuilder builder = new StringBuilder();
            bool insideQuote = false;

            for (int i = 0; i < pattern.Length; i++) {
                char c = pattern[i];

                if (c == '\'')
                    insideQuote = !insideQuote;
                else if (insideQuote || c == 'd' || c == 'M' || c == 'y' || c == dateSeparator)
                    builder.Append(c);
            }

            // j ends as the number of leading characters before the first date part.
            int length = builder.Length;
            int j = 0;
            for (; j < length; j++) {
                char c = builder[j];
                if (c == 'd' || c == 'M' || c == 'y')
                    break;
            }

            builder.Remove(0, j);
            length = builder.Length;
            // Skipped when the first trim removed everything.
            if (length > 0) {
                j = 0;
                for (int n = 0; n < length; n++) {
                    // Scans from the end; j becomes the number of trailing characters after the
                    // last date part.
                    char c = builder[length - n - 1];
                    if (c == 'd' || c == 'M' || c == 'y')
                        break;

                    j++;
                }

                builder.Remove(length - j, j);
            }

            return builder.ToString();
        }
    }
}
