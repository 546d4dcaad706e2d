/*
 * Picks display colors for tracked revisions, table-cell revisions and comments. The two revision
 * colorers share a base class that hands each new author the next color from the subclass palette,
 * wrapping to the start after the last entry. The base class remembers that choice per author for
 * the life of the instance. A fixed color choice on a revision maps straight to a constant color.
 * The comment colorer keeps its own palette and per-name cache behind a lock, and returns the
 * option's color instead whenever the options report that color should be serialized.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Internal {
	#region RevisionColorerBase
	public abstract class RevisionColorerBase {
		/// <summary>
		/// Author names are compared with the dictionary's default string comparer, which is
		/// case-sensitive, so names differing only in case get separate colors.
		/// </summary>
		readonly Dictionary<string, Color> colorsByAuthor = new Dictionary<string, Color>();
		/// <summary>
		/// Points at the palette slot for the next unseen author and advances once per new author,
		/// never for a repeat.
		/// </summary>
		int colorIndex;
		protected RevisionColorerBase() {
		}
		protected abstract Color[] DefaultColors { get; }
		/// <summary>
		/// For an 8-color palette, the first eight distinct authors take slots 0 to 7. For the
		/// ninth, colorIndex is 8, so it resets to 0 and that author gets the first color again,
		/// leaving the index at 1. A repeated author returns its cached color without touching the
		/// index.
		/// </summary>
		protected Color GetColorByAuthor(string author) {
			Color result;
			if (!colorsByAuthor.TryGetValue(author, out result)) {
				// The wrap is checked before the read rather than after the increment, so the
				// index may rest at Length between calls but never indexes past the end.
				if (colorIndex >= DefaultColors.Length)
					colorIndex = 0;
				result = DefaultColors[colorIndex];
				colorsByAuthor.Add(author, result);
				colorIndex++;
			}
			return result;
		}
	}
	#endregion
	#region RevisionColorer
	public class RevisionColorer : RevisionColorerBase {
		#region Fields
		static readonly Color[] defaultColors = new Color[] {
			Color.FromArgb(181, 008, 046),
			Color.FromArgb(046, 151, 211),
			Color.FromArgb(099, 050, 119),
			Color.FromArgb(243, 126, 067),
			Color.FromArgb(062, 175, 194),
			Color.FromArgb(136, 024, 036),
			Color.FromArgb(224, 154, 043),
			Color.FromArgb(080, 086, 094),
		};
		#endregion
		protected override Color[] DefaultColors { get { return defaultColors; } }
		/// <summary>
		/// Only the ByAuthor case goes through the per-author cache and changes state. Every other
		/// case returns a constant color, and an enum value not listed throws ArgumentException
		/// naming the revision parameter.
		/// </summary>
		public Color GetColor(Revision revision) {
			RevisionColor color = revision.GetColorCore();
			switch (color) {
				case RevisionColor.ByAuthor:
					// AuthorOrDefault is used as the cache key here, while the table-cell colorer
					// uses Author directly.
					return GetColorByAuthor(revision.AuthorOrDefault);
				case RevisionColor.Black:
					return Color.Black;
				case RevisionColor.Blue:
					return Color.FromArgb(46, 151, 211);
				case RevisionColor.Turquoise:
					return Color.Turquoise;
				case RevisionColor.BrightGreen:
					return Color.FromArgb(132, 163, 091);
				case RevisionColor.Pink:
					return Color.FromArgb(206, 51, 143);
				case RevisionColor.Red:
					return Color.FromArgb(181, 8, 46);
				case RevisionColor.Yellow:
					return Color.FromArgb(251, 217, 137);
				case RevisionColor.White:
					return Color.White;
				case RevisionColor.DarkBlue:
					return Color.FromArgb(55, 110, 150);
				case RevisionColor.Teal:
					return Color.FromArgb(27, 156, 171);
				case RevisionColor.Green:
					return Color.FromArgb(44, 98, 52);
				case RevisionColor.Violet:
					return Color.FromArgb(99, 50, 119);
				case RevisionColor.DarkRed:
					return Color.DarkRed;
				case RevisionColor.DarkYellow:
					return Color.FromArgb(224, 154, 43);
				case RevisionColor.Gray50:
					return Color.FromArgb(80, 86, 94);
				case RevisionColor.Gray25:
					return Color.FromArgb(160, 163, 169);
				case RevisionColor.ClassicBlue:
					return Color.Blue;
				case RevisionColor.ClassicRed:
					return Color.Red;
				default:
					throw new ArgumentException($"Unexpected {"GetColorCore"} value: {color}", "revision");
			}
		}
	}
	#endregion
	#region TableCellRevisionColorer
	public class TableCellRevisionColorer : RevisionColorerBase {
		#region Fields
		/// <summary>
		/// The first and sixth entries are equal, so authors landing on slots 0 and 5 get the same
		/// shading.
		/// </summary>
		static readonly Color[] defaultColors = new Color[] {
			Color.FromArgb(252, 230, 244),
			Color.FromArgb(225, 242, 250),
			Color.FromArgb(234, 223, 239),
			Color.FromArgb(252, 227, 208),
			Color.FromArgb(233, 248, 206),
			Color.FromArgb(252, 230, 244),
			Color.FromArgb(254, 244, 222),
			Color.FromArgb(239, 237, 237)
		};
		#endregion
		protected override Color[] DefaultColors { get { return defaultColors; } }
		/// <summary>
		/// None maps to DXColor.Empty rather than to a palette entry. The default case calls
		/// GetColorCore a second time only to build the exception message.
		/// </summary>
		public Color GetColor(TableCellRevision revision) {
			switch (revision.GetColorCore()) {
				case TableCellRevisionColor.None:
					return DXColor.Empty;
				case TableCellRevisionColor.ByAuthor:
					return GetColorByAuthor(revision.Author);
				case TableCellRevisionColor.Pink:
					return Color.FromArgb(252, 230, 244);
				case TableCellRevisionColor.LightBlue:
					return Color.FromArgb(225, 242, 250);
				case TableCellRevisionColor.LightYellow:
					return Color.FromArgb(254, 244, 222);
				case TableCellRevisionColor.LightPurple:
					return Color.FromArgb(234, 223, 239);
				case TableCellRevisionColor.LightOrange:
					return Color.FromArgb(252, 227, 208);
				case TableCellRevisionColor.LightGreen:
					return Color.FromArgb(233, 248, 206);
				case TableCellRevisionColor.Gray:
					return Color.FromArgb(239, 237, 237);
				default:
					throw new ArgumentException($"Unexpected {"GetColorCore"} value: {revision.GetColorCore()}", "revision");
			}
		}
	}
	#endregion
	#region CommentColorer
	public class CommentColorer {
		readonly Dictionary<string, Color> commentColors = new Dictionary<string, Color>();
		readonly object syncObj = new object();
		int colorIndex;
		#region Fields
		static readonly Color[] defaultColors = new Color[] {
			DXColor.FromArgb(213, 213, 255),
			DXColor.FromArgb(255, 213, 255),
			DXColor.FromArgb(255, 230, 213),
			DXColor.FromArgb(213, 255, 254),
			DXColor.FromArgb(255, 254, 213),
			DXColor.FromArgb(233, 233, 233),
			DXColor.FromArgb(255, 213, 213),
			DXColor.FromArgb(213, 255, 213),
		};
		#endregion
		readonly CommentOptions options;
		public CommentColorer(CommentOptions options) {
			this.options = options;
		}
		Dictionary<string, Color> CommentColors { get { return commentColors; } }
		CommentOptions Options { get { return options; } }
		/// <summary>
		/// When the options say their color should be serialized, that single color is returned for
		/// every comment and the cache is never consulted. Otherwise colors are cached by comment
		/// name, so comments sharing a name share a color.
		/// </summary>
		public Color GetColor(Comment comment) {
			if (Options.ShouldSerializeColor())
				return Options.Color;
			string commentName = comment.Name;
			Color result;
			// The lookup is made under the lock too, so it never reads the dictionary while
			// another thread adds to it.
			lock (syncObj) {
				if (!CommentColors.TryGetValue(commentName, out result)) {
					result = GetColor();
					CommentColors.Add(commentName, result);
				}
			}
			return result;
		}
		/// <summary>
		/// This has no lock of its own; it relies on being called only inside the lock in
		/// GetColor(Comment), which keeps colorIndex updates serialized. Wrapping works as in the
		/// base class, for example 8 names use slots 0 to 7 and the ninth gets slot 0.
		/// </summary>
		Color GetColor() {
			if (colorIndex >= defaultColors.Length)
				colorIndex = 0;
			Color result = defaultColors[colorIndex];
			colorIndex++;
			return result;
		}
	}
	#endregion
}
