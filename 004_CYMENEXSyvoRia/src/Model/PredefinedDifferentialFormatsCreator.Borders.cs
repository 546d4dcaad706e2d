/*
 * Builds the predefined border sets of PredefinedDifferentialFormatsCreator and stores each one in
 * Borders under an integer key. PrepareBorders is one straight sequence of steps. A local
 * ColorModelInfo named value is set once per colour group. For every key, one shared dictionary of
 * sides is cleared, refilled and passed with that key to CreateBorderInfo, and the result goes
 * into the Borders slot of the same key. Because value and the dictionary carry over from step to
 * step, statement order decides each set's colour and sides. Theme indices 4 to 9 each run through
 * six colours with matching side layouts, and key 0 is written last.
 */
namespace CYMENEX.SyvoRia.Model {

	using System.Collections.Generic;

	using CYMENEX.Drawing;
	using CYMENEX.Export.Xl;
	using CYMENEX.Office.Model;
	using CYMENEX.SyvoRia.Model;

	#region PredefinedDifferentialFormatsCreator (partial class)
	public partial class PredefinedDifferentialFormatsCreator {

		/// <summary>
		/// Prepares the borders.
		/// </summary>
		void PrepareBorders() {
			// value is the colour shared by the sides of the current group and stays in force
			// until the next assignment to it. This first group is theme index 0 with no second
			// argument. It colours every side that uses value from key 64 through key 276, while
			// keys 65 and 118 build an equal colour inline instead.
			ColorModelInfo value = ColorModelInfo.Create(new ThemeColorIndex(0));
			// A single dictionary serves the whole method. It is created here holding key 64's two
			// sides, then emptied by Clear and refilled for every later key. This reuse holds only
			// while CreateBorderInfo reads what it needs during the call rather than keeping the
			// dictionary, because the next Clear empties it. Dictionary.Add throws
			// ArgumentException for a key already present, so each later block must open with
			// Clear.
			Dictionary<BorderIndex, BorderElementInfo> boderElement = new Dictionary<BorderIndex, BorderElementInfo> {
				{ BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, value) },
				{ BorderIndex.Vertical, BorderElementInfo.Create(XlBorderLineStyle.Thin, value) },
			};
			// Key 64 has only the Horizontal and Vertical sides, both Thin in value, and no outer
			// edge. The number handed to CreateBorderInfo is the same as the Borders slot written,
			// a pairing that every CreateBorderInfo call in this method keeps.
			Borders[64] = CreateBorderInfo(64, boderElement);

			// Without this Clear, key 65 would inherit the Horizontal and Vertical entries of key
			// 64 and end up with three sides instead of one.
			boderElement.Clear();
			// Key 65 is a single Thick Bottom. Its colour is created inline from theme index 0
			// with no second argument, the same arguments value was built from at this point.
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thick, ColorModelInfo.Create(new ThemeColorIndex(0))));
			Borders[65] = CreateBorderInfo(65, boderElement);

			boderElement.Clear();
			// Key 118 repeats key 65 with Thin in place of Thick, again with an inline theme-0
			// colour rather than value.
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, ColorModelInfo.Create(new ThemeColorIndex(0))));
			Borders[118] = CreateBorderInfo(118, boderElement);

			boderElement.Clear();
			// Key 66 is the top-edge counterpart of key 65: one Thick Top, this time coloured with
			// value.
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thick, value));
			Borders[66] = CreateBorderInfo(66, boderElement);

			boderElement.Clear();
			// Keys 82 to 85 are four single-side sets, all Medium in value, one per outer edge in
			// the order Left, Right, Top, Bottom.
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			Borders[82] = CreateBorderInfo(82, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			Borders[83] = CreateBorderInfo(83, boderElement);

			boderElement.Clear();
			// Key 84 differs from key 66 only in thickness: Medium here against Thick there.
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			Borders[84] = CreateBorderInfo(84, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			Borders[85] = CreateBorderInfo(85, boderElement);

			boderElement.Clear();
			// Key 275 keeps just the Vertical half of key 64, Thin in value.
			boderElement.Add(BorderIndex.Vertical, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			Borders[275] = CreateBorderInfo(275, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 276 mixes colours. Bottom takes value, still theme 0 without a second argument,
			// while Horizontal gets an inline theme-1 colour with second argument
			// 0.499984740745262, the same pair value is set to before key 87.
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, ColorModelInfo.Create(new ThemeColorIndex(1), 0.499984740745262)));
			Borders[276] = CreateBorderInfo(276, boderElement);

			// value switches to theme index 0 with second argument -0.149998474074526 and covers
			// keys 86 through 310. This assignment must stay ahead of the group's first Clear,
			// since a block moved above it would keep the plain theme-0 colour.
			value = ColorModelInfo.Create(new ThemeColorIndex(0), -0.149998474074526);
			boderElement.Clear();
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 86 is a lone Thin Horizontal in the new colour, with no outer edge.
			Borders[86] = CreateBorderInfo(86, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 174 adds a Bottom to key 86's Horizontal. Keys are not written in ascending
			// order here, as 174 comes before 173. Distinct keys do not touch each other, so only
			// a block's position relative to value assignments and to repeated keys matters.
			Borders[174] = CreateBorderInfo(174, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 173 is Bottom only, the same as key 174 minus the Horizontal.
			Borders[173] = CreateBorderInfo(173, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 175 is Thin Top and Bottom with no inner lines.
			Borders[175] = CreateBorderInfo(175, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			// Key 221 uses Medium on both vertical outer edges, Left and Right, in this group's
			// colour.
			Borders[221] = CreateBorderInfo(221, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Vertical, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 253 adds the Vertical inner side to the Left and Right pair that key 277 holds
			// on its own.
			Borders[253] = CreateBorderInfo(253, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 277 is Thin Left and Right only. The preceding Clear keeps key 253's Vertical
			// out of it.
			Borders[277] = CreateBorderInfo(277, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			// Key 310 is a single Medium Bottom in theme 0 with second argument
			// -0.149998474074526.
			Borders[310] = CreateBorderInfo(310, boderElement);

			// value becomes theme index 0 with second argument -0.349986266670736, used by keys 88
			// through 255.
			value = ColorModelInfo.Create(new ThemeColorIndex(0), -0.349986266670736);
			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 88 is Thin Top and Bottom. The same key is written again further down in this
			// group.
			Borders[88] = CreateBorderInfo(88, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 162 is Thin Left and Right.
			Borders[162] = CreateBorderInfo(162, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 145 is Thin Bottom only.
			Borders[145] = CreateBorderInfo(145, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Vertical, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 89 holds all six BorderIndex values used in this method, the four outer edges
			// plus Vertical and Horizontal, all Thin in value. Add order does not decide which
			// sides exist. What matters is that no BorderIndex is added twice after the Clear, or
			// Add would throw.
			Borders[89] = CreateBorderInfo(89, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 111 is key 89 without its two inner sides.
			Borders[111] = CreateBorderInfo(111, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 88 is assigned a second time with the same Top and Bottom Thin sides and the
			// same value, so the slot ends up holding an equivalent set. The later assignment is
			// the one that remains.
			Borders[88] = CreateBorderInfo(88, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 113 is a single Thin Top.
			Borders[113] = CreateBorderInfo(113, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 255 outlines Left, Top and Right but leaves Bottom open.
			Borders[255] = CreateBorderInfo(255, boderElement);

			// value becomes theme 0 with second argument -0.449995422223579. Only keys 112 and 308
			// use it before the next change.
			value = ColorModelInfo.Create(new ThemeColorIndex(0), -0.449995422223579);
			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 112 has the four outer edges Thin, the same shape as key 111 in the previous
			// colour.
			Borders[112] = CreateBorderInfo(112, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 308 is Left and Right only.
			Borders[308] = CreateBorderInfo(308, boderElement);

			// value becomes theme 0 with second argument -0.249977111117893, used by keys 146
			// through 309.
			value = ColorModelInfo.Create(new ThemeColorIndex(0), -0.249977111117893);
			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 146 is Thin Left and Right, the shape of key 308 in the previous colour.
			Borders[146] = CreateBorderInfo(146, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 220 has Top, Bottom and the Horizontal inner side, leaving every vertical line
			// out.
			Borders[220] = CreateBorderInfo(220, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			// Key 222 has all four outer edges in Medium and no inner sides.
			Borders[222] = CreateBorderInfo(222, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 254 is Thin Top and Bottom.
			Borders[254] = CreateBorderInfo(254, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 256 is Thin Bottom only.
			Borders[256] = CreateBorderInfo(256, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			// Key 309 is a single Medium Top, the last set in theme 0.
			Borders[309] = CreateBorderInfo(309, boderElement);

			// value becomes theme index 1 with no second argument. Keys 1 through 69 in this
			// stretch use it.
			value = ColorModelInfo.Create(new ThemeColorIndex(1));
			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 1 is Thin Top and Bottom. Keys 1, 2 and 3 give the both-edges, bottom-only and
			// top-only variants in that order.
			Borders[1] = CreateBorderInfo(1, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			Borders[2] = CreateBorderInfo(2, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			Borders[3] = CreateBorderInfo(3, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 22 has the four outer edges Thin, added in Left, Right, Top, Bottom order. Other
			// box-shaped keys add them in a different order, but the resulting set of sides is the
			// same.
			Borders[22] = CreateBorderInfo(22, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 23 is Left only.
			Borders[23] = CreateBorderInfo(23, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Double, value));
			// Key 24 uses the Double style on Top. Double is the one style here besides Thin,
			// Medium and Thick.
			Borders[24] = CreateBorderInfo(24, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Vertical, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 43 has all four outer edges plus both inner sides, every one Thin.
			Borders[43] = CreateBorderInfo(43, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			// Key 44 is a single Medium Bottom.
			Borders[44] = CreateBorderInfo(44, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 57 is key 43 without Vertical.
			Borders[57] = CreateBorderInfo(57, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Vertical, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 67 combines styles inside one set: Top and Bottom are Medium while Left, Right,
			// Horizontal and Vertical are Thin, all in value.
			Borders[67] = CreateBorderInfo(67, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			// Key 68 is Medium Top and Bottom. Key 69 next keeps only the Medium Top.
			Borders[68] = CreateBorderInfo(68, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			Borders[69] = CreateBorderInfo(69, boderElement);

			// value becomes theme 1 with second argument 0.499984740745262, the pair already used
			// inline for key 276's Horizontal. Keys 87 through 312 use it.
			value = ColorModelInfo.Create(new ThemeColorIndex(1), 0.499984740745262);
			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 87 is Thin Top and Bottom.
			Borders[87] = CreateBorderInfo(87, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, ColorModelInfo.Create(new ThemeColorIndex(0))));
			// Key 108 draws a Medium box in value, but its Horizontal inner side is Thin in an
			// inline theme-0 colour with no second argument. One set therefore carries two
			// colours.
			Borders[108] = CreateBorderInfo(108, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			// Key 109 is key 108 without the Horizontal side, so it uses value alone.
			Borders[109] = CreateBorderInfo(109, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 110 is a single Thin Right.
			Borders[110] = CreateBorderInfo(110, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Vertical, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 159 has the four outer edges plus Vertical, without Horizontal.
			Borders[159] = CreateBorderInfo(159, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Keys 160 and 161 are Bottom only, then Top only.
			Borders[160] = CreateBorderInfo(160, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			Borders[161] = CreateBorderInfo(161, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 169 is Horizontal only.
			Borders[169] = CreateBorderInfo(169, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Double, value));
			// Key 170 is a Double Top in this colour, the counterpart of key 24.
			Borders[170] = CreateBorderInfo(170, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 171 has Top, Bottom and Horizontal.
			Borders[171] = CreateBorderInfo(171, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 172 is Left and Right.
			Borders[172] = CreateBorderInfo(172, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			// Key 218 is a single Medium Top.
			Borders[218] = CreateBorderInfo(218, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, ColorModelInfo.Create(new ThemeColorIndex(1))));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			// Key 219 pairs a Thin Top in an inline theme-1 colour with no second argument and a
			// Medium Bottom in value. Its two edges differ in both style and colour.
			Borders[219] = CreateBorderInfo(219, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			// Key 311 has Medium Left, Top and Bottom and leaves Right open. Key 312 mirrors it,
			// with Right in place of Left.
			Borders[311] = CreateBorderInfo(311, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			Borders[312] = CreateBorderInfo(312, boderElement);

			// value becomes theme index 4 with no second argument. From here each of theme indices
			// 4 to 9 goes through six colours in the same order, starting with this plain one.
			// Each colour repeats a fixed set of side layouts under different keys.
			value = ColorModelInfo.Create(new ThemeColorIndex(4));
			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 4 is Thin Top and Bottom. The later plain-theme groups give the same layout to
			// keys 7, 10, 13, 16 and 19.
			Borders[4] = CreateBorderInfo(4, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 116 is a single Thin Right. The same key is assigned again at the end of this
			// colour with an inline theme-4 colour built from the same argument.
			Borders[116] = CreateBorderInfo(116, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Keys 5 and 6 are Bottom only, then Top only.
			Borders[5] = CreateBorderInfo(5, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			Borders[6] = CreateBorderInfo(6, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 25 has the four outer edges Thin.
			Borders[25] = CreateBorderInfo(25, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 26 is Left only.
			Borders[26] = CreateBorderInfo(26, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Double, value));
			// Key 27 is a Double Top.
			Borders[27] = CreateBorderInfo(27, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			// Key 46 is a Medium Bottom. Key 70 next is the Medium Top.
			Borders[46] = CreateBorderInfo(46, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			Borders[70] = CreateBorderInfo(70, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Vertical, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 76 has all four outer edges plus both inner sides.
			Borders[76] = CreateBorderInfo(76, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Vertical, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 163 is the outer box plus Vertical, without Horizontal.
			Borders[163] = CreateBorderInfo(163, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, ColorModelInfo.Create(new ThemeColorIndex(0))));
			// Key 114 is a Medium box in value with a Thin Horizontal in inline theme 0 without a
			// second argument, the same mixed shape as key 108.
			Borders[114] = CreateBorderInfo(114, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			// Key 115 is a Medium box without inner sides.
			Borders[115] = CreateBorderInfo(115, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, ColorModelInfo.Create(new ThemeColorIndex(4))));
			// Key 116 is written a second time: a Thin Right with an inline theme-4 colour made
			// from the same arguments value holds. It replaces the set stored for that key earlier
			// in this group.
			Borders[116] = CreateBorderInfo(116, boderElement);

			// value becomes theme 4 with second argument 0.399975585192419, the first of the
			// theme-4 colours that carry a second argument. Keys 58 through 325 use it.
			value = ColorModelInfo.Create(new ThemeColorIndex(4), 0.399975585192419);
			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 58 is the outer box plus Horizontal, without Vertical.
			Borders[58] = CreateBorderInfo(58, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Vertical, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 45 is the outer box plus both inner sides. It is written after key 58 even
			// though its number is lower.
			Borders[45] = CreateBorderInfo(45, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Keys 147 and 148 are Bottom only, then Top only.
			Borders[147] = CreateBorderInfo(147, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			Borders[148] = CreateBorderInfo(148, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 225 has Top, Bottom and Horizontal.
			Borders[225] = CreateBorderInfo(225, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 226 is Left and Right.
			Borders[226] = CreateBorderInfo(226, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 259 has Left, Top and Right, leaving Bottom open as key 255 does.
			Borders[259] = CreateBorderInfo(259, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 281 is Top and Bottom.
			Borders[281] = CreateBorderInfo(281, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 325 is the outer box with no inner sides, closing this colour.
			Borders[325] = CreateBorderInfo(325, boderElement);

			// value becomes theme 4 with second argument 0.799981688894314, used by keys 90
			// through 280.
			value = ColorModelInfo.Create(new ThemeColorIndex(4), 0.799981688894314);
			boderElement.Clear();
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 90 is Horizontal only.
			Borders[90] = CreateBorderInfo(90, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 119 is Top only.
			Borders[119] = CreateBorderInfo(119, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, ColorModelInfo.Create(new ThemeColorIndex(4), 0.399975585192419)));
			// Key 181 mixes two theme-4 colours. Bottom is in value, while Horizontal is inline
			// with second argument 0.399975585192419, the colour value held for keys 58 through
			// 325.
			Borders[181] = CreateBorderInfo(181, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 182 is Top and Bottom.
			Borders[182] = CreateBorderInfo(182, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			// Keys 313 and 314 are Medium Top, then Medium Bottom.
			Borders[313] = CreateBorderInfo(313, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			Borders[314] = CreateBorderInfo(314, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 279 is Left and Right. Key 280 next is Bottom only.
			Borders[279] = CreateBorderInfo(279, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			Borders[280] = CreateBorderInfo(280, boderElement);

			// value becomes theme 4 with second argument 0.599993896298105, used by keys 91
			// through 258.
			value = ColorModelInfo.Create(new ThemeColorIndex(4), 0.599993896298105);
			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 91 is Top and Bottom.
			Borders[91] = CreateBorderInfo(91, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Vertical, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 92 has all six sides Thin, with Vertical added before Horizontal. That order
			// does not change the set.
			Borders[92] = CreateBorderInfo(92, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 117 is the outer box only.
			Borders[117] = CreateBorderInfo(117, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 180 is Bottom only.
			Borders[180] = CreateBorderInfo(180, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			// Key 227 is a Medium outer box.
			Borders[227] = CreateBorderInfo(227, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Vertical, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 257 has Left, Right and Vertical. Key 258 next drops the Vertical.
			Borders[257] = CreateBorderInfo(257, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			Borders[258] = CreateBorderInfo(258, boderElement);

			// value becomes theme 4 with second argument -0.249977111117893, used by keys 176
			// through 224.
			value = ColorModelInfo.Create(new ThemeColorIndex(4), -0.249977111117893);
			boderElement.Clear();
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 176 is Horizontal only.
			Borders[176] = CreateBorderInfo(176, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Double, value));
			// Key 177 is a Double Top.
			Borders[177] = CreateBorderInfo(177, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 178 has Top, Bottom and Horizontal.
			Borders[178] = CreateBorderInfo(178, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 179 is Left and Right.
			Borders[179] = CreateBorderInfo(179, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			// Key 223 is a Medium Top.
			Borders[223] = CreateBorderInfo(223, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			// Key 224 pairs a Thin Top with a Medium Bottom in the same colour.
			Borders[224] = CreateBorderInfo(224, boderElement);

			// value becomes theme 4 with second argument -0.499984740745262, used only by keys 278
			// and 282.
			value = ColorModelInfo.Create(new ThemeColorIndex(4), -0.499984740745262);
			boderElement.Clear();
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, ColorModelInfo.Create(new ThemeColorIndex(4))));
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 278 takes its Bottom from an inline theme-4 colour with no second argument,
			// while Horizontal uses value. Keys 283, 288, 293, 298 and 303 later repeat this
			// two-colour shape.
			Borders[278] = CreateBorderInfo(278, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 282 is Horizontal only, in value.
			Borders[282] = CreateBorderInfo(282, boderElement);

			// value becomes plain theme index 5. This colour and the five theme-5 colours after it
			// repeat the theme-4 layouts under new keys.
			value = ColorModelInfo.Create(new ThemeColorIndex(5));
			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 7 is Top and Bottom, matching key 4.
			Borders[7] = CreateBorderInfo(7, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 122 is Right only, matching key 116. Unlike key 116, it is written once.
			Borders[122] = CreateBorderInfo(122, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Keys 8 and 9 are Bottom only and Top only, matching keys 5 and 6.
			Borders[8] = CreateBorderInfo(8, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			Borders[9] = CreateBorderInfo(9, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 28 is the outer box, matching key 25.
			Borders[28] = CreateBorderInfo(28, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 29 is Left only, matching key 26.
			Borders[29] = CreateBorderInfo(29, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Double, value));
			// Key 30 is a Double Top, matching key 27.
			Borders[30] = CreateBorderInfo(30, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Vertical, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 77 is the outer box plus both inner sides. It is assigned again with the same
			// six sides later in this group, and that later set is the one kept.
			Borders[77] = CreateBorderInfo(77, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Vertical, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 164 is the outer box plus Vertical, matching key 163.
			Borders[164] = CreateBorderInfo(164, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			// Key 48 is a Medium Bottom. Key 71 next is the Medium Top.
			Borders[48] = CreateBorderInfo(48, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			Borders[71] = CreateBorderInfo(71, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Vertical, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// This second assignment to key 77 matches the first in sides, styles and colour.
			Borders[77] = CreateBorderInfo(77, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, ColorModelInfo.Create(new ThemeColorIndex(0))));
			// Key 120 is a Medium box with an inline theme-0 Horizontal, matching key 114.
			Borders[120] = CreateBorderInfo(120, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			// Key 121 is a Medium box only, matching key 115.
			Borders[121] = CreateBorderInfo(121, boderElement);

			// value becomes theme 5 with second argument 0.399975585192419, used by keys 59
			// through 326.
			value = ColorModelInfo.Create(new ThemeColorIndex(5), 0.399975585192419);
			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 59 is the outer box plus Horizontal, matching key 58.
			Borders[59] = CreateBorderInfo(59, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Vertical, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 47 is the outer box plus both inner sides, matching key 45.
			Borders[47] = CreateBorderInfo(47, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Keys 149 and 150 are Bottom only, then Top only.
			Borders[149] = CreateBorderInfo(149, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			Borders[150] = CreateBorderInfo(150, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 230 has Top, Bottom and Horizontal.
			Borders[230] = CreateBorderInfo(230, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 231 is Left and Right.
			Borders[231] = CreateBorderInfo(231, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 262 has Left, Top and Right, matching key 259.
			Borders[262] = CreateBorderInfo(262, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 286 is Top and Bottom.
			Borders[286] = CreateBorderInfo(286, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 326 is the outer box, matching key 325.
			Borders[326] = CreateBorderInfo(326, boderElement);

			// value becomes theme 5 with second argument 0.799981688894314, used by keys 93
			// through 316. Here the Left-Right and Bottom-only sets come before the Medium pair,
			// unlike theme 4. Since the keys are distinct, this order changes nothing.
			value = ColorModelInfo.Create(new ThemeColorIndex(5), 0.799981688894314);
			boderElement.Clear();
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 93 is Horizontal only, matching key 90.
			Borders[93] = CreateBorderInfo(93, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 124 is Top only, matching key 119.
			Borders[124] = CreateBorderInfo(124, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, ColorModelInfo.Create(new ThemeColorIndex(5), 0.399975585192419)));
			// Key 188 has its Bottom in value and its Horizontal inline at theme 5 with
			// 0.399975585192419, the same two-shade pattern as key 181.
			Borders[188] = CreateBorderInfo(188, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 189 is Top and Bottom.
			Borders[189] = CreateBorderInfo(189, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 284 is Left and Right. Key 285 next is Bottom only.
			Borders[284] = CreateBorderInfo(284, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			Borders[285] = CreateBorderInfo(285, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			// Keys 315 and 316 are Medium Top, then Medium Bottom.
			Borders[315] = CreateBorderInfo(315, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			Borders[316] = CreateBorderInfo(316, boderElement);

			// value becomes theme 5 with second argument 0.599993896298105, used by keys 94
			// through 261.
			value = ColorModelInfo.Create(new ThemeColorIndex(5), 0.599993896298105);
			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 94 is Top and Bottom, matching key 91.
			Borders[94] = CreateBorderInfo(94, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Vertical, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 95 has all six sides Thin, matching key 92.
			Borders[95] = CreateBorderInfo(95, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 123 is the outer box only.
			Borders[123] = CreateBorderInfo(123, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 187 is Bottom only.
			Borders[187] = CreateBorderInfo(187, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			// Key 232 is a Medium outer box, matching key 227.
			Borders[232] = CreateBorderInfo(232, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Vertical, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 260 has Left, Right and Vertical. Key 261 drops the Vertical.
			Borders[260] = CreateBorderInfo(260, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			Borders[261] = CreateBorderInfo(261, boderElement);

			// value becomes theme 5 with second argument -0.249977111117893, used by keys 183
			// through 229.
			value = ColorModelInfo.Create(new ThemeColorIndex(5), -0.249977111117893);
			boderElement.Clear();
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 183 is Horizontal only, matching key 176.
			Borders[183] = CreateBorderInfo(183, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Double, value));
			// Key 184 is a Double Top.
			Borders[184] = CreateBorderInfo(184, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 185 has Top, Bottom and Horizontal.
			Borders[185] = CreateBorderInfo(185, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 186 is Left and Right.
			Borders[186] = CreateBorderInfo(186, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			// Key 228 is a Medium Top.
			Borders[228] = CreateBorderInfo(228, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			// Key 229 pairs a Thin Top with a Medium Bottom, matching key 224.
			Borders[229] = CreateBorderInfo(229, boderElement);

			// value becomes theme 5 with second argument -0.499984740745262, used only by keys 283
			// and 287.
			value = ColorModelInfo.Create(new ThemeColorIndex(5), -0.499984740745262);
			boderElement.Clear();
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, ColorModelInfo.Create(new ThemeColorIndex(5))));
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 283 has its Bottom in inline plain theme 5 and its Horizontal in value, matching
			// key 278.
			Borders[283] = CreateBorderInfo(283, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 287 is Horizontal only, matching key 282.
			Borders[287] = CreateBorderInfo(287, boderElement);

			// value becomes plain theme index 6, used by keys 10 through 126. Two of these keys
			// come from fontsCount and fillsCount rather than from literals.
			value = ColorModelInfo.Create(new ThemeColorIndex(6));
			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 10 is Top and Bottom, matching keys 4 and 7.
			Borders[10] = CreateBorderInfo(10, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 127 is Right only.
			Borders[127] = CreateBorderInfo(127, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Keys 11 and 12 are Bottom only, then Top only.
			Borders[11] = CreateBorderInfo(11, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			Borders[12] = CreateBorderInfo(12, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 31 is the outer box.
			Borders[31] = CreateBorderInfo(31, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 32 is Left only.
			Borders[32] = CreateBorderInfo(32, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Double, value));
			// This Double Top set is stored under whatever fontsCount holds when the method runs,
			// not under a literal. CreateBorderInfo and the Borders slot both receive that same
			// value, so changing fontsCount moves this set to another key.
			Borders[fontsCount] = CreateBorderInfo(fontsCount, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			// The Medium Bottom set is keyed in the same way, by the current value of fillsCount
			// for both the call and the slot.
			Borders[fillsCount] = CreateBorderInfo(fillsCount, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			// Key 72 is a Medium Top.
			Borders[72] = CreateBorderInfo(72, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Vertical, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 78 is the outer box plus both inner sides.
			Borders[78] = CreateBorderInfo(78, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Vertical, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 165 is the outer box plus Vertical.
			Borders[165] = CreateBorderInfo(165, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, ColorModelInfo.Create(new ThemeColorIndex(0))));
			// Key 125 is a Medium box with an inline theme-0 Horizontal, the mixed shape of keys
			// 114 and 120.
			Borders[125] = CreateBorderInfo(125, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			// Key 126 is a Medium box only.
			Borders[126] = CreateBorderInfo(126, boderElement);

			// value becomes theme 6 with second argument 0.399975585192419, used by keys 60
			// through 327.
			value = ColorModelInfo.Create(new ThemeColorIndex(6), 0.399975585192419);
			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 60 is the outer box plus Horizontal.
			Borders[60] = CreateBorderInfo(60, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Vertical, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 49 is the outer box plus both inner sides.
			Borders[49] = CreateBorderInfo(49, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Keys 151 and 152 are Bottom only, then Top only.
			Borders[151] = CreateBorderInfo(151, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			Borders[152] = CreateBorderInfo(152, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 235 has Top, Bottom and Horizontal.
			Borders[235] = CreateBorderInfo(235, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 236 is Left and Right.
			Borders[236] = CreateBorderInfo(236, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 265 has Left, Top and Right.
			Borders[265] = CreateBorderInfo(265, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 291 is Top and Bottom.
			Borders[291] = CreateBorderInfo(291, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 327 is the outer box.
			Borders[327] = CreateBorderInfo(327, boderElement);

			// value becomes theme 6 with second argument 0.799981688894314, used by keys 96
			// through 318.
			value = ColorModelInfo.Create(new ThemeColorIndex(6), 0.799981688894314);
			boderElement.Clear();
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 96 is Horizontal only.
			Borders[96] = CreateBorderInfo(96, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 129 is Top only.
			Borders[129] = CreateBorderInfo(129, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, ColorModelInfo.Create(new ThemeColorIndex(6), 0.399975585192419)));
			// Key 195 has its Bottom in value and its Horizontal inline at theme 6 with
			// 0.399975585192419.
			Borders[195] = CreateBorderInfo(195, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 196 is Top and Bottom.
			Borders[196] = CreateBorderInfo(196, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 289 is Left and Right. Key 290 next is Bottom only.
			Borders[289] = CreateBorderInfo(289, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			Borders[290] = CreateBorderInfo(290, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			// Keys 317 and 318 are Medium Top, then Medium Bottom.
			Borders[317] = CreateBorderInfo(317, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			Borders[318] = CreateBorderInfo(318, boderElement);

			// value becomes theme 6 with second argument 0.599993896298105, used by keys 97
			// through 264.
			value = ColorModelInfo.Create(new ThemeColorIndex(6), 0.599993896298105);
			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 97 is Top and Bottom.
			Borders[97] = CreateBorderInfo(97, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Vertical, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 98 has all six sides Thin.
			Borders[98] = CreateBorderInfo(98, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 128 is the outer box only.
			Borders[128] = CreateBorderInfo(128, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 194 is Bottom only.
			Borders[194] = CreateBorderInfo(194, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			// Key 237 is a Medium outer box.
			Borders[237] = CreateBorderInfo(237, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Vertical, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 263 has Left, Right and Vertical. Key 264 drops the Vertical.
			Borders[263] = CreateBorderInfo(263, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			Borders[264] = CreateBorderInfo(264, boderElement);

			// value becomes theme 6 with second argument -0.249977111117893, used by keys 190
			// through 234.
			value = ColorModelInfo.Create(new ThemeColorIndex(6), -0.249977111117893);
			boderElement.Clear();
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 190 is Horizontal only.
			Borders[190] = CreateBorderInfo(190, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Double, value));
			// Key 191 is a Double Top.
			Borders[191] = CreateBorderInfo(191, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 192 has Top, Bottom and Horizontal.
			Borders[192] = CreateBorderInfo(192, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 193 is Left and Right.
			Borders[193] = CreateBorderInfo(193, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			// Key 233 is a Medium Top.
			Borders[233] = CreateBorderInfo(233, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			// Key 234 pairs a Thin Top with a Medium Bottom.
			Borders[234] = CreateBorderInfo(234, boderElement);

			// value becomes theme 6 with second argument -0.499984740745262, used only by keys 288
			// and 292.
			value = ColorModelInfo.Create(new ThemeColorIndex(6), -0.499984740745262);
			boderElement.Clear();
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, ColorModelInfo.Create(new ThemeColorIndex(6))));
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 288 has its Bottom in inline plain theme 6 and its Horizontal in value.
			Borders[288] = CreateBorderInfo(288, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 292 is Horizontal only.
			Borders[292] = CreateBorderInfo(292, boderElement);

			// value becomes plain theme index 7, used by keys 13 through 131.
			value = ColorModelInfo.Create(new ThemeColorIndex(7));
			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 13 is Top and Bottom.
			Borders[13] = CreateBorderInfo(13, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 132 is Right only.
			Borders[132] = CreateBorderInfo(132, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Keys 14 and 15 are Bottom only, then Top only.
			Borders[14] = CreateBorderInfo(14, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			Borders[15] = CreateBorderInfo(15, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 34 is the outer box.
			Borders[34] = CreateBorderInfo(34, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 35 is Left only.
			Borders[35] = CreateBorderInfo(35, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Double, value));
			// Key 36 is a Double Top. It is written with a literal, where the theme-6 group used
			// fontsCount.
			Borders[36] = CreateBorderInfo(36, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			// Key 52 is a Medium Bottom, written with a literal where theme 6 used fillsCount. Key
			// 73 next is the Medium Top.
			Borders[52] = CreateBorderInfo(52, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			Borders[73] = CreateBorderInfo(73, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Vertical, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 79 is the outer box plus both inner sides.
			Borders[79] = CreateBorderInfo(79, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Vertical, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 166 is the outer box plus Vertical.
			Borders[166] = CreateBorderInfo(166, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, ColorModelInfo.Create(new ThemeColorIndex(0))));
			// Key 130 is a Medium box with an inline theme-0 Horizontal.
			Borders[130] = CreateBorderInfo(130, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			// Key 131 is a Medium box only.
			Borders[131] = CreateBorderInfo(131, boderElement);

			// value becomes theme 7 with second argument 0.399975585192419, used by keys 61
			// through 328.
			value = ColorModelInfo.Create(new ThemeColorIndex(7), 0.399975585192419);
			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 61 is the outer box plus Horizontal.
			Borders[61] = CreateBorderInfo(61, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Vertical, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 51 is the outer box plus both inner sides.
			Borders[51] = CreateBorderInfo(51, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Keys 153 and 154 are Bottom only, then Top only.
			Borders[153] = CreateBorderInfo(153, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			Borders[154] = CreateBorderInfo(154, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 240 has Top, Bottom and Horizontal.
			Borders[240] = CreateBorderInfo(240, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 241 is Left and Right.
			Borders[241] = CreateBorderInfo(241, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 268 has Left, Top and Right.
			Borders[268] = CreateBorderInfo(268, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 296 is Top and Bottom.
			Borders[296] = CreateBorderInfo(296, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 328 is the outer box.
			Borders[328] = CreateBorderInfo(328, boderElement);

			// value becomes theme 7 with second argument 0.799981688894314, used by keys 99
			// through 320.
			value = ColorModelInfo.Create(new ThemeColorIndex(7), 0.799981688894314);
			boderElement.Clear();
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 99 is Horizontal only.
			Borders[99] = CreateBorderInfo(99, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 134 is Top only.
			Borders[134] = CreateBorderInfo(134, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, ColorModelInfo.Create(new ThemeColorIndex(7), 0.399975585192419)));
			// Key 202 has its Bottom in value and its Horizontal inline at theme 7 with
			// 0.399975585192419.
			Borders[202] = CreateBorderInfo(202, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 203 is Top and Bottom.
			Borders[203] = CreateBorderInfo(203, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 294 is Left and Right. Key 295 next is Bottom only.
			Borders[294] = CreateBorderInfo(294, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			Borders[295] = CreateBorderInfo(295, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			// Keys 319 and 320 are Medium Top, then Medium Bottom.
			Borders[319] = CreateBorderInfo(319, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			Borders[320] = CreateBorderInfo(320, boderElement);

			// value becomes theme 7 with second argument 0.599993896298105, used by keys 100
			// through 267.
			value = ColorModelInfo.Create(new ThemeColorIndex(7), 0.599993896298105);
			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 100 is Top and Bottom.
			Borders[100] = CreateBorderInfo(100, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Vertical, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 101 has all six sides Thin.
			Borders[101] = CreateBorderInfo(101, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 133 is the outer box only.
			Borders[133] = CreateBorderInfo(133, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 201 is Bottom only.
			Borders[201] = CreateBorderInfo(201, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			// Key 242 is a Medium outer box.
			Borders[242] = CreateBorderInfo(242, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Vertical, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 266 has Left, Right and Vertical. Key 267 drops the Vertical.
			Borders[266] = CreateBorderInfo(266, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			Borders[267] = CreateBorderInfo(267, boderElement);

			// value becomes theme 7 with second argument -0.249977111117893, used by keys 197
			// through 239.
			value = ColorModelInfo.Create(new ThemeColorIndex(7), -0.249977111117893);
			boderElement.Clear();
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 197 is Horizontal only.
			Borders[197] = CreateBorderInfo(197, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Double, value));
			// Key 198 is a Double Top.
			Borders[198] = CreateBorderInfo(198, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 199 has Top, Bottom and Horizontal.
			Borders[199] = CreateBorderInfo(199, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 200 is Left and Right.
			Borders[200] = CreateBorderInfo(200, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			// Key 238 is a Medium Top.
			Borders[238] = CreateBorderInfo(238, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			// Key 239 pairs a Thin Top with a Medium Bottom.
			Borders[239] = CreateBorderInfo(239, boderElement);

			// value becomes theme 7 with second argument -0.499984740745262, used only by keys 293
			// and 297.
			value = ColorModelInfo.Create(new ThemeColorIndex(7), -0.499984740745262);
			boderElement.Clear();
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, ColorModelInfo.Create(new ThemeColorIndex(7))));
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 293 has its Bottom in inline plain theme 7 and its Horizontal in value.
			Borders[293] = CreateBorderInfo(293, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 297 is Horizontal only.
			Borders[297] = CreateBorderInfo(297, boderElement);

			// value becomes plain theme index 8, used by keys 16 through 136.
			value = ColorModelInfo.Create(new ThemeColorIndex(8));
			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 16 is Top and Bottom.
			Borders[16] = CreateBorderInfo(16, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 137 is Right only.
			Borders[137] = CreateBorderInfo(137, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Keys 17 and 18 are Bottom only, then Top only.
			Borders[17] = CreateBorderInfo(17, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			Borders[18] = CreateBorderInfo(18, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 37 is the outer box.
			Borders[37] = CreateBorderInfo(37, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 38 is Left only.
			Borders[38] = CreateBorderInfo(38, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Double, value));
			// Key 39 is a Double Top.
			Borders[39] = CreateBorderInfo(39, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			// Key 54 is a Medium Bottom. Key 74 next is the Medium Top.
			Borders[54] = CreateBorderInfo(54, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			Borders[74] = CreateBorderInfo(74, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Vertical, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 80 is the outer box plus both inner sides.
			Borders[80] = CreateBorderInfo(80, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Vertical, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 167 is the outer box plus Vertical.
			Borders[167] = CreateBorderInfo(167, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, ColorModelInfo.Create(new ThemeColorIndex(0))));
			// Key 135 is a Medium box with an inline theme-0 Horizontal.
			Borders[135] = CreateBorderInfo(135, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			// Key 136 is a Medium box only.
			Borders[136] = CreateBorderInfo(136, boderElement);

			// value becomes theme 8 with second argument 0.399975585192419, used by keys 62
			// through 329.
			value = ColorModelInfo.Create(new ThemeColorIndex(8), 0.399975585192419);
			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 62 is the outer box plus Horizontal.
			Borders[62] = CreateBorderInfo(62, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Vertical, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 53 is the outer box plus both inner sides.
			Borders[53] = CreateBorderInfo(53, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Keys 155 and 156 are Bottom only, then Top only.
			Borders[155] = CreateBorderInfo(155, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			Borders[156] = CreateBorderInfo(156, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 245 has Top, Bottom and Horizontal.
			Borders[245] = CreateBorderInfo(245, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 246 is Left and Right.
			Borders[246] = CreateBorderInfo(246, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 271 has Left, Top and Right.
			Borders[271] = CreateBorderInfo(271, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 301 is Top and Bottom.
			Borders[301] = CreateBorderInfo(301, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 329 is the outer box.
			Borders[329] = CreateBorderInfo(329, boderElement);

			// value becomes theme 8 with second argument 0.799981688894314, used by keys 102
			// through 322.
			value = ColorModelInfo.Create(new ThemeColorIndex(8), 0.799981688894314);
			boderElement.Clear();
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 102 is Horizontal only.
			Borders[102] = CreateBorderInfo(102, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 139 is Top only.
			Borders[139] = CreateBorderInfo(139, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, ColorModelInfo.Create(new ThemeColorIndex(8), 0.399975585192419)));
			// Key 209 has its Bottom in value and its Horizontal inline at theme 8 with
			// 0.399975585192419.
			Borders[209] = CreateBorderInfo(209, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 210 is Top and Bottom.
			Borders[210] = CreateBorderInfo(210, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 299 is Left and Right. Key 300 next is Bottom only.
			Borders[299] = CreateBorderInfo(299, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			Borders[300] = CreateBorderInfo(300, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			// Keys 321 and 322 are Medium Top, then Medium Bottom.
			Borders[321] = CreateBorderInfo(321, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			Borders[322] = CreateBorderInfo(322, boderElement);

			// value becomes theme 8 with second argument 0.599993896298105, used by keys 103
			// through 270.
			value = ColorModelInfo.Create(new ThemeColorIndex(8), 0.599993896298105);
			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 103 is Top and Bottom.
			Borders[103] = CreateBorderInfo(103, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Vertical, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 104 has all six sides Thin.
			Borders[104] = CreateBorderInfo(104, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 138 is the outer box only.
			Borders[138] = CreateBorderInfo(138, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 208 is Bottom only.
			Borders[208] = CreateBorderInfo(208, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			// Key 247 is a Medium outer box.
			Borders[247] = CreateBorderInfo(247, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Vertical, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 269 has Left, Right and Vertical. Key 270 drops the Vertical.
			Borders[269] = CreateBorderInfo(269, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			Borders[270] = CreateBorderInfo(270, boderElement);

			// value becomes theme 8 with second argument -0.249977111117893, used by keys 204
			// through 244.
			value = ColorModelInfo.Create(new ThemeColorIndex(8), -0.249977111117893);
			boderElement.Clear();
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 204 is Horizontal only.
			Borders[204] = CreateBorderInfo(204, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Double, value));
			// Key 205 is a Double Top.
			Borders[205] = CreateBorderInfo(205, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 206 has Top, Bottom and Horizontal.
			Borders[206] = CreateBorderInfo(206, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 207 is Left and Right.
			Borders[207] = CreateBorderInfo(207, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			// Key 243 is a Medium Top.
			Borders[243] = CreateBorderInfo(243, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			// Key 244 pairs a Thin Top with a Medium Bottom.
			Borders[244] = CreateBorderInfo(244, boderElement);

			// value becomes theme 8 with second argument -0.499984740745262, used only by keys 298
			// and 302.
			value = ColorModelInfo.Create(new ThemeColorIndex(8), -0.499984740745262);
			boderElement.Clear();
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, ColorModelInfo.Create(new ThemeColorIndex(8))));
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 298 has its Bottom in inline plain theme 8 and its Horizontal in value.
			Borders[298] = CreateBorderInfo(298, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 302 is Horizontal only.
			Borders[302] = CreateBorderInfo(302, boderElement);

			// value becomes plain theme index 9, the last theme group, used by keys 19 through
			// 141.
			value = ColorModelInfo.Create(new ThemeColorIndex(9));
			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 19 is Top and Bottom.
			Borders[19] = CreateBorderInfo(19, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 142 is Right only.
			Borders[142] = CreateBorderInfo(142, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Keys 20 and 21 are Bottom only, then Top only.
			Borders[20] = CreateBorderInfo(20, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			Borders[21] = CreateBorderInfo(21, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 40 is the outer box.
			Borders[40] = CreateBorderInfo(40, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 41 is Left only.
			Borders[41] = CreateBorderInfo(41, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Double, value));
			// Key 42 is a Double Top.
			Borders[42] = CreateBorderInfo(42, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			// Key 56 is a Medium Bottom. Key 75 next is the Medium Top.
			Borders[56] = CreateBorderInfo(56, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			Borders[75] = CreateBorderInfo(75, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Vertical, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 81 is the outer box plus both inner sides.
			Borders[81] = CreateBorderInfo(81, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Vertical, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 168 is the outer box plus Vertical.
			Borders[168] = CreateBorderInfo(168, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, ColorModelInfo.Create(new ThemeColorIndex(0))));
			// Key 140 is a Medium box with an inline theme-0 Horizontal.
			Borders[140] = CreateBorderInfo(140, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			// Key 141 is a Medium box only.
			Borders[141] = CreateBorderInfo(141, boderElement);

			// value becomes theme 9 with second argument 0.399975585192419, used by keys 63
			// through 330.
			value = ColorModelInfo.Create(new ThemeColorIndex(9), 0.399975585192419);
			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 63 is the outer box plus Horizontal.
			Borders[63] = CreateBorderInfo(63, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Vertical, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 55 is the outer box plus both inner sides.
			Borders[55] = CreateBorderInfo(55, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Keys 157 and 158 are Bottom only, then Top only.
			Borders[157] = CreateBorderInfo(157, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			Borders[158] = CreateBorderInfo(158, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 250 has Top, Bottom and Horizontal.
			Borders[250] = CreateBorderInfo(250, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 251 is Left and Right.
			Borders[251] = CreateBorderInfo(251, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 274 has Left, Top and Right.
			Borders[274] = CreateBorderInfo(274, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 306 is Top and Bottom.
			Borders[306] = CreateBorderInfo(306, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 330 is the outer box, the highest literal key in this method.
			Borders[330] = CreateBorderInfo(330, boderElement);

			// value becomes theme 9 with second argument 0.799981688894314, used by keys 105
			// through 324.
			value = ColorModelInfo.Create(new ThemeColorIndex(9), 0.799981688894314);
			boderElement.Clear();
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 105 is Horizontal only.
			Borders[105] = CreateBorderInfo(105, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 144 is Top only.
			Borders[144] = CreateBorderInfo(144, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, ColorModelInfo.Create(new ThemeColorIndex(9), 0.399975585192419)));
			// Key 216 has its Bottom in value and its Horizontal inline at theme 9 with
			// 0.399975585192419.
			Borders[216] = CreateBorderInfo(216, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 217 is Top and Bottom.
			Borders[217] = CreateBorderInfo(217, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 304 is Left and Right. Key 305 next is Bottom only.
			Borders[304] = CreateBorderInfo(304, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			Borders[305] = CreateBorderInfo(305, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			// Keys 323 and 324 are Medium Top, then Medium Bottom.
			Borders[323] = CreateBorderInfo(323, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			Borders[324] = CreateBorderInfo(324, boderElement);

			// value becomes theme 9 with second argument 0.599993896298105, used by keys 106
			// through 273.
			value = ColorModelInfo.Create(new ThemeColorIndex(9), 0.599993896298105);
			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 106 is Top and Bottom.
			Borders[106] = CreateBorderInfo(106, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Vertical, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 107 has all six sides Thin.
			Borders[107] = CreateBorderInfo(107, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 143 is the outer box only.
			Borders[143] = CreateBorderInfo(143, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 215 is Bottom only.
			Borders[215] = CreateBorderInfo(215, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			// Key 252 is a Medium outer box.
			Borders[252] = CreateBorderInfo(252, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Vertical, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 272 has Left, Right and Vertical. Key 273 drops the Vertical.
			Borders[272] = CreateBorderInfo(272, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			Borders[273] = CreateBorderInfo(273, boderElement);

			// value becomes theme 9 with second argument -0.249977111117893, used by keys 211
			// through 249.
			value = ColorModelInfo.Create(new ThemeColorIndex(9), -0.249977111117893);
			boderElement.Clear();
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 211 is Horizontal only.
			Borders[211] = CreateBorderInfo(211, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Double, value));
			// Key 212 is a Double Top.
			Borders[212] = CreateBorderInfo(212, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 213 has Top, Bottom and Horizontal.
			Borders[213] = CreateBorderInfo(213, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Left, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Right, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 214 is Left and Right.
			Borders[214] = CreateBorderInfo(214, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			// Key 248 is a Medium Top.
			Borders[248] = CreateBorderInfo(248, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Top, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Medium, value));
			// Key 249 pairs a Thin Top with a Medium Bottom.
			Borders[249] = CreateBorderInfo(249, boderElement);

			// value becomes theme 9 with second argument -0.499984740745262, the last colour, used
			// only by keys 303 and 307.
			value = ColorModelInfo.Create(new ThemeColorIndex(9), -0.499984740745262);
			boderElement.Clear();
			boderElement.Add(BorderIndex.Bottom, BorderElementInfo.Create(XlBorderLineStyle.Thin, ColorModelInfo.Create(new ThemeColorIndex(9))));
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 303 has its Bottom in inline plain theme 9 and its Horizontal in value, the
			// final instance of this two-colour shape.
			Borders[303] = CreateBorderInfo(303, boderElement);

			boderElement.Clear();
			boderElement.Add(BorderIndex.Horizontal, BorderElementInfo.Create(XlBorderLineStyle.Thin, value));
			// Key 307 is Horizontal only.
			Borders[307] = CreateBorderInfo(307, boderElement);

			// Key 0 is filled without CreateBorderInfo or the dictionary, using BorderInfo's
			// parameterless constructor. None of the sides added above reach it.
			Borders[0] = new BorderInfo();
		}
	}
	#endregion

}
