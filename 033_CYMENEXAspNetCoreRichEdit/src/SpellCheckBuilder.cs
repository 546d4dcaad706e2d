/*
 * Fluent setters for the spell-check section. Each one writes its value straight into the shared
 * SpellCheckSettings and returns the builder. These setters do no checking, so SuggestionCount is
 * handed zero or negative numbers as given, and the two string options are kept as passed.
 */
using CYMENEX.AspNetCore.RichEdit.Internal;

namespace CYMENEX.AspNetCore.RichEdit 
{
    public class SpellCheckBuilder 
    {
        protected SpellCheckSettings Settings { get; }

        internal SpellCheckBuilder(SpellCheckSettings settings)
        {
            Settings = settings;
        }

        public SpellCheckBuilder Enabled(bool value)
        {
            Settings.Enabled = value;
            return this;
        }

        public SpellCheckBuilder SuggestionCount(int value)
        {
            Settings.SuggestionCount = value;
            return this;
        }

        public SpellCheckBuilder CheckWordSpelling(string value) 
        {
            Settings.CheckWordSpelling = value;
            return this;
        }

        public SpellCheckBuilder AddWordToDictionary(string value) 
        {
            Settings.AddWordToDictionary = value;
            return this;
        }
    }
}
