/*
 * Pairs a text string with a culture, with the text starting empty rather than null; ToString
 * shows both in brackets, for example [en-US]-[abc].
 */
using System.Globalization;
using CYMENEX.Drawing;
using CYMENEX.Utils;

namespace CYMENEX.IxriVik.Keyboard {
    public class InputChunk  {
        public InputChunk(CultureInfo culture)
        {
            Culture = culture;
            Text = string.Empty;
        }
        public CultureInfo Culture { get; set; }
        public string Text { get; set; }

        public override string ToString() {
            return $"[{Culture}]-[{Text}]";
        }
    }
}
