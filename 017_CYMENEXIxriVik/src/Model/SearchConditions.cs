/*
 * Holds the input text for a search, along with a start index and a length; all three can be set
 * after construction.
 */
namespace CYMENEX.IxriVik.Model {
    #region SearchConditions
    public class SearchConditions {
        int startIndex;
        int length;
        string input;

        /// <summary>
        /// With only the input given, StartIndex and Length stay 0. Nothing checks that the start
        /// plus the length fits inside the input.
        /// </summary>
        public SearchConditions(string input) {
            this.input = input;
        }
        public SearchConditions(string input, int startIndex, int length) : this(input) {
            this.startIndex = startIndex;
            this.length = length;
        }

        public string Input { get { return input; } set { input = value; } }
        public int StartIndex { get { return startIndex; } set { startIndex = value; } }
        public int Length { get { return length; } set { length = value; } }
    }
    #endregion
}
