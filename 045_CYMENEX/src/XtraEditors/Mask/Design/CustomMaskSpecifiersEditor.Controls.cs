/*
 * Turns the expression text of the mask dialog into skinned tokens, and supplies the list of
 * clickable placeholders. The PlaceholdersBox builds an ordered array of Metacharacter matchers
 * from the selected specifier and the placeholders, and caches it until either input changes. On
 * each CustomHighlightText event it runs BuildBlocks, which cuts out quoted strings and passes the
 * rest to BuildBlocksCore. Matches, Next and TryExtend turn that text into (matcher, start,
 * length) triples. Each triple becomes a Token, TokenQualifier or PlainText block, and a shared
 * block painter draws it. The PlaceholdersListBox keeps hover and press state in its view info,
 * and its handler raises PlaceholderClick.
 */
#region Using namespaces

using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using CYMENEX.Data.Mask.Internal;
using CYMENEX.Data.Mask.MaskManager.ManagerInfo;
using CYMENEX.Skins;
using CYMENEX.Utils;
using CYMENEX.Utils.Controls;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.XtraEditors.Popup;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.XtraEditors.ViewInfo;
using System.Collections.Generic;
using CYMENEX.LookAndFeel;
using CYMENEX.XtraEditors.TextEditController;

#endregion Using namespaces

namespace CYMENEX.XtraEditors.Mask.Design {
	public partial class CustomMaskSpecifiersEditor : XtraForm {
		#region Controls

		[ToolboxItem(false)]
		internal class PlaceholdersBox : TextEditAdv {
			#region Inner Types

			/// <summary>
			/// Block for a matched placeholder or metacharacter. IsQualified is set when a
			/// TokenQualifier block comes right after it in GetTokens, and the painter then leaves
			/// its right edge open.
			/// </summary>
			private sealed class Token : TextEdit.Block {
				public Token(int start, int length, Padding margin) : base(start, length) {
					this.Padding = margin;
				}

				/// <summary>
				/// False until GetTokens calls MarkAsQualified. It is never reset, because a new
				/// block list is built for every highlight.
				/// </summary>
				public bool IsQualified { get; private set; }

				[SuppressMessage("ReSharper", "UnusedMethodReturnValue.Global")]
				internal void MarkAsQualified() { this.IsQualified = true; }
			}

			/// <summary>
			/// Block for a quantifier. IsAttached is set when it comes right after a Token, and
			/// DrawTokenQualifier then draws it without its left edge, so the two read as one
			/// shape.
			/// </summary>
			private sealed class TokenQualifier : TextEdit.Block {
				public TokenQualifier(int start, int length, Padding margin) : base(start, length) {
					this.Padding = margin;
				}

				public bool IsAttached { get; private set; }

				[SuppressMessage("ReSharper", "UnusedMethodReturnValue.Global")]
				internal void MarkAsAttached() { this.IsAttached = true; }
			}

			/// <summary>
			/// Block for literal text and whitespace. Only the top and bottom margin are kept, so
			/// plain runs add no horizontal space but line up vertically with the tokens.
			/// </summary>
			private sealed class PlainText : TextEdit.Block {
				public PlainText(int start, int length, Padding margin) : base(start, length) {
					this.Padding = new Padding(0, margin.Top, 0, margin.Bottom);
				}
			}

			/// <summary>
			/// Base matcher. Match tests a candidate range text[start, start+length) and
			/// IsBackTracking says whether the scanners should keep growing the range. CreateBlock
			/// picks the block kind for a match.
			/// </summary>
			private class Metacharacter {
				protected internal readonly string Basis;

				public Metacharacter(string basis) {
					this.Basis = basis;
				}

				/// <summary>
				/// True when the range begins with Basis, not only when it equals it. For example,
				/// Basis "d" matches the range "dx" with start 0 and length 2.
				/// </summary>
				public virtual bool Match(string text, int start, int length) {
					return StartsWith(text, this.Basis, start, length);
				}

				/// <summary>
				/// A non-backtracking matcher is emitted as soon as it matches. A backtracking one
				/// is held while the range grows, and is emitted once nothing matches any more.
				/// </summary>
				public virtual bool IsBackTracking {
					get { return false; }
				}

				public override string ToString() {
					return this.GetType().Name + "(" + this.Basis + ")";
				}

				public virtual TextEdit.Block CreateBlock(int start, int length, Padding margin) {
					return new Token(start, length, margin);
				}

				/// <summary>
				/// Returns false when the range is shorter than basis, then compares basis against
				/// text char by char from start. An empty basis therefore matches any range whose
				/// length is zero or more.
				/// </summary>
				public static bool StartsWith(string text, string basis, int start, int length) {
					if (length < basis.Length)
						return false;
					for (int i = 0; i < basis.Length; i++)
						if (text[i + start] != basis[i])
							return false;
					return true;
				}

				/// <summary>
				/// Every char after the basis inside the range must be a digit. For basis "n", the
				/// range "n12" passes, "n1a" fails, and "n" alone passes because it has no tail.
				/// </summary>
				public static bool MatchPrecision(string basis, string text, int start, int length) {
					for (int i = start + basis.Length; i < (start + length); i++)
						if (!char.IsDigit(text[i]))
							return false;
					return true;
				}

				/// <summary>
				/// Maps a designer type name to a matcher. WhiteSpace, QuantifierGroup and Literal
				/// are shared singletons, which BuildBlocksCore relies on when it compares against
				/// Literal.Default by reference. QuotedString takes the first char of value, and
				/// CharacterGroup takes the first and last chars. Unknown names throw
				/// NotSupportedException.
				/// </summary>
				public static Metacharacter Create(string type, string value, string variants) {
					switch (type) {
						case "WhiteSpace":
							return WhiteSpace.Default;
						case "Metacharacter":
							return new Metacharacter(value);
						case "ExtendedMetacharacter":
							return new ExtendedMetacharacter(value);
						case "MetacharacterVariants":
							return new MetacharacterVariants(value, variants);
						case "MetacharacterWithPrecision":
							return new MetacharacterWithPrecision(value);
						case "MetacharacterVariantsWithPrecision":
							return new MetacharacterVariantsWithPrecision(value, variants);
						case "Quantifier":
							return new Quantifier(value);
						case "QuantifierGroup":
							return QuantifierGroup.Default;
						case "QuotedString":
							return new QuotedString(value[0]);
						case "CharacterGroup":
							return new CharacterGroup(value[0], value[value.Length - 1]);
						case "Literal":
							return Literal.Default;
						default:
							throw new NotSupportedException(type);
					}
				}

				/// <summary>
				/// Digits trimmed from the ends of precision bases, so that a value such as "n2" is
				/// stored as basis "n".
				/// </summary>
				public static readonly char[] trailingDigits = new[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' };
			}

			/// <summary>
			/// Multi-char matcher found only through TryExtend and Extended. Length is the basis
			/// length, and the scanner uses it to advance past the merged block.
			/// </summary>
			private class ExtendedMetacharacter : Metacharacter {
				public readonly int Length;

				public ExtendedMetacharacter(string basis) : base(basis) {
					this.Length = basis.Length;
				}
			}

			/// <summary>
			/// Matches the basis or any ';'-separated variant. Empty entries are dropped and the
			/// HashSet removes duplicates, so basis "d" with variants "dd;d" holds {"d","dd"}.
			/// </summary>
			private class MetacharacterVariants : Metacharacter {
				private static readonly char[] variantsSeparator = new[] { ';' };

				#region Ctro(s)

				public MetacharacterVariants(string value, string variants) : base(value) {
					string[] items = variants.Split(variantsSeparator, StringSplitOptions.RemoveEmptyEntries);
					HashSet<string> set = new HashSet<string>();
					set.Add(this.Basis);

					for (int i = 0; i < items.Length; i++)
						set.Add(items[i]);

					this.Basises = set.ToArray();
				}

				/// <summary>
				/// Trims trailing digits from the basis and from every variant, for the precision
				/// subclass.
				/// </summary>
				protected MetacharacterVariants(string value, string variants, bool trimTrailingDigits)
					: base(trimTrailingDigits ? value.TrimEnd(Metacharacter.trailingDigits) : value) {
					string[] items = variants.Split(variantsSeparator, StringSplitOptions.RemoveEmptyEntries);
					HashSet<string> set = new HashSet<string>();
					set.Add(this.Basis);

					for (int i = 0; i < items.Length; i++)
						set.Add(trimTrailingDigits ? items[i].TrimEnd(Metacharacter.trailingDigits) : items[i]);

					this.Basises = set.ToArray();
				}

				#endregion Ctro(s)

				/// <summary>
				/// True if any stored basis matches through MatchCore. The order of Basises does
				/// not change the result.
				/// </summary>
				public override bool Match(string text, int start, int length) {
					for (int i = 0; i < Basises.Length; i++)
						if (MatchCore(Basises[i], text, start, length))
							return true;
					return false;
				}

				protected virtual bool MatchCore(string basis, string text, int start, int length) {
					return StartsWith(text, basis, start, length);
				}

				protected readonly string[] Basises;
			}

			/// <summary>
			/// Precision matcher: the basis is followed only by digits. Because it backtracks, text
			/// "n12x" gives the matches "n", "n1" and "n12". The range "n12x" then fails, and "n12"
			/// is emitted as one block.
			/// </summary>
			private sealed class MetacharacterWithPrecision : Metacharacter {
				public MetacharacterWithPrecision(string basis) : base(basis.TrimEnd(Metacharacter.trailingDigits)) { }

				public override bool IsBackTracking {
					get { return true; }
				}

				public override bool Match(string text, int start, int length) {
					if (!base.Match(text, start, length))
						return false;
					return MatchPrecision(Basis, text, start, length);
				}
			}

			/// <summary>
			/// Same precision rule, applied per variant through MatchCore.
			/// </summary>
			private sealed class MetacharacterVariantsWithPrecision : MetacharacterVariants {
				public MetacharacterVariantsWithPrecision(string value, string variants) : base(value, variants, true) { }

				public override bool IsBackTracking {
					get { return true; }
				}

				protected override bool MatchCore(string basis, string text, int start, int length) {
					return base.MatchCore(basis, text, start, length) && MatchPrecision(basis, text, start, length);
				}
			}

			/// <summary>
			/// Any quantifier renders as a TokenQualifier block, so it can attach to a preceding
			/// Token.
			/// </summary>
			private class Quantifier : Metacharacter {
				public Quantifier(string quantifier) : base(quantifier) { }

				public override TextEdit.Block CreateBlock(int start, int length, Padding margin) {
					return new TokenQualifier(start, length, margin);
				}
			}

			/// <summary>
			/// Matches braced repeat counts such as "{3}", "{2,5}" or "{2, 5}": digits, at most one
			/// comma and whitespace. It is a singleton with an empty basis.
			/// </summary>
			private sealed class QuantifierGroup : Quantifier {
				public static readonly QuantifierGroup Default = new QuantifierGroup();

				QuantifierGroup() : base(string.Empty) { }

				public override bool Match(string text, int start, int length) {
					// Needs at least 3 chars, braces at both ends and a digit right after '{'. So
					// "{,5}" and "{}" fail.
					if (length < 3 || text[start] != '{' || text[start + length - 1] != '}' || !char.IsDigit(text[start + 1]))
						return false;

					int commaCount = 0;
					for (int i = start + 2; i < (start + length - 1); i++) {
						char ch = text[i];
						if (char.IsDigit(ch))
							continue;
						if (ch == ',') {
							// The post-increment lets the first comma through and rejects the
							// second one, so "{1,2,3}" fails.
							if (commaCount++ > 0)
								return false;
							continue;
						}
						if (!char.IsWhiteSpace(ch))
							return false;
					}

					return true;
				}

				public override TextEdit.Block CreateBlock(int start, int length, Padding margin) {
					return new TokenQualifier(start, length, margin);
				}
			}

			private sealed class QuotedString : Metacharacter {
				public QuotedString(char quoteChar) : base(quoteChar.ToString()) { }

				public override bool Match(string text, int start, int length) {
					char ch = this.Basis[0];
					// The range must be at least two chars long and begin and end with the quote
					// char, as in "'ab'".
					if (text.Length < 2 || length < 2 || text[start] != ch || text[start + length - 1] != ch)
						return false;

					for (int i = start + 2; i < (start + length - 1); i++)
						if (text[i] == ch)
							return false;

					return true;
				}
			}

			private sealed class CharacterGroup : Metacharacter {
				/// <summary>
				/// Basis holds the opening and closing chars, for example "[" and "]" give "[]".
				/// Match reads them back as Basis[0] and Basis[1].
				/// </summary>
				public CharacterGroup(char openChar, char closeChar) : base(openChar.ToString() + closeChar.ToString()) { }

				public override bool Match(string text, int start, int length) {
					char openChar = this.Basis[0];
					char closeChar = this.Basis[1];
					if (length < 2 || text[start] != openChar || text[start + length - 1] != closeChar)
						return false;

					for (int i = start + 2; i < (start + length - 1); i++)
						if (text[i] == openChar || text[i] == closeChar)
							return false;

					return true;
				}
			}

			/// <summary>
			/// Matches a non-empty run of whitespace only. It is placed at index 0 of the matcher
			/// array, so it is tested before anything else. Because it backtracks, consecutive
			/// spaces merge into one PlainText block.
			/// </summary>
			private sealed class WhiteSpace : Metacharacter {
				public static readonly WhiteSpace Default = new WhiteSpace();

				WhiteSpace() : base(string.Empty) { }

				public override bool IsBackTracking {
					get { return true; }
				}

				public override bool Match(string text, int start, int length) {
					if (length == 0)
						return false;

					for (int i = start; i < (start + length); i++)
						if (!char.IsWhiteSpace(text[i]))
							return false;

					return true;
				}

				public override TextEdit.Block CreateBlock(int start, int length, Padding margin) {
					return new PlainText(start, length, margin);
				}
			}

			/// <summary>
			/// With an empty basis the inherited Match accepts any range. BuildBlocksCore also uses
			/// this singleton as the pending marker for text that no matcher claims, and it renders
			/// as PlainText.
			/// </summary>
			private sealed class Literal : Metacharacter {
				public static readonly Literal Default = new Literal();

				Literal() : base(string.Empty) { }

				public override bool IsBackTracking {
					get { return true; }
				}

				public override TextEdit.Block CreateBlock(int start, int length, Padding margin) {
					return new PlainText(start, length, margin);
				}
			}

			#endregion Inner Types

			/// <summary>
			/// Yields (matcher, start, length) triples over the whole text. Each quote kind cuts
			/// out its first pair from the remaining text; the prefix goes through BuildBlocksCore
			/// and the quoted range is emitted directly. Example: with ' as the quote, "a'bc'd"
			/// gives the core block for "a", then a quote at (1,4), then "d" at offset 5.
			/// </summary>
			static IEnumerable<Tuple<Metacharacter, int, int>> BuildBlocks(string text, Metacharacter[] metacharacters) {
				int offset = 0;

				Metacharacter[] quotes = metacharacters.Where(x => x is QuotedString).ToArray();
				if (quotes.Length > 0) {
					for (int i = 0; i < quotes.Length; i++) {
						char quote = quotes[i].Basis[0];
						int startQuote = text.IndexOf(quote);
						if (startQuote < 0)
							continue;

						int endQuote = text.IndexOf(quote, startQuote + 1);
						// No closing quote was found (IndexOf gave -1), so this quote kind is left
						// to BuildBlocksCore.
						if (endQuote <= startQuote)
							continue;

						if (startQuote > 0)
							foreach (Tuple<Metacharacter, int, int> tuple in BuildBlocksCore(text.Substring(0, startQuote), metacharacters))
								yield return new Tuple<Metacharacter, int, int>(tuple.Item1, tuple.Item2 + offset, tuple.Item3);

						yield return new Tuple<Metacharacter, int, int>(quotes[i], offset + startQuote, endQuote - startQuote + 1);

						// The closing quote is the last char, so nothing is left. Remaining quote
						// kinds are not tried.
						if (endQuote + 1 == text.Length)
							yield break;

						// offset adds up the consumed prefix, so positions yielded from the
						// shortened text still point into the original text.
						offset += endQuote + 1;
						text = text.Substring(endQuote + 1);
					}
				}

				foreach (Tuple<Metacharacter, int, int> tuple in BuildBlocksCore(text, metacharacters))
					yield return new Tuple<Metacharacter, int, int>(tuple.Item1, tuple.Item2 + offset, tuple.Item3);
			}

			/// <summary>
			/// Scans a growing range [start, currentIndex], and the first matcher in array order
			/// wins. Non-backtracking matches are emitted at once. A backtracking match is held in
			/// backTrack while the range grows, then emitted without the char that broke it. For
			/// unmatched text, Next looks ahead for the next block so the literal run can be closed
			/// before it.
			/// </summary>
			static IEnumerable<Tuple<Metacharacter, int, int>> BuildBlocksCore(string text, Metacharacter[] metacharacters) {
				Metacharacter backTrack = null;
				int start = 0;
				int currentIndex = 0;
				for (; currentIndex < text.Length; currentIndex++) {
					Metacharacter match = Matches(metacharacters, text, start, currentIndex).FirstOrDefault();
					if (match == null) {
						// A held backtracking match has just stopped matching. Its range ends
						// before the current char, and that char is scanned again as the start of
						// a new range.
						if (backTrack != null && backTrack != Literal.Default) {
							yield return new Tuple<Metacharacter, int, int>(backTrack, start, currentIndex - start);
							start = currentIndex;
							backTrack = null;
							// the current character is examined again from the new start
							currentIndex--;
							continue;
						}

						int length;
						// Looks for a block that begins right after the unmatched char. length
						// receives that block's size.
						Metacharacter next = Next(metacharacters, text, currentIndex + 1, out length);
						if (next != null) {
							// The literal run spans from start up to and including the current
							// char, so it also covers chars collected while Literal was pending.
							yield return new Tuple<Metacharacter, int, int>(Literal.Default, start, currentIndex + 1 - start);
							yield return new Tuple<Metacharacter, int, int>(next, currentIndex + 1, length);
							start = currentIndex + length + 1;
							// With the loop increment, currentIndex lands on start, the first char
							// after the block Next found.
							currentIndex += length;
						}
						else
							backTrack = Literal.Default;

						continue;
					}

					// A backtracking match is emitted at once only when CanBeExtended sees a
					// single char repeated by the next char. TryExtend then tries to merge the
					// repeat into a longer ExtendedMetacharacter.
					if (!match.IsBackTracking || CanBeExtended(text, start, currentIndex)) {
						backTrack = null;
						ExtendedMetacharacter extended = TryExtend(metacharacters, text, currentIndex, match);
						if (extended != null) {
							yield return new Tuple<Metacharacter, int, int>(extended, start, currentIndex + extended.Length - start);
							start = currentIndex + extended.Length;
							// The minus one makes up for the loop increment, so scanning resumes
							// at the new start.
							currentIndex += extended.Length - 1;
						}
						else {
							yield return new Tuple<Metacharacter, int, int>(match, start, currentIndex + 1 - start);
							start = currentIndex + 1;
						}

						continue;
					}

					// The same backtracking matcher keeps growing. A different matcher that now
					// matches the grown range takes the whole range, current char included.
					if ((backTrack == null) || (backTrack == match))
						backTrack = match;
					else {
						yield return new Tuple<Metacharacter, int, int>(match, start, currentIndex + 1 - start);
						start = currentIndex + 1;
					}
				}

				// Here currentIndex equals text.Length, so any held range, Literal included, runs
				// to the end of the text.
				if (backTrack != null && (currentIndex - start) > 0)
					yield return new Tuple<Metacharacter, int, int>(backTrack, start, currentIndex - start);
			}

			/// <summary>
			/// True only for a one-char range whose next char is the same. For text "dd" at index 0
			/// it is true; for "d" it is false because there is no next char.
			/// </summary>
			static bool CanBeExtended(string text, int start, int currentIndex) {
				return (currentIndex - start) == 0 && text.Length > (currentIndex + 1) && text[currentIndex] == text[currentIndex + 1];
			}

			/// <summary>
			/// Steps one block at a time while Next returns the same matcher. Each time it keeps
			/// the last ExtendedMetacharacter that matches from currentIndex. Example: matchers "d"
			/// and extended "dd", text "dd". Next from 1 returns "d", "dd" matches at 0, offset
			/// becomes 2, then Next returns null and the loop stops. It returns null when no
			/// extension matched.
			/// </summary>
			static ExtendedMetacharacter TryExtend(Metacharacter[] metacharacters, string text, int currentIndex, Metacharacter match) {
				int length;
				int offset = currentIndex + 1;
				ExtendedMetacharacter extended = null;
				while (match == Next(metacharacters, text, offset, out length, true)) {
					ExtendedMetacharacter exLiteral = Extended(metacharacters, match, text, currentIndex, offset + length).LastOrDefault();
					if (exLiteral == null) break;
					extended = exLiteral;
					offset += length;
				}

				return extended;
			}

			static IEnumerable<ExtendedMetacharacter> Extended(Metacharacter[] metacharacters, Metacharacter match, string text, int currentIndex, int offset) {
				// Only extended matchers placed after match in the array are tried, so the order
				// of placeholders decides which extensions apply.
				int matchIndex = Array.IndexOf(metacharacters, match);
				for (int i = matchIndex + 1; i < metacharacters.Length; i++) {
					ExtendedMetacharacter exLiteral = metacharacters[i] as ExtendedMetacharacter;
					// The length check keeps Match from reading past the end of the text. The
					// value passed as Match's length is the absolute end offset, and StartsWith
					// only needs it to be at least the basis length.
					if (exLiteral != null && ((exLiteral.Length + currentIndex) <= text.Length) && exLiteral.Match(text, currentIndex, offset))
						yield return exLiteral;
				}
			}

			/// <summary>
			/// Lazy sequence. Callers take FirstOrDefault, so later entries are never tested once
			/// an earlier one matches.
			/// </summary>
			static IEnumerable<Metacharacter> Matches(Metacharacter[] metacharacters, string text, int start, int currentIndex) {
				for (int i = 0; i < metacharacters.Length; i++)
					if (metacharacters[i].Match(text, start, currentIndex + 1 - start))
						yield return metacharacters[i];
			}

			/// <summary>
			/// Finds the block that begins at start, growing the range start..i while nothing
			/// matches. This lets closing-delimited matchers (quotes, groups, braces) match once
			/// their end char is reached. At the end of the text it returns the held result, which
			/// may be null, with length i - start.
			/// </summary>
			static Metacharacter Next(Metacharacter[] metacharacters, string text, int start, out int length, bool tryExtend = false) {
				Metacharacter result = null;
				int i = start;
				for (; i < text.Length; i++) {
					Metacharacter match = Matches(metacharacters, text, start, i).FirstOrDefault();
					if (match == null) {
						if (result != null) {
							length = i - start;
							return result;
						}

						continue;
					}

					// With tryExtend, a repeated single char returns with length 1, so TryExtend
					// can advance one char at a time.
					if (!match.IsBackTracking || (tryExtend && CanBeExtended(text, start, i))) {
						length = i + 1 - start;
						return match;
					}

					// A different backtracking matcher that matches the grown range wins, and the
					// current char is included.
					if (result == null || result == match)
						result = match;
					else {
						length = i + 1 - start;
						return match;
					}
				}

				length = i - start;
				return result;
			}

			/// <summary>
			/// Cached matcher array. Both property setters clear it, and the Metacharacters getter
			/// rebuilds it on next use.
			/// </summary>
			private Metacharacter[] metacharactersCore;
			private IReadOnlyCollection<CustomPlaceholder> placeholdersCore;
			private StandardMaskSpecifier selectedSpecifierCore;

			[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
			public IReadOnlyCollection<CustomPlaceholder> Placeholders {
				get { return this.placeholdersCore; }
				set {
					// Reference check: assigning the same collection again keeps the cache.
					if (this.placeholdersCore == value)
						return;
					this.placeholdersCore = value;
					this.metacharactersCore = null;
				}
			}

			[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
			public StandardMaskSpecifier SelectedSpecifier {
				get { return this.selectedSpecifierCore; }
				set {
					if (this.selectedSpecifierCore == value)
						return;
					this.selectedSpecifierCore = value;
					this.metacharactersCore = null;
				}
			}

			/// <summary>
			/// Key into the Events list for CursorPositionChanged.
			/// </summary>
			static readonly object cursorPositionChanged = new object();

			public PlaceholdersBox() {
				// Every highlight pass of the editor runs the tokenizer through
				// OnCustomTextHighlight. Dispose removes the handler.
				this.Properties.CustomHighlightText += this.OnCustomTextHighlight;
			}

			[SuppressMessage("ReSharper", "RedundantOverriddenMember")]
			protected override void Dispose(bool disposing) {
				if (disposing)
					this.Properties.CustomHighlightText -= this.OnCustomTextHighlight;
				base.Dispose(disposing);
			}

			public sealed override string EditorTypeName {
				get { return "PlaceholdersBox"; }
			}

			protected sealed override void CreateRepositoryItem() {
				// Installs the private repository item, so that the token view info and painter
				// below are used.
				this.fProperties = new PlaceholdersBoxRepositoryItem();
				this.fProperties.SetOwnerEdit(this);
			}

			private Metacharacter[] Metacharacters {
				get {
					if (this.metacharactersCore == null)
						this.metacharactersCore = this.BuildMetacharacters();

					return this.metacharactersCore;
				}
			}

			/// <summary>
			/// Array layout: [0] WhiteSpace, then the selected specifier's matcher when it is a
			/// metacharacter, then one matcher per placeholder in collection order. With 3
			/// placeholders and a metacharacter specifier the length is 5. Placeholders must be
			/// set, and each Tag must be a Placeholder.
			/// </summary>
			private Metacharacter[] BuildMetacharacters() {
				Metacharacter[] metacharacters;
				int i = 1;
				if (StandardMaskSpecifiersEditorViewModel.IsMetacharacter(this.SelectedSpecifier)) {
					metacharacters = new Metacharacter[this.Placeholders.Count + 2];
					Tuple<MaskSettingsForm.DesignInfo, MaskSettingsForm.DesignInfo.MaskManagerInfo.Specifier> selectedSpecifier = this.SelectedSpecifier.Tag as Tuple<MaskSettingsForm.DesignInfo, MaskSettingsForm.DesignInfo.MaskManagerInfo.Specifier>;
					string type = selectedSpecifier.Item2.MetacharacterType;
					string variants = selectedSpecifier.Item2.Variants;
					metacharacters[i++] = Metacharacter.Create(type, this.SelectedSpecifier.Specifier, variants);
				}
				else
					metacharacters = new Metacharacter[this.Placeholders.Count + 1];

				foreach (CustomPlaceholder item in this.Placeholders) {
					MaskSettingsForm.DesignInfo.MaskManagerInfo.Placeholder tag = item.Tag as MaskSettingsForm.DesignInfo.MaskManagerInfo.Placeholder;
					metacharacters[i++] = Metacharacter.Create(tag.Type, tag.Value, tag.Variants);
				}

				// Index 0 is reserved by starting i at 1, so whitespace is tested before every
				// other matcher.
				metacharacters[0] = WhiteSpace.Default;
				return metacharacters;
			}

			/// <summary>
			/// Also used by the list cell info to pick the qualifier skin. A null placeholder or a
			/// Tag of another type gives false.
			/// </summary>
			public static bool IsQuantifier(CustomPlaceholder placeholder) {
				MaskSettingsForm.DesignInfo.MaskManagerInfo.Placeholder tag = placeholder?.Tag as MaskSettingsForm.DesignInfo.MaskManagerInfo.Placeholder;
				return tag != null && (tag.Type == "Quantifier" || tag.Type == "QuantifierGroup");
			}

			/// <summary>
			/// Returns null for empty text, so the default highlight stays in place. Otherwise it
			/// maps each triple to a block through the matcher's CreateBlock. Example: "d+" gives
			/// Token(0,1) then TokenQualifier(1,1), and both are marked so they are drawn joined.
			/// </summary>
			List<TextEdit.Block> GetTokens(string text) {
				if (string.IsNullOrEmpty(text))
					return null;

				// The cast holds because the repository item always creates a TokenBoxViewInfoBase
				// subclass.
				Padding margin = ((TokenBoxViewInfoBase)this.ViewInfo).GetTokenMargin();
				List<TextEdit.Block> blocks = new();
				foreach (Tuple<Metacharacter, int, int> item in PlaceholdersBox.BuildBlocks(text, this.Metacharacters)) {
					TextEdit.Block lastBlock = blocks.LastOrDefault();
					TextEdit.Block currentBlock = item.Item1.CreateBlock(item.Item2, item.Item3, margin);
					blocks.Add(currentBlock);

					// Only blocks next to each other in the list are joined, so a PlainText block
					// between a token and a quantifier keeps them apart.
					if (!(currentBlock is TokenQualifier qualifier) || !(lastBlock is Token token)) continue;
					token.MarkAsQualified();
					qualifier.MarkAsAttached();
				}
				return blocks;
			}

			#region Class PlaceholdersBoxRepositoryItem

			/// <summary>
			/// Turns off caret and selection animation for the token box.
			/// </summary>
			private sealed class PlaceholdersBoxRepositoryItem : RepositoryItemTextEdit {
				public PlaceholdersBoxRepositoryItem() {
					// ReSharper disable DoNotCallOverridableMethodsInConstructor
					this.AdvancedModeOptions.AllowCaretAnimation = DefaultBoolean.False;
					this.AdvancedModeOptions.AllowSelectionAnimation = DefaultBoolean.False;
					// ReSharper restore DoNotCallOverridableMethodsInConstructor
				}

				#region Overrides

				public sealed override string EditorTypeName {
					get { return "PlaceholdersBox"; }
				}

				public sealed override Type GetEditorType() {
					return typeof(PlaceholdersBox);
				}

				public sealed override BaseEdit CreateEditor() {
					return new PlaceholdersBox();
				}

				protected sealed override RepositoryItem CreateRepositoryItem() {
					return new PlaceholdersBoxRepositoryItem();
				}

				protected internal sealed override Accessibility.BaseAccessible CreateAccessibleInstance() {
					return new Accessibility.TextEditAccessible(this);
				}

				public sealed override BaseEditViewInfo CreateViewInfo() {
					return new PlaceholdersBoxViewInfo(this);
				}

				public override BaseEditPainter CreatePainter() {
					return new PlaceholdersBoxPainter();
				}

				#endregion Overrides

				#region Class PlaceholdersBoxViewInfo

				private sealed class PlaceholdersBoxViewInfo : TokenBoxViewInfoBase {
					public PlaceholdersBoxViewInfo(PlaceholdersBoxRepositoryItem item) : base(item) { }

					/// <summary>
					/// Height is the font height plus the vertical token margin plus one scaled
					/// pixel of border top and bottom, and width is 0. Font height 13 with margin
					/// 1+1 gives 13+2+2 = 17. Without a controller the base calculation is used.
					/// </summary>
					protected override Size CalcTextSizeCore(GraphicsCache cache, string text, int maxWidth) {
						TextEditController.TextEditController controller = this.OwnerEdit?.EditController;
						if (controller != null) {
							int blockHeight = controller.TextProvider.FontMetrics.Height + this.GetTokenMargin().Vertical;
							int borderSize = cache.ScaleDPI.ScaleHorizontal(1);
							return new Size(0, blockHeight + borderSize * 2);
						}

						return base.CalcTextSizeCore(cache, text, maxWidth);
					}
				}

				#endregion Class PlaceholdersBoxViewInfo

				#region Class PlaceholdersBoxPainter

				private sealed class PlaceholdersBoxPainter : TextEditPainter { }

				#endregion Class PlaceholdersBoxPainter
			}

			#endregion Class PlaceholdersBoxRepositoryItem

			#region Painting & Metacharacters

			#region Class PlaceholdersBlockPainter

			/// <summary>
			/// Shared painter assigned to every block. It draws skin backgrounds for Token and
			/// TokenQualifier only, using the first segment's bounds. PlainText gets no background,
			/// and DrawBackground returns true in every case.
			/// </summary>
			private sealed class PlaceholdersBlockPainter : TextEdit.TextEditBlockPainter {
				public static readonly PlaceholdersBlockPainter Instance = new PlaceholdersBlockPainter();

				PlaceholdersBlockPainter() { }

				public override bool DrawBackground(TextEdit.Block block) {
					if (block.Segments.Length == 0)
						return true;

					if (block is Token token)
						this.DrawToken(this.Cache, token, block.Segments[0].Bounds);

					if (block is TokenQualifier qualifier)
						this.DrawTokenQualifier(this.Cache, qualifier, block.Segments[0].Bounds);

					return true;
				}

				void DrawToken(GraphicsCache cache, Token token, Rectangle bounds) {
					// When the skin has no such element, nothing is drawn.
					SkinElement element = CommonSkins.GetSkin(cache)[CommonSkins.SkinFilterPanelName];
					if (element != null) {
						int spacerSize = cache.ScaleDPI.ScaleHorizontal(1);
						// The box is inset one scaled pixel on each side, which leaves a gap
						// between neighbouring tokens.
						SkinElementInfo info = new SkinElementInfo(element, Rectangle.Inflate(bounds, -spacerSize, 0));
						if (token.IsQualified) {
							// A qualified token keeps only its left and center parts and reaches
							// to its right edge, so it butts against the qualifier that follows.
							info.AllowedParts = SkinImagePart.TopLeft | SkinImagePart.Top | SkinImagePart.Left | SkinImagePart.Center | SkinImagePart.BottomLeft | SkinImagePart.Bottom;
							info.Bounds = new(bounds.Left + spacerSize, bounds.Top, bounds.Width - spacerSize, bounds.Height);
						}

						ObjectPainter.DrawObject(cache, SkinElementPainter.Default, info);
					}
				}

				void DrawTokenQualifier(GraphicsCache cache, TokenQualifier qualifier, Rectangle bounds) {
					SkinElement element = CommonSkins.GetSkin(cache)[CommonSkins.SkinFilterPanelValue];
					if (element != null) {
						int spacerSize = cache.ScaleDPI.ScaleHorizontal(1);
						SkinElementInfo info = new SkinElementInfo(element, Rectangle.Inflate(bounds, -spacerSize, 0));
						if (qualifier.IsAttached) {
							// Mirror of DrawToken: the right-side parts only, starting at the left
							// edge, so the qualifier closes the joined shape.
							info.AllowedParts = SkinImagePart.Top | SkinImagePart.TopRight | SkinImagePart.Center | SkinImagePart.Right | SkinImagePart.Bottom | SkinImagePart.BottomRight;
							info.Bounds = new(bounds.Left, bounds.Top, bounds.Width - spacerSize, bounds.Height);
						}

						ObjectPainter.DrawObject(cache, SkinElementPainter.Default, info);
					}
				}
			}

			#endregion Class PlaceholdersBlockPainter

			#region Class PlaceholdersController

			/// <summary>
			/// OnCharIndexChanged raises CursorPositionChanged, which feeds the bound
			/// CursorPosition.
			/// </summary>
			private sealed class PlaceholdersBoxController : TextEditController.TextEditController {
				public PlaceholdersBoxController(PlaceholdersBox owner) : base(owner) { }

				protected override TextEditControllerPainter CreatePainter() {
					return new PlaceholdersControllerPainter();
				}

				internal override void OnCharIndexChanged(int previousIndex, int currentIndex) {
					((PlaceholdersBox)this.Owner).RaiseCursorPositionChanged();
				}

				/// <summary>
				/// Replaces the text while keeping the caret in place relative to the unchanged
				/// text after it.
				/// </summary>
				protected override void SetDocumentText(string value) {
					TextEditController.Caret.CaretState caret = this.Caret.State;
					string oldText = this.Document.ToString();
					int charIndex = caret.GetLeadingCharIndex();

					caret.ClearSelection();
					this.Document.SetText(value, true, true);

					// This holds the old text after the caret. Example: old "ab|cd" has index 2
					// and suffix "cd"; new text "abXcd" ends with "cd", so the caret goes to 5-2 =
					// 3, right after X. If the suffix is empty or no longer matches, the caret
					// goes to the end.
					string charsToLeft = oldText.Substring(charIndex);
					if (value.EndsWith(charsToLeft) && !string.IsNullOrEmpty(charsToLeft))
						caret.CharIndex = value.Length - charsToLeft.Length;
					else
						caret.SetCaretToTextEnd();
				}
			}

			#endregion Class PlaceholdersController

			#region Class PlaceholdersControllerPainter

			private sealed class PlaceholdersControllerPainter : TextEditController.TextEditControllerPainter {
				protected override void DrawBlocksBackground(GraphicsCache cache, TextEditController.TextEditControllerViewInfo viewInfo, bool useClipping) {
					// Sets the skin from the view's look and feel before the base draws the block
					// backgrounds, and always passes useClipping as false.
					cache.SetActiveSkinInfo(viewInfo.LookAndFeel);
					base.DrawBlocksBackground(cache, viewInfo, false);
				}
			}

			#endregion Class PlaceholdersControllerPainter

			public event EventHandler CursorPositionChanged {
				add { this.Events.AddHandler(cursorPositionChanged, value); }
				remove { this.Events.RemoveHandler(cursorPositionChanged, value); }
			}

			internal protected void RaiseCursorPositionChanged() {
				EventHandler handler = this.Events[cursorPositionChanged] as EventHandler;
				handler?.Invoke(this, EventArgs.Empty);
			}

			/// <summary>
			/// -1 when no edit controller exists yet. Otherwise it is the caret's leading char
			/// index.
			/// </summary>
			public int CursorPosition {
				get {
					if (this.EditController == null)
						return -1;
					return this.EditController.Caret.State.GetLeadingCharIndex();
				}
			}

			protected sealed override TextEditController.TextEditController CreateEditControllerInstance() {
				return new PlaceholdersBoxController(this);
			}

			/// <summary>
			/// Raised on load and on handle creation, so the bound view model gets the first caret
			/// position.
			/// </summary>
			protected internal override void OnLoaded() {
				base.OnLoaded();
				this.RaiseCursorPositionChanged();
			}

			protected override void OnHandleCreated(EventArgs e) {
				base.OnHandleCreated(e);
				if (this.EditController != null) this.RaiseCursorPositionChanged();
			}

			/// <summary>
			/// Puts PlaceholdersBlockPainter on every block so that token skins are drawn. Empty
			/// text leaves the event untouched.
			/// </summary>
			void OnCustomTextHighlight(object sender, TextEditCustomHighlightTextEventArgs e) {
				List<TextEdit.Block> blocks = this.GetTokens(e.Text);
				if (blocks == null) return;

				foreach (TextEdit.Block block in blocks)
					block.Painter = PlaceholdersBlockPainter.Instance;

				e.SetBlocks(blocks);
			}

			#endregion Painting & Metacharacters
		}

		/// <summary>
		/// Forces advanced text-edit mode. RaiseQueryAdvancedMode turns Default into True but keeps
		/// an explicit False.
		/// </summary>
		internal class TextEditAdv : TextEdit {
			protected internal override bool AdvancedMode {
				get { return true; }
			}

			protected override DefaultBoolean RaiseQueryAdvancedMode(DefaultBoolean useAdvancedMode) {
				return useAdvancedMode == DefaultBoolean.Default ? DefaultBoolean.True : useAdvancedMode;
			}
		}

		#region Class NameBox

		[ToolboxItem(false)]
		internal class NameBox : TextEditAdv {
			public sealed override string EditorTypeName {
				get { return "NameBox"; }
			}

			protected sealed override void CreateRepositoryItem() {
				this.fProperties = new NameBoxRepositoryItem();
				this.fProperties.SetOwnerEdit(this);
			}
		}

		#endregion Class NameBox

		#region Class NameBoxRepositoryItem

		private sealed class NameBoxRepositoryItem : RepositoryItemTextEdit {
			#region Overrides

			public sealed override string EditorTypeName {
				get { return "NameBox"; }
			}

			public sealed override Type GetEditorType() {
				return typeof(NameBox);
			}

			public sealed override BaseEdit CreateEditor() {
				return new NameBox();
			}

			protected sealed override RepositoryItem CreateRepositoryItem() {
				return new NameBoxRepositoryItem();
			}

			protected internal sealed override Accessibility.BaseAccessible CreateAccessibleInstance() {
				return new Accessibility.TextEditAccessible(this);
			}

			public sealed override BaseEditViewInfo CreateViewInfo() {
				return new NameBoxViewInfo(this);
			}

			public override BaseEditPainter CreatePainter() {
				return new NameBoxPainter();
			}

			#endregion Overrides

			#region Class NameBoxViewInfo

			private sealed class NameBoxViewInfo : TokenBoxViewInfoBase {
				public NameBoxViewInfo(NameBoxRepositoryItem item) : base(item) { }
			}

			#endregion Class NameBoxViewInfo

			#region Class NameBoxPainter

			private sealed class NameBoxPainter : TextEditPainter { }

			#endregion Class NameBoxPainter
		}

		#endregion Class NameBoxRepositoryItem

		#region Base Classes

		/// <summary>
		/// Shared view info for both boxes: advanced mode is on and background skinning is off by
		/// default.
		/// </summary>
		private abstract class TokenBoxViewInfoBase : TextEditViewInfo {
			protected TokenBoxViewInfoBase(RepositoryItemTextEdit item) : base(item) { }

			protected internal override bool QueryUseAdvancedMode() { return true; }

			/// <summary>
			/// Uses the content margins of the filter panel name skin element, adjusted for
			/// right-to-left. Without the element it uses 2,1,2,1, swaps left and right for
			/// right-to-left and scales for DPI.
			/// </summary>
			protected internal Padding GetTokenMargin() {
				SkinElement element = CommonSkins.GetSkin(this.LookAndFeel)[CommonSkins.SkinFilterPanelName];
				if (element != null)
					return element.ContentMargins.GetRightToLeft(this.RightToLeft).ToPadding();
				Padding result = DefaultTokenMargin;
				if (this.RightToLeft) {
					result = new Padding(result.Right, result.Top, result.Left, result.Bottom);
				}

				return this.ScalePaddingInternal(result);
			}

			protected override bool DefaultAllowBackgroundSkinningMode {
				get { return false; }
			}

			static readonly Padding DefaultTokenMargin = new Padding(2, 1, 2, 1);
		}

		#endregion Base Classes

		#region PlaceholdersListBox

		[ToolboxItem(false)]
		internal class PlaceholdersListBox : MaskSettingsForm.MaskSpecifiersListBoxBase {
			#region Inner Types

			/// <summary>
			/// Provides <see cref="EventArgs"/> used by <see cref="PlaceholderClick"/> event.
			/// </summary>
			public class PlaceholderClickEventArgs : MouseEventArgs {
				/// <summary>
				/// Creates the new instance of <see cref="PlaceholderClickEventArgs"/>.
				/// </summary>
				/// <param name="source">The source <see cref="MouseEventArgs"/> containing original info.</param>
				/// <param name="placeholder">The <see cref="CustomPlaceholder"/> relating to the event.</param>
				public PlaceholderClickEventArgs(MouseEventArgs source, CustomPlaceholder placeholder)
					: base(source.Button, source.Clicks, source.X, source.Y, source.Delta) {
					this.Placeholder = placeholder;
				}

				/// <summary>
				/// Gets the <see cref="CustomPlaceholder"/>.
				/// </summary>
				/// <value>A <see cref="CustomPlaceholder"/> or its derived instance.</value>
				public CustomPlaceholder Placeholder { get; private set; }
			}

			#region ViewInfo

			/// <summary>
			/// Holds the hovered token's rectangle and state. The handler writes them and the cells
			/// read them. The setters invalidate the old and new rectangles so both repaint.
			/// </summary>
			internal sealed class PlaceholdersListBoxViewInfo : MultiColumnListBoxViewInfo {
				#region PlaceholdersListBoxCellInfo

				internal sealed class PlaceholdersListBoxCellInfo : MultiColumnListBoxCellInfo {
					public PlaceholdersListBoxCellInfo(int columnIndex, MultiColumnListBoxRowInfo rowInfo) : base(columnIndex, rowInfo) { }

					public Rectangle TokenBounds { get; private set; }

					public bool IsQuantifier { get; private set; }

					public ObjectState TokenState { get; private set; }

					/// <summary>
					/// Value bounds are inset 2 scaled px horizontally and 1 vertically. For the
					/// primary column, bounds (0,0,200,20), margin 2,1,2,1 and text 40x13 give a
					/// token 44 wide and value top 1+(20-2-13)/2 = 3. The value width is 200-4-32 =
					/// 164, because text under 160 wide reserves 32.
					/// </summary>
					internal override void CalcContent(GraphicsCache cache, MultiColumnListBoxViewInfo viewInfo, Rectangle bounds) {
						PlaceholdersListBoxViewInfo plViewInfo = viewInfo as PlaceholdersListBoxViewInfo;
						int borderSize = viewInfo.ScaleInteger(2);
						int spacerSize = viewInfo.ScaleInteger(1);
						this.ValueBounds = new Rectangle(bounds.Left + borderSize, bounds.Top + spacerSize, bounds.Width - borderSize * 2, bounds.Height - spacerSize * 2);
						if (this.IsPrimaryColumn(plViewInfo)) {
							Padding tokenMargin = this.GetTokenMargin(cache, viewInfo, new Padding(2, 1, 2, 1));
							Size textSize = this.PaintAppearance.CalcTextSizeInt(cache, this.Value, int.MaxValue);
							this.TokenBounds = new Rectangle(this.ValueBounds.Left, this.ValueBounds.Top, textSize.Width + tokenMargin.Horizontal, this.ValueBounds.Height);
							this.ValueBounds = new Rectangle(bounds.Left + tokenMargin.Left, bounds.Top + tokenMargin.Top + (bounds.Height - tokenMargin.Vertical - textSize.Height) / 2, bounds.Width - tokenMargin.Horizontal - viewInfo.ScaleInteger(textSize.Width < 160 ? 32 : 4), bounds.Height - tokenMargin.Vertical);
							// Rectangle equality decides whether this cell is the hovered token,
							// since cells are rebuilt for every paint.
							if (plViewInfo.ActiveTokenBounds == this.TokenBounds)
								this.TokenState = plViewInfo.ActiveTokenState;
							else
								this.TokenState = ObjectState.Normal;

							this.IsQuantifier = CustomMaskSpecifiersEditor.PlaceholdersBox.IsQuantifier(this.Row as CustomPlaceholder);
						}
					}

					bool IsPrimaryColumn(PlaceholdersListBoxViewInfo pViewInfo) {
						return this.ColumnIndex == pViewInfo.PrimaryColumnIndex;
					}

					/// <summary>
					/// Same fallback as TokenBoxViewInfoBase.GetTokenMargin, but scaled through the
					/// graphics cache.
					/// </summary>
					Padding GetTokenMargin(GraphicsCache cache, MultiColumnListBoxViewInfo viewInfo, Padding padding) {
						bool isRightToLeft = viewInfo.IsRightToLeft;
						SkinElement element = CommonSkins.GetSkin(cache)[CommonSkins.SkinFilterPanelName];
						if (element != null)
							return element.ContentMargins.GetRightToLeft(isRightToLeft).ToPadding();

						if (isRightToLeft)
							padding = new Padding(padding.Right, padding.Top, padding.Left, padding.Bottom);

						return cache.ScaleDPI.ScalePadding(padding);
					}
				}

				#endregion PlaceholdersListBoxCellInfo

				private Rectangle activeTokenBound;
				private ObjectState activeTokenState;

				public PlaceholdersListBoxViewInfo(PlaceholdersListBox owner) : base(owner) { }

				public Rectangle ActiveTokenBounds {
					get { return this.activeTokenBound; }
					set {
						if (value == this.activeTokenBound) return;

						Rectangle old = this.activeTokenBound;
						this.activeTokenBound = value;

						if (!old.IsEmpty)
							this.Form.Invalidate(old);

						if (!this.activeTokenBound.IsEmpty)
							this.Form.Invalidate(this.activeTokenBound);
					}
				}

				public ObjectState ActiveTokenState {
					get { return this.activeTokenState; }
					set {
						if (value == this.activeTokenState) return;

						this.activeTokenState = value;

						if (!this.activeTokenBound.IsEmpty)
							this.Form.Invalidate(this.activeTokenBound);
					}
				}

				protected override BorderPainter CreateSkinBorderPainter() {
					return new SkinTextBorderPainter(this.Form.LookAndFeel);
				}

				protected internal override MultiColumnListBoxCellInfo CreateCellInfo(int columnIndex, MultiColumnListBoxRowInfo rowInfo) {
					return new PlaceholdersListBoxCellInfo(columnIndex, rowInfo);
				}

				int PrimaryColumnIndex {
					get { return ((PlaceholdersListBox)this.Form).PrimaryColumnIndex; }
				}
			}

			#endregion ViewInfo

			#region Painter

			private sealed class PlaceholdersListBoxPainter : MultiColumnListBoxPainter {
				protected override void DrawBorder(PopupFormGraphicsInfoArgs info) {
					BorderObjectInfoArgs args = new BorderObjectInfoArgs(info.Cache, info.Bounds, info.ViewInfo.Appearance, info.ViewInfo.State);
					info.ViewInfo.BorderPainter.DrawObject(args);
				}

				/// <summary>
				/// Builds and measures a new cell info for each header on every row paint, so token
				/// bounds always follow current sizes.
				/// </summary>
				protected override void DrawRow(PopupFormGraphicsInfoArgs info, MultiColumnListBoxRowInfo row, MultiColumnListBoxViewInfo vi) {
					for (int index = 0; index < vi.Headers.Count; index++) {
						MultiColumnListBoxCellInfo cellInfo = vi.CreateCellInfo(index, row);
						cellInfo.Calc(info.Cache, vi);
						this.DrawCell(info.Cache, cellInfo, vi);
					}
				}

				protected override void DrawCellCore(GraphicsCache cache, MultiColumnListBoxCellInfo cellInfo) {
					PlaceholdersListBoxViewInfo.PlaceholdersListBoxCellInfo pmCellInfo = cellInfo as PlaceholdersListBoxViewInfo.PlaceholdersListBoxCellInfo;
					if (pmCellInfo.TokenBounds != pmCellInfo.ValueBounds) {
						// Quantifier rows use the qualifier skin element, and all other rows use
						// the token skin element.
						SkinElement element = CommonSkins.GetSkin(cache)[pmCellInfo.IsQuantifier ? CommonSkins.SkinFilterPanelValue : CommonSkins.SkinFilterPanelName];
						if (element != null) {
							SkinElementInfo info = new SkinElementInfo(element, pmCellInfo.TokenBounds);
							int index = this.CalcSkinImageIndex(pmCellInfo.TokenState);
							// If the skin image has fewer frames than the state index, frame 1 is
							// used. Pressed (2) on a two-frame image becomes 1.
							if (element.HasImage && index >= element.Image.ImageCount)
								index = 1;
							info.ImageIndex = index;
							ObjectPainter.DrawObject(cache, SkinElementPainter.Default, info);
						}
					}

					cellInfo.PaintAppearance.DrawString(cache, cellInfo.Value, cellInfo.ValueBounds);
				}

				/// <summary>
				/// Hot is checked first, so Hot|Pressed gives 1. Normal gives 0.
				/// </summary>
				int CalcSkinImageIndex(ObjectState state) {
					if ((state & ObjectState.Hot) == ObjectState.Hot)
						return 1;
					if ((state & ObjectState.Pressed) == ObjectState.Pressed)
						return 2;
					return 0;
				}
			}

			#endregion Painter

			#region Handler

			/// <summary>
			/// activeTokenPressed records a left press that began on the token. A click is raised
			/// on a left release inside the token after such a press. A double-click outside the
			/// token also raises it.
			/// </summary>
			private sealed class PlaceholdersListBoxHandler : MultiColumnListBoxHandler {
				bool activeTokenPressed;

				public PlaceholdersListBoxHandler(PlaceholdersListBox owner) : base(owner) { }

				protected override void ProcessMouseDown(object sender, MouseEventArgs e) {
					base.ProcessMouseDown(sender, e);
					PlaceholdersListBoxViewInfo vi = this.Owner.ViewInfo as PlaceholdersListBoxViewInfo;
					if (this.HitInfo.HitType == LookUpPopupHitType.Row && e.Button == MouseButtons.Left) {
						if (vi.ActiveTokenBounds.Contains(e.Location)) {
							this.activeTokenPressed = true;
							vi.ActiveTokenState = ObjectState.Pressed;
						}
					}
				}

				protected override void ProcessMouseUp(object sender, MouseEventArgs e) {
					base.ProcessMouseUp(sender, e);
					PlaceholdersListBoxViewInfo vi = this.Owner.ViewInfo as PlaceholdersListBoxViewInfo;
					if (this.HitInfo.HitType == LookUpPopupHitType.Row && e.Button == MouseButtons.Left) {
						if (vi.ActiveTokenBounds.Contains(e.Location) && this.activeTokenPressed) {
							this.activeTokenPressed = false;
							vi.ActiveTokenState = ObjectState.Normal;
							((PlaceholdersListBox)Owner).RaisePlaceholderClick(this.GetClickArgs(e, vi));
						}
					}
				}

				protected override void ProcessMouseDoubleClick(object sender, MouseEventArgs e) {
					base.ProcessMouseDoubleClick(sender, e);
					PlaceholdersListBoxViewInfo vi = this.Owner.ViewInfo as PlaceholdersListBoxViewInfo;
					if (this.HitInfo.HitType == LookUpPopupHitType.Row && e.Button == MouseButtons.Left) {
						if (!vi.ActiveTokenBounds.Contains(e.Location))
							((PlaceholdersListBox)Owner).RaisePlaceholderClick(this.GetClickArgs(e, vi));
					}
				}

				protected override void ProcessMouseMove(object sender, MouseEventArgs e) {
					base.ProcessMouseMove(sender, e);
					PlaceholdersListBoxViewInfo vi = this.Owner.ViewInfo as PlaceholdersListBoxViewInfo;
					if (this.HitInfo.HitType == LookUpPopupHitType.Row) {
						MultiColumnListBoxRowInfo row = vi.FindRow(this.HitInfo.Index);
						this.CalcActiveToken(e.Location, row, vi);
					}
					else
						this.ResetActiveToken(vi);
				}

				protected override void ProcessMouseLeave(object sender, EventArgs e) {
					base.ProcessMouseLeave(sender, e);
					this.ResetActiveToken(this.Owner.ViewInfo as PlaceholdersListBoxViewInfo);
				}

				/// <summary>
				/// Recomputes the hovered row's primary cell to get its token rectangle. The state
				/// is Hot when the pointer is inside and nothing is pressed, and Pressed while the
				/// flag is set. The cursor becomes a hand only when Hot.
				/// </summary>
				void CalcActiveToken(Point hitPoint, MultiColumnListBoxRowInfo rowInfo, PlaceholdersListBoxViewInfo viewInfo) {
					PlaceholdersListBoxViewInfo.PlaceholdersListBoxCellInfo cellInfo = CalcActiveCell(viewInfo, rowInfo);
					viewInfo.ActiveTokenBounds = cellInfo.TokenBounds;
					ObjectState state = viewInfo.ActiveTokenBounds.Contains(hitPoint) & !this.activeTokenPressed ? ObjectState.Hot : ObjectState.Normal;
					if (this.activeTokenPressed)
						state = ObjectState.Pressed;
					viewInfo.ActiveTokenState = state;
					this.UpdateCursor(state);
				}

				PlaceholdersListBoxViewInfo.PlaceholdersListBoxCellInfo CalcActiveCell(PlaceholdersListBoxViewInfo viewInfo, MultiColumnListBoxRowInfo rowInfo) {
					// Uses column 0, which matches PrimaryColumnIndex as set in the form.
					PlaceholdersListBoxViewInfo.PlaceholdersListBoxCellInfo activeCell = viewInfo.CreateCellInfo(0, rowInfo) as PlaceholdersListBoxViewInfo.PlaceholdersListBoxCellInfo;
					// Borrows a graphics cache for measuring. The finally block releases it even
					// if Calc throws.
					GraphicsCache cache = viewInfo.GInfo.AddGraphicsCache(null, viewInfo.Form?.ScaleDPI);
					try {
						cache.SetActiveSkinInfo(viewInfo.Form.LookAndFeel);
						activeCell.Calc(cache, viewInfo);
						return activeCell;
					}
					finally {
						viewInfo.GInfo.ReleaseGraphics();
					}
				}

				void ResetActiveToken(PlaceholdersListBoxViewInfo viewInfo) {
					// An empty rectangle invalidates the old token and matches no cell, so every
					// token paints Normal.
					viewInfo.ActiveTokenBounds = Rectangle.Empty;
					Cursor.Current = Cursors.Default;
				}

				void UpdateCursor(ObjectState state) {
					Cursor.Current = ((state & ObjectState.Hot) == ObjectState.Hot ? DXCursors.GetCursor(Cursors.Hand, null, null) : Cursors.Default);
				}

				PlaceholderClickEventArgs GetClickArgs(MouseEventArgs e, PlaceholdersListBoxViewInfo viewInfo) {
					// The placeholder is null when the row under HitInfo.Index is not a
					// CustomPlaceholder.
					CustomPlaceholder placeholder = viewInfo.FindRow(this.HitInfo.Index).GetRow() as CustomPlaceholder;
					return new PlaceholderClickEventArgs(e, placeholder);
				}
			}

			#endregion Handler

			#endregion Inner Types

			static readonly object placeholderClick = new object();

			public PlaceholdersListBox() {
				// The list cannot take focus or be tabbed into.
				this.SetStyle(ControlStyles.Selectable, false);
				this.SetStyle(ControlStyles.UserMouse, true);
				// ReSharper disable DoNotCallOverridableMethodsInConstructor
				this.TabStop = false;
				// ReSharper restore DoNotCallOverridableMethodsInConstructor
			}

			protected override MultiColumnListBoxViewInfo CreateViewInfo() {
				return new PlaceholdersListBoxViewInfo(this);
			}

			protected override MultiColumnListBoxHandler CreateHandler() {
				return new PlaceholdersListBoxHandler(this);
			}

			protected override PopupBaseSizeableFormPainter CreatePainter() {
				return new PlaceholdersListBoxPainter();
			}

			public event EventHandler<PlaceholderClickEventArgs> PlaceholderClick {
				add { this.Events.AddHandler(placeholderClick, value); }
				remove { this.Events.RemoveHandler(placeholderClick, value); }
			}

			/// <summary>
			/// Handlers come from the Events list. Nothing happens when none are attached.
			/// </summary>
			void RaisePlaceholderClick(PlaceholderClickEventArgs e) {
				if (this.Events[placeholderClick] is EventHandler<PlaceholderClickEventArgs> eh)
					eh(this, e);
			}
		}

		#endregion PlaceholdersListBox

		#endregion Controls
	}
}
