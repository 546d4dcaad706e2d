/*
 * Splits typed characters into culture-tagged chunks, opening a new one when input switches
 * between word and separator runs or when the culture changes after text. The list always holds a
 * chunk, and the last one receives input; Flush hands the list over and restarts.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace CYMENEX.IxriVik.Keyboard {
	public class InputBuffer {
		IList<InputChunk> innerList;
		bool isCurrentSeparator;
		public InputBuffer(CultureInfo culture) {
			innerList = new List<InputChunk>();
			innerList.Add(new InputChunk(culture));
		}
		public bool IsEmpty { get { return innerList.Count == 1 && string.IsNullOrEmpty(innerList[0].Text); } }
		InputChunk Current { get { return innerList[innerList.Count - 1]; } }
		public void ChangeCulture(CultureInfo culture) {
			if (string.IsNullOrEmpty(Current.Text))
				Current.Culture = culture;
			else
				innerList.Add(new InputChunk(culture));
		}
		public void Append(char ch) {
			if (string.IsNullOrEmpty(Current.Text)) {
				isCurrentSeparator = IsSeparator(ch);
				Current.Text = new string(ch, 1);
			}
			else {
				// Example: appending a, b, then a comma gives the chunks "ab" and ",".
				if (IsSeparator(ch) != isCurrentSeparator) {
					innerList.Add(new InputChunk(Current.Culture));
					Current.Text = new string(ch, 1);
					isCurrentSeparator = !isCurrentSeparator;
				}
				else
					Current.Text += ch.ToString();
			}
		}
		bool IsSeparator(char ch) {
			return char.IsWhiteSpace(ch) || char.IsSeparator(ch) || char.IsPunctuation(ch);
		}
		public IList<InputChunk> Flush() {
			IList<InputChunk> res = innerList;
			innerList = new List<InputChunk>();
			// The new list keeps the last culture, so typing continues in it.
			innerList.Add(new InputChunk(res[res.Count - 1].Culture));
			return res;
		}
	}
}
