/*
 * Maps characters to the characters they mirror into and marks each one as an opening bracket, a
 * closing bracket or neither. It then uses that table to mirror bracket text and to find matching
 * bracket pairs within a paragraph. A single static dictionary keyed by code point is the only
 * shared state; it is built once and only read afterwards, so every method sees the same mapping
 * and no call order is needed. Contains and TryGetMirrored are plain lookups, and
 * ReversePairedBrackets swaps only entries marked Open or Close. AnalyzePairedBrackets walks text
 * chunks from an extractor, pushing openers onto a stack and popping them when a closer that
 * matches appears. The nested structs hold a table entry, a stack entry with its document
 * position, and an ordering for the resulting position pairs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using CYMENEX.Drawing;
using CYMENEX.Printing.Formatting;
using CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Unicode.TextAnalyzer;
namespace CYMENEX.IxriVik.Unicode {
	/// <summary>
	/// Has no instance state; every member reads the mirroredPairs table below.
	/// </summary>
	public static class MirroredCharacters {
		/// <summary>
		/// Each key is a character's code point and each value holds the code point it mirrors to
		/// plus its bracket role. Entries come in both directions, so U+0028 maps to U+0029 as Open
		/// and U+0029 maps back to U+0028 as Close. Characters marked None, such as U+003C and
		/// U+003E, still mirror but never take part in bracket pairing. Char literals widen to int
		/// keys, so lookups with a char argument hit the same entries. A duplicate key here would
		/// make the type initializer throw on first use of the class.
		/// </summary>
		static readonly Dictionary<int, Props> mirroredPairs = new Dictionary<int, Props> {
			// Source: http://www.unicode.org/Public/UNIDATA/BidiMirroring.txt
			{'\u0028', new Props('\u0029', BidiPairedBracketType.Open)}, {'\u0029', new Props('\u0028', BidiPairedBracketType.Close)}, {'\u003C', new Props('\u003E', BidiPairedBracketType.None)}, {'\u003E', new Props('\u003C', BidiPairedBracketType.None)},
			{'\u005B', new Props('\u005D', BidiPairedBracketType.Open)}, {'\u005D', new Props('\u005B', BidiPairedBracketType.Close)}, {'\u007B', new Props('\u007D', BidiPairedBracketType.Open)}, {'\u007D', new Props('\u007B', BidiPairedBracketType.Close)}, {'\u00AB', new Props('\u00BB', BidiPairedBracketType.None)},
			{'\u00BB', new Props('\u00AB', BidiPairedBracketType.None)}, {'\u0F3A', new Props('\u0F3B', BidiPairedBracketType.Open)}, {'\u0F3B', new Props('\u0F3A', BidiPairedBracketType.Close)}, {'\u0F3C', new Props('\u0F3D', BidiPairedBracketType.Open)},
			{'\u0F3D', new Props('\u0F3C', BidiPairedBracketType.Close)}, {'\u169B', new Props('\u169C', BidiPairedBracketType.Open)}, {'\u169C', new Props('\u169B', BidiPairedBracketType.Close)}, {'\u2039', new Props('\u203A', BidiPairedBracketType.None)},
			{'\u203A', new Props('\u2039', BidiPairedBracketType.None)}, {'\u2045', new Props('\u2046', BidiPairedBracketType.Open)}, {'\u2046', new Props('\u2045', BidiPairedBracketType.Close)}, {'\u207D', new Props('\u207E', BidiPairedBracketType.Open)},
			{'\u207E', new Props('\u207D', BidiPairedBracketType.Close)}, {'\u208D', new Props('\u208E', BidiPairedBracketType.Open)}, {'\u208E', new Props('\u208D', BidiPairedBracketType.Close)}, {'\u2208', new Props('\u220B', BidiPairedBracketType.None)},
			{'\u2209', new Props('\u220C', BidiPairedBracketType.None)}, {'\u220A', new Props('\u220D', BidiPairedBracketType.None)}, {'\u220B', new Props('\u2208', BidiPairedBracketType.None)}, {'\u220C', new Props('\u2209', BidiPairedBracketType.None)},
			{'\u220D', new Props('\u220A', BidiPairedBracketType.None)}, {'\u2215', new Props('\u29F5', BidiPairedBracketType.None)}, {'\u221F', new Props('\u2BFE', BidiPairedBracketType.None)}, {'\u2220', new Props('\u29A3', BidiPairedBracketType.None)},
			{'\u2221', new Props('\u299B', BidiPairedBracketType.None)}, {'\u2222', new Props('\u29A0', BidiPairedBracketType.None)}, {'\u2224', new Props('\u2AEE', BidiPairedBracketType.None)}, {'\u223C', new Props('\u223D', BidiPairedBracketType.None)},
			{'\u223D', new Props('\u223C', BidiPairedBracketType.None)}, {'\u2243', new Props('\u22CD', BidiPairedBracketType.None)}, {'\u2245', new Props('\u224C', BidiPairedBracketType.None)}, {'\u224C', new Props('\u2245', BidiPairedBracketType.None)},
			{'\u2252', new Props('\u2253', BidiPairedBracketType.None)}, {'\u2253', new Props('\u2252', BidiPairedBracketType.None)}, {'\u2254', new Props('\u2255', BidiPairedBracketType.None)}, {'\u2255', new Props('\u2254', BidiPairedBracketType.None)},
			{'\u2264', new Props('\u2265', BidiPairedBracketType.None)}, {'\u2265', new Props('\u2264', BidiPairedBracketType.None)}, {'\u2266', new Props('\u2267', BidiPairedBracketType.None)}, {'\u2267', new Props('\u2266', BidiPairedBracketType.None)},
			{'\u2268', new Props('\u2269', BidiPairedBracketType.None)}, {'\u2269', new Props('\u2268', BidiPairedBracketType.None)}, {'\u226A', new Props('\u226B', BidiPairedBracketType.None)}, {'\u226B', new Props('\u226A', BidiPairedBracketType.None)},
			{'\u226E', new Props('\u226F', BidiPairedBracketType.None)}, {'\u226F', new Props('\u226E', BidiPairedBracketType.None)}, {'\u2270', new Props('\u2271', BidiPairedBracketType.None)}, {'\u2271', new Props('\u2270', BidiPairedBracketType.None)},
			{'\u2272', new Props('\u2273', BidiPairedBracketType.None)}, {'\u2273', new Props('\u2272', BidiPairedBracketType.None)}, {'\u2274', new Props('\u2275', BidiPairedBracketType.None)}, {'\u2275', new Props('\u2274', BidiPairedBracketType.None)},
			{'\u2276', new Props('\u2277', BidiPairedBracketType.None)}, {'\u2277', new Props('\u2276', BidiPairedBracketType.None)}, {'\u2278', new Props('\u2279', BidiPairedBracketType.None)}, {'\u2279', new Props('\u2278', BidiPairedBracketType.None)},
			{'\u227A', new Props('\u227B', BidiPairedBracketType.None)}, {'\u227B', new Props('\u227A', BidiPairedBracketType.None)}, {'\u227C', new Props('\u227D', BidiPairedBracketType.None)}, {'\u227D', new Props('\u227C', BidiPairedBracketType.None)},
			{'\u227E', new Props('\u227F', BidiPairedBracketType.None)}, {'\u227F', new Props('\u227E', BidiPairedBracketType.None)}, {'\u2280', new Props('\u2281', BidiPairedBracketType.None)}, {'\u2281', new Props('\u2280', BidiPairedBracketType.None)},
			{'\u2282', new Props('\u2283', BidiPairedBracketType.None)}, {'\u2283', new Props('\u2282', BidiPairedBracketType.None)}, {'\u2284', new Props('\u2285', BidiPairedBracketType.None)}, {'\u2285', new Props('\u2284', BidiPairedBracketType.None)},
			{'\u2286', new Props('\u2287', BidiPairedBracketType.None)}, {'\u2287', new Props('\u2286', BidiPairedBracketType.None)}, {'\u2288', new Props('\u2289', BidiPairedBracketType.None)}, {'\u2289', new Props('\u2288', BidiPairedBracketType.None)},
			{'\u228A', new Props('\u228B', BidiPairedBracketType.None)}, {'\u228B', new Props('\u228A', BidiPairedBracketType.None)}, {'\u228F', new Props('\u2290', BidiPairedBracketType.None)}, {'\u2290', new Props('\u228F', BidiPairedBracketType.None)},
			{'\u2291', new Props('\u2292', BidiPairedBracketType.None)}, {'\u2292', new Props('\u2291', BidiPairedBracketType.None)}, {'\u2298', new Props('\u29B8', BidiPairedBracketType.None)}, {'\u22A2', new Props('\u22A3', BidiPairedBracketType.None)},
			{'\u22A3', new Props('\u22A2', BidiPairedBracketType.None)}, {'\u22A6', new Props('\u2ADE', BidiPairedBracketType.None)}, {'\u22A8', new Props('\u2AE4', BidiPairedBracketType.None)}, {'\u22A9', new Props('\u2AE3', BidiPairedBracketType.None)},
			{'\u22AB', new Props('\u2AE5', BidiPairedBracketType.None)}, {'\u22B0', new Props('\u22B1', BidiPairedBracketType.None)}, {'\u22B1', new Props('\u22B0', BidiPairedBracketType.None)}, {'\u22B2', new Props('\u22B3', BidiPairedBracketType.None)},
			{'\u22B3', new Props('\u22B2', BidiPairedBracketType.None)}, {'\u22B4', new Props('\u22B5', BidiPairedBracketType.None)}, {'\u22B5', new Props('\u22B4', BidiPairedBracketType.None)}, {'\u22B6', new Props('\u22B7', BidiPairedBracketType.None)},
			{'\u22B7', new Props('\u22B6', BidiPairedBracketType.None)}, {'\u22B8', new Props('\u27DC', BidiPairedBracketType.None)}, {'\u22C9', new Props('\u22CA', BidiPairedBracketType.None)}, {'\u22CA', new Props('\u22C9', BidiPairedBracketType.None)}, {'\u22CB', new Props('\u22CC', BidiPairedBracketType.None)},
			{'\u22CC', new Props('\u22CB', BidiPairedBracketType.None)}, {'\u22CD', new Props('\u2243', BidiPairedBracketType.None)}, {'\u22D0', new Props('\u22D1', BidiPairedBracketType.None)}, {'\u22D1', new Props('\u22D0', BidiPairedBracketType.None)},
			{'\u22D6', new Props('\u22D7', BidiPairedBracketType.None)}, {'\u22D7', new Props('\u22D6', BidiPairedBracketType.None)}, {'\u22D8', new Props('\u22D9', BidiPairedBracketType.None)}, {'\u22D9', new Props('\u22D8', BidiPairedBracketType.None)},
			{'\u22DA', new Props('\u22DB', BidiPairedBracketType.None)}, {'\u22DB', new Props('\u22DA', BidiPairedBracketType.None)}, {'\u22DC', new Props('\u22DD', BidiPairedBracketType.None)}, {'\u22DD', new Props('\u22DC', BidiPairedBracketType.None)},
			{'\u22DE', new Props('\u22DF', BidiPairedBracketType.None)}, {'\u22DF', new Props('\u22DE', BidiPairedBracketType.None)}, {'\u22E0', new Props('\u22E1', BidiPairedBracketType.None)}, {'\u22E1', new Props('\u22E0', BidiPairedBracketType.None)},
			{'\u22E2', new Props('\u22E3', BidiPairedBracketType.None)}, {'\u22E3', new Props('\u22E2', BidiPairedBracketType.None)}, {'\u22E4', new Props('\u22E5', BidiPairedBracketType.None)}, {'\u22E5', new Props('\u22E4', BidiPairedBracketType.None)},
			{'\u22E6', new Props('\u22E7', BidiPairedBracketType.None)}, {'\u22E7', new Props('\u22E6', BidiPairedBracketType.None)}, {'\u22E8', new Props('\u22E9', BidiPairedBracketType.None)}, {'\u22E9', new Props('\u22E8', BidiPairedBracketType.None)},
			{'\u22EA', new Props('\u22EB', BidiPairedBracketType.None)}, {'\u22EB', new Props('\u22EA', BidiPairedBracketType.None)}, {'\u22EC', new Props('\u22ED', BidiPairedBracketType.None)}, {'\u22ED', new Props('\u22EC', BidiPairedBracketType.None)},
			{'\u22F0', new Props('\u22F1', BidiPairedBracketType.None)}, {'\u22F1', new Props('\u22F0', BidiPairedBracketType.None)}, {'\u22F2', new Props('\u22FA', BidiPairedBracketType.None)}, {'\u22F3', new Props('\u22FB', BidiPairedBracketType.None)},
			{'\u22F4', new Props('\u22FC', BidiPairedBracketType.None)}, {'\u22F6', new Props('\u22FD', BidiPairedBracketType.None)}, {'\u22F7', new Props('\u22FE', BidiPairedBracketType.None)}, {'\u22FA', new Props('\u22F2', BidiPairedBracketType.None)},
			{'\u22FB', new Props('\u22F3', BidiPairedBracketType.None)}, {'\u22FC', new Props('\u22F4', BidiPairedBracketType.None)}, {'\u22FD', new Props('\u22F6', BidiPairedBracketType.None)}, {'\u22FE', new Props('\u22F7', BidiPairedBracketType.None)},
			{'\u2308', new Props('\u2309', BidiPairedBracketType.Open)}, {'\u2309', new Props('\u2308', BidiPairedBracketType.Close)}, {'\u230A', new Props('\u230B', BidiPairedBracketType.Open)}, {'\u230B', new Props('\u230A', BidiPairedBracketType.Close)},
			{'\u2329', new Props('\u232A', BidiPairedBracketType.Open)}, {'\u232A', new Props('\u2329', BidiPairedBracketType.Close)}, {'\u2768', new Props('\u2769', BidiPairedBracketType.Open)}, {'\u2769', new Props('\u2768', BidiPairedBracketType.Close)},
			{'\u276A', new Props('\u276B', BidiPairedBracketType.Open)}, {'\u276B', new Props('\u276A', BidiPairedBracketType.Close)}, {'\u276C', new Props('\u276D', BidiPairedBracketType.Open)}, {'\u276D', new Props('\u276C', BidiPairedBracketType.Close)},
			{'\u276E', new Props('\u276F', BidiPairedBracketType.Open)}, {'\u276F', new Props('\u276E', BidiPairedBracketType.Close)}, {'\u2770', new Props('\u2771', BidiPairedBracketType.Open)}, {'\u2771', new Props('\u2770', BidiPairedBracketType.Close)},
			{'\u2772', new Props('\u2773', BidiPairedBracketType.Open)}, {'\u2773', new Props('\u2772', BidiPairedBracketType.Close)}, {'\u2774', new Props('\u2775', BidiPairedBracketType.Open)}, {'\u2775', new Props('\u2774', BidiPairedBracketType.Close)},
			{'\u27C3', new Props('\u27C4', BidiPairedBracketType.None)}, {'\u27C4', new Props('\u27C3', BidiPairedBracketType.None)}, {'\u27C5', new Props('\u27C6', BidiPairedBracketType.Open)}, {'\u27C6', new Props('\u27C5', BidiPairedBracketType.Close)},
			{'\u27C8', new Props('\u27C9', BidiPairedBracketType.None)}, {'\u27C9', new Props('\u27C8', BidiPairedBracketType.None)}, {'\u27CB', new Props('\u27CD', BidiPairedBracketType.None)}, {'\u27CD', new Props('\u27CB', BidiPairedBracketType.None)},
			{'\u27D5', new Props('\u27D6', BidiPairedBracketType.None)}, {'\u27D6', new Props('\u27D5', BidiPairedBracketType.None)}, {'\u27DC', new Props('\u22B8', BidiPairedBracketType.None)},
			{'\u27DD', new Props('\u27DE', BidiPairedBracketType.None)}, {'\u27DE', new Props('\u27DD', BidiPairedBracketType.None)}, {'\u27E2', new Props('\u27E3', BidiPairedBracketType.None)}, {'\u27E3', new Props('\u27E2', BidiPairedBracketType.None)},
			{'\u27E4', new Props('\u27E5', BidiPairedBracketType.None)}, {'\u27E5', new Props('\u27E4', BidiPairedBracketType.None)}, {'\u27E6', new Props('\u27E7', BidiPairedBracketType.Open)}, {'\u27E7', new Props('\u27E6', BidiPairedBracketType.Close)},
			{'\u27E8', new Props('\u27E9', BidiPairedBracketType.Open)}, {'\u27E9', new Props('\u27E8', BidiPairedBracketType.Close)}, {'\u27EA', new Props('\u27EB', BidiPairedBracketType.Open)}, {'\u27EB', new Props('\u27EA', BidiPairedBracketType.Close)},
			{'\u27EC', new Props('\u27ED', BidiPairedBracketType.Open)}, {'\u27ED', new Props('\u27EC', BidiPairedBracketType.Close)}, {'\u27EE', new Props('\u27EF', BidiPairedBracketType.Open)}, {'\u27EF', new Props('\u27EE', BidiPairedBracketType.Close)},
			{'\u2983', new Props('\u2984', BidiPairedBracketType.Open)}, {'\u2984', new Props('\u2983', BidiPairedBracketType.Close)}, {'\u2985', new Props('\u2986', BidiPairedBracketType.Open)}, {'\u2986', new Props('\u2985', BidiPairedBracketType.Close)},
			{'\u2987', new Props('\u2988', BidiPairedBracketType.Open)}, {'\u2988', new Props('\u2987', BidiPairedBracketType.Close)}, {'\u2989', new Props('\u298A', BidiPairedBracketType.Open)}, {'\u298A', new Props('\u2989', BidiPairedBracketType.Close)},
			{'\u298B', new Props('\u298C', BidiPairedBracketType.Open)}, {'\u298C', new Props('\u298B', BidiPairedBracketType.Close)}, {'\u298D', new Props('\u2990', BidiPairedBracketType.Open)}, {'\u298E', new Props('\u298F', BidiPairedBracketType.Close)},
			{'\u298F', new Props('\u298E', BidiPairedBracketType.Open)}, {'\u2990', new Props('\u298D', BidiPairedBracketType.Close)}, {'\u2991', new Props('\u2992', BidiPairedBracketType.Open)}, {'\u2992', new Props('\u2991', BidiPairedBracketType.Close)},
			{'\u2993', new Props('\u2994', BidiPairedBracketType.Open)}, {'\u2994', new Props('\u2993', BidiPairedBracketType.Close)}, {'\u2995', new Props('\u2996', BidiPairedBracketType.Open)}, {'\u2996', new Props('\u2995', BidiPairedBracketType.Close)},
			{'\u2997', new Props('\u2998', BidiPairedBracketType.Open)}, {'\u2998', new Props('\u2997', BidiPairedBracketType.Close)}, {'\u299B', new Props('\u2221', BidiPairedBracketType.None)}, {'\u29A0', new Props('\u2222', BidiPairedBracketType.None)},
			{'\u29A3', new Props('\u2220', BidiPairedBracketType.None)}, {'\u29A4', new Props('\u29A5', BidiPairedBracketType.None)}, {'\u29A5', new Props('\u29A4', BidiPairedBracketType.None)}, {'\u29A8', new Props('\u29A9', BidiPairedBracketType.None)},
			{'\u29A9', new Props('\u29A8', BidiPairedBracketType.None)}, {'\u29AA', new Props('\u29AB', BidiPairedBracketType.None)}, {'\u29AB', new Props('\u29AA', BidiPairedBracketType.None)}, {'\u29AC', new Props('\u29AD', BidiPairedBracketType.None)},
			{'\u29AD', new Props('\u29AC', BidiPairedBracketType.None)}, {'\u29AE', new Props('\u29AF', BidiPairedBracketType.None)}, {'\u29AF', new Props('\u29AE', BidiPairedBracketType.None)}, {'\u29B8', new Props('\u2298', BidiPairedBracketType.None)},
			{'\u29C0', new Props('\u29C1', BidiPairedBracketType.None)}, {'\u29C1', new Props('\u29C0', BidiPairedBracketType.None)}, {'\u29C4', new Props('\u29C5', BidiPairedBracketType.None)}, {'\u29C5', new Props('\u29C4', BidiPairedBracketType.None)},
			{'\u29CF', new Props('\u29D0', BidiPairedBracketType.None)}, {'\u29D0', new Props('\u29CF', BidiPairedBracketType.None)},
			{'\u29D1', new Props('\u29D2', BidiPairedBracketType.None)}, {'\u29D2', new Props('\u29D1', BidiPairedBracketType.None)}, {'\u29D4', new Props('\u29D5', BidiPairedBracketType.None)}, {'\u29D5', new Props('\u29D4', BidiPairedBracketType.None)},
			{'\u29D8', new Props('\u29D9', BidiPairedBracketType.Open)}, {'\u29D9', new Props('\u29D8', BidiPairedBracketType.Close)}, {'\u29DA', new Props('\u29DB', BidiPairedBracketType.Open)}, {'\u29DB', new Props('\u29DA', BidiPairedBracketType.Close)},
			{'\u29E8', new Props('\u29E9', BidiPairedBracketType.None)}, {'\u29E9', new Props('\u29E8', BidiPairedBracketType.None)},
			{'\u29F5', new Props('\u2215', BidiPairedBracketType.None)}, {'\u29F8', new Props('\u29F9', BidiPairedBracketType.None)}, {'\u29F9', new Props('\u29F8', BidiPairedBracketType.None)}, {'\u29FC', new Props('\u29FD', BidiPairedBracketType.Open)},
			{'\u29FD', new Props('\u29FC', BidiPairedBracketType.Close)}, {'\u2A2B', new Props('\u2A2C', BidiPairedBracketType.None)}, {'\u2A2C', new Props('\u2A2B', BidiPairedBracketType.None)}, {'\u2A2D', new Props('\u2A2E', BidiPairedBracketType.None)},
			{'\u2A2E', new Props('\u2A2D', BidiPairedBracketType.None)}, {'\u2A34', new Props('\u2A35', BidiPairedBracketType.None)}, {'\u2A35', new Props('\u2A34', BidiPairedBracketType.None)}, {'\u2A3C', new Props('\u2A3D', BidiPairedBracketType.None)},
			{'\u2A3D', new Props('\u2A3C', BidiPairedBracketType.None)}, {'\u2A64', new Props('\u2A65', BidiPairedBracketType.None)}, {'\u2A65', new Props('\u2A64', BidiPairedBracketType.None)}, {'\u2A79', new Props('\u2A7A', BidiPairedBracketType.None)},
			{'\u2A7A', new Props('\u2A79', BidiPairedBracketType.None)}, {'\u2A7B', new Props('\u2A7C', BidiPairedBracketType.None)}, {'\u2A7C', new Props('\u2A7B', BidiPairedBracketType.None)}, {'\u2A7D', new Props('\u2A7E', BidiPairedBracketType.None)}, {'\u2A7E', new Props('\u2A7D', BidiPairedBracketType.None)}, {'\u2A7F', new Props('\u2A80', BidiPairedBracketType.None)},
			{'\u2A80', new Props('\u2A7F', BidiPairedBracketType.None)}, {'\u2A81', new Props('\u2A82', BidiPairedBracketType.None)}, {'\u2A82', new Props('\u2A81', BidiPairedBracketType.None)}, {'\u2A83', new Props('\u2A84', BidiPairedBracketType.None)},
			{'\u2A84', new Props('\u2A83', BidiPairedBracketType.None)}, {'\u2A85', new Props('\u2A86', BidiPairedBracketType.None)}, {'\u2A86', new Props('\u2A85', BidiPairedBracketType.None)}, {'\u2A87', new Props('\u2A88', BidiPairedBracketType.None)},
			{'\u2A88', new Props('\u2A87', BidiPairedBracketType.None)}, {'\u2A89', new Props('\u2A8A', BidiPairedBracketType.None)}, {'\u2A8A', new Props('\u2A89', BidiPairedBracketType.None)},
			{'\u2A8B', new Props('\u2A8C', BidiPairedBracketType.None)}, {'\u2A8C', new Props('\u2A8B', BidiPairedBracketType.None)}, {'\u2A8D', new Props('\u2A8E', BidiPairedBracketType.None)}, {'\u2A8E', new Props('\u2A8D', BidiPairedBracketType.None)},
			{'\u2A8F', new Props('\u2A90', BidiPairedBracketType.None)}, {'\u2A90', new Props('\u2A8F', BidiPairedBracketType.None)}, {'\u2A91', new Props('\u2A92', BidiPairedBracketType.None)},
			{'\u2A92', new Props('\u2A91', BidiPairedBracketType.None)}, {'\u2A93', new Props('\u2A94', BidiPairedBracketType.None)}, {'\u2A94', new Props('\u2A93', BidiPairedBracketType.None)}, {'\u2A95', new Props('\u2A96', BidiPairedBracketType.None)},
			{'\u2A96', new Props('\u2A95', BidiPairedBracketType.None)}, {'\u2A97', new Props('\u2A98', BidiPairedBracketType.None)}, {'\u2A98', new Props('\u2A97', BidiPairedBracketType.None)}, {'\u2A99', new Props('\u2A9A', BidiPairedBracketType.None)},
			{'\u2A9A', new Props('\u2A99', BidiPairedBracketType.None)}, {'\u2A9B', new Props('\u2A9C', BidiPairedBracketType.None)}, {'\u2A9C', new Props('\u2A9B', BidiPairedBracketType.None)}, {'\u2A9D', new Props('\u2A9E', BidiPairedBracketType.None)},
			{'\u2A9E', new Props('\u2A9D', BidiPairedBracketType.None)}, {'\u2A9F', new Props('\u2AA0', BidiPairedBracketType.None)}, {'\u2AA0', new Props('\u2A9F', BidiPairedBracketType.None)}, {'\u2AA1', new Props('\u2AA2', BidiPairedBracketType.None)},
			{'\u2AA2', new Props('\u2AA1', BidiPairedBracketType.None)}, {'\u2AA6', new Props('\u2AA7', BidiPairedBracketType.None)}, {'\u2AA7', new Props('\u2AA6', BidiPairedBracketType.None)}, {'\u2AA8', new Props('\u2AA9', BidiPairedBracketType.None)},
			{'\u2AA9', new Props('\u2AA8', BidiPairedBracketType.None)}, {'\u2AAA', new Props('\u2AAB', BidiPairedBracketType.None)}, {'\u2AAB', new Props('\u2AAA', BidiPairedBracketType.None)}, {'\u2AAC', new Props('\u2AAD', BidiPairedBracketType.None)},
			{'\u2AAD', new Props('\u2AAC', BidiPairedBracketType.None)}, {'\u2AAF', new Props('\u2AB0', BidiPairedBracketType.None)}, {'\u2AB0', new Props('\u2AAF', BidiPairedBracketType.None)}, {'\u2AB1', new Props('\u2AB2', BidiPairedBracketType.None)},
			{'\u2AB2', new Props('\u2AB1', BidiPairedBracketType.None)}, {'\u2AB3', new Props('\u2AB4', BidiPairedBracketType.None)},
			{'\u2AB4', new Props('\u2AB3', BidiPairedBracketType.None)}, {'\u2AB5', new Props('\u2AB6', BidiPairedBracketType.None)}, {'\u2AB6', new Props('\u2AB5', BidiPairedBracketType.None)}, {'\u2AB7', new Props('\u2AB8', BidiPairedBracketType.None)},
			{'\u2AB8', new Props('\u2AB7', BidiPairedBracketType.None)}, {'\u2AB9', new Props('\u2ABA', BidiPairedBracketType.None)}, {'\u2ABA', new Props('\u2AB9', BidiPairedBracketType.None)},
			{'\u2ABB', new Props('\u2ABC', BidiPairedBracketType.None)}, {'\u2ABC', new Props('\u2ABB', BidiPairedBracketType.None)}, {'\u2ABD', new Props('\u2ABE', BidiPairedBracketType.None)},
			{'\u2ABE', new Props('\u2ABD', BidiPairedBracketType.None)}, {'\u2ABF', new Props('\u2AC0', BidiPairedBracketType.None)}, {'\u2AC0', new Props('\u2ABF', BidiPairedBracketType.None)}, {'\u2AC1', new Props('\u2AC2', BidiPairedBracketType.None)},
			{'\u2AC2', new Props('\u2AC1', BidiPairedBracketType.None)}, {'\u2AC3', new Props('\u2AC4', BidiPairedBracketType.None)}, {'\u2AC4', new Props('\u2AC3', BidiPairedBracketType.None)}, {'\u2AC5', new Props('\u2AC6', BidiPairedBracketType.None)},
			{'\u2AC6', new Props('\u2AC5', BidiPairedBracketType.None)}, {'\u2AC7', new Props('\u2AC8', BidiPairedBracketType.None)}, {'\u2AC8', new Props('\u2AC7', BidiPairedBracketType.None)}, {'\u2AC9', new Props('\u2ACA', BidiPairedBracketType.None)},
			{'\u2ACA', new Props('\u2AC9', BidiPairedBracketType.None)}, {'\u2ACB', new Props('\u2ACC', BidiPairedBracketType.None)}, {'\u2ACC', new Props('\u2ACB', BidiPairedBracketType.None)},
			{'\u2ACD', new Props('\u2ACE', BidiPairedBracketType.None)}, {'\u2ACE', new Props('\u2ACD', BidiPairedBracketType.None)}, {'\u2ACF', new Props('\u2AD0', BidiPairedBracketType.None)},
			{'\u2AD0', new Props('\u2ACF', BidiPairedBracketType.None)}, {'\u2AD1', new Props('\u2AD2', BidiPairedBracketType.None)}, {'\u2AD2', new Props('\u2AD1', BidiPairedBracketType.None)}, {'\u2AD3', new Props('\u2AD4', BidiPairedBracketType.None)},
			{'\u2AD4', new Props('\u2AD3', BidiPairedBracketType.None)}, {'\u2AD5', new Props('\u2AD6', BidiPairedBracketType.None)}, {'\u2AD6', new Props('\u2AD5', BidiPairedBracketType.None)},
			{'\u2ADE', new Props('\u22A6', BidiPairedBracketType.None)}, {'\u2AE3', new Props('\u22A9', BidiPairedBracketType.None)}, {'\u2AE4', new Props('\u22A8', BidiPairedBracketType.None)},
			{'\u2AE5', new Props('\u22AB', BidiPairedBracketType.None)}, {'\u2AEC', new Props('\u2AED', BidiPairedBracketType.None)}, {'\u2AED', new Props('\u2AEC', BidiPairedBracketType.None)}, {'\u2AEE', new Props('\u2224', BidiPairedBracketType.None)},
			{'\u2AF7', new Props('\u2AF8', BidiPairedBracketType.None)}, {'\u2AF8', new Props('\u2AF7', BidiPairedBracketType.None)},
			{'\u2AF9', new Props('\u2AFA', BidiPairedBracketType.None)}, {'\u2AFA', new Props('\u2AF9', BidiPairedBracketType.None)}, {'\u2BFE', new Props('\u221F', BidiPairedBracketType.None)},
			{'\u2E02', new Props('\u2E03', BidiPairedBracketType.None)}, {'\u2E03', new Props('\u2E02', BidiPairedBracketType.None)}, {'\u2E04', new Props('\u2E05', BidiPairedBracketType.None)}, {'\u2E05', new Props('\u2E04', BidiPairedBracketType.None)},
			{'\u2E09', new Props('\u2E0A', BidiPairedBracketType.None)}, {'\u2E0A', new Props('\u2E09', BidiPairedBracketType.None)}, {'\u2E0C', new Props('\u2E0D', BidiPairedBracketType.None)}, {'\u2E0D', new Props('\u2E0C', BidiPairedBracketType.None)},
			{'\u2E1C', new Props('\u2E1D', BidiPairedBracketType.None)}, {'\u2E1D', new Props('\u2E1C', BidiPairedBracketType.None)}, {'\u2E20', new Props('\u2E21', BidiPairedBracketType.None)}, {'\u2E21', new Props('\u2E20', BidiPairedBracketType.None)},
			{'\u2E22', new Props('\u2E23', BidiPairedBracketType.Open)}, {'\u2E23', new Props('\u2E22', BidiPairedBracketType.Close)}, {'\u2E24', new Props('\u2E25', BidiPairedBracketType.Open)}, {'\u2E25', new Props('\u2E24', BidiPairedBracketType.Close)},
			{'\u2E26', new Props('\u2E27', BidiPairedBracketType.Open)}, {'\u2E27', new Props('\u2E26', BidiPairedBracketType.Close)}, {'\u2E28', new Props('\u2E29', BidiPairedBracketType.Open)}, {'\u2E29', new Props('\u2E28', BidiPairedBracketType.Close)},
			{'\u3008', new Props('\u3009', BidiPairedBracketType.Open)}, {'\u3009', new Props('\u3008', BidiPairedBracketType.Close)},
			{'\u300A', new Props('\u300B', BidiPairedBracketType.Open)}, {'\u300B', new Props('\u300A', BidiPairedBracketType.Close)}, {'\u300C', new Props('\u300D', BidiPairedBracketType.Open)}, {'\u300D', new Props('\u300C', BidiPairedBracketType.Close)},
			{'\u300E', new Props('\u300F', BidiPairedBracketType.Open)}, {'\u300F', new Props('\u300E', BidiPairedBracketType.Close)}, {'\u3010', new Props('\u3011', BidiPairedBracketType.Open)}, {'\u3011', new Props('\u3010', BidiPairedBracketType.Close)},
			{'\u3014', new Props('\u3015', BidiPairedBracketType.Open)}, {'\u3015', new Props('\u3014', BidiPairedBracketType.Close)}, {'\u3016', new Props('\u3017', BidiPairedBracketType.Open)}, {'\u3017', new Props('\u3016', BidiPairedBracketType.Close)},
			{'\u3018', new Props('\u3019', BidiPairedBracketType.Open)}, {'\u3019', new Props('\u3018', BidiPairedBracketType.Close)}, {'\u301A', new Props('\u301B', BidiPairedBracketType.Open)}, {'\u301B', new Props('\u301A', BidiPairedBracketType.Close)},
			{'\uFE59', new Props('\uFE5A', BidiPairedBracketType.Open)}, {'\uFE5A', new Props('\uFE59', BidiPairedBracketType.Close)}, {'\uFE5B', new Props('\uFE5C', BidiPairedBracketType.Open)}, {'\uFE5C', new Props('\uFE5B', BidiPairedBracketType.Close)},
			{'\uFE5D', new Props('\uFE5E', BidiPairedBracketType.Open)}, {'\uFE5E', new Props('\uFE5D', BidiPairedBracketType.Close)}, {'\uFE64', new Props('\uFE65', BidiPairedBracketType.None)}, {'\uFE65', new Props('\uFE64', BidiPairedBracketType.None)},
			{'\uFF08', new Props('\uFF09', BidiPairedBracketType.Open)}, {'\uFF09', new Props('\uFF08', BidiPairedBracketType.Close)}, {'\uFF1C', new Props('\uFF1E', BidiPairedBracketType.None)}, {'\uFF1E', new Props('\uFF1C', BidiPairedBracketType.None)},
			{'\uFF3B', new Props('\uFF3D', BidiPairedBracketType.Open)}, {'\uFF3D', new Props('\uFF3B', BidiPairedBracketType.Close)}, {'\uFF5B', new Props('\uFF5D', BidiPairedBracketType.Open)}, {'\uFF5D', new Props('\uFF5B', BidiPairedBracketType.Close)},
			{'\uFF5F', new Props('\uFF60', BidiPairedBracketType.Open)}, {'\uFF60', new Props('\uFF5F', BidiPairedBracketType.Close)}, {'\uFF62', new Props('\uFF63', BidiPairedBracketType.Open)}, {'\uFF63', new Props('\uFF62', BidiPairedBracketType.Close)},
		};
		/// <summary>
		/// Returns true for any entry at all, including entries marked None, so a true result does
		/// not mean the character is a bracket. The explicit int cast matches the key type.
		/// </summary>
		public static bool Contains(char ch) {
			return mirroredPairs.ContainsKey((int)ch);
		}
		/// <summary>
		/// Gets the mirror and the bracket role with one lookup. On a miss both out values keep
		/// their defaults, U+0000 and None, and the method returns false. On a hit, for example
		/// U+005B, it yields U+005D with Open.
		/// </summary>
		public static bool TryGetMirrored(char ch, out char mirrored, out BidiPairedBracketType bracketType) {
			// Out parameters must be assigned on every path, so the values for a miss are set
			// before the lookup.
			mirrored = '\0';
			bracketType = BidiPairedBracketType.None;
			Props props;
			// The char argument widens to the int key type here, just as the explicit cast does in
			// Contains.
			if (!mirroredPairs.TryGetValue(ch, out props))
				return false;
			// The cast back to char loses no bits for these entries, because every value in the
			// table was written as a char literal.
			mirrored = (char)props.Code;
			bracketType = props.BracketType;
			return true;
		}
		/// <summary>
		/// Searches the bracket stack from the top down for the nearest item whose stored Code
		/// equals the given code, and returns its index, or -1 when none matches. An opener's
		/// stored Code is its mirror, so passing a closing character finds the innermost still-open
		/// bracket that it closes.
		/// </summary>
		static int GetElementIndex(IList<BracketsStackItem> stack, int code) {
			// Scanning from the end gives the most recently pushed match priority, as nesting
			// requires: in U+0028 U+0028 U+0029 the closer pairs with the second opener, at index
			// 1, not the first.
			for (int i = stack.Count - 1; i >= 0; i--) {
				BracketsStackItem item = stack[i];
				// Only the expected closer is compared, so two different openers that expected the
				// same closer would both be candidates, and the innermost of them wins.
				if (item.Props.Code == code)
					return i;
			}
			// An empty stack skips the loop and ends up here.
			return -1;
		}
		/// <summary>
		/// Returns a copy of the text in which every character marked Open or Close is replaced by
		/// its mirror. Characters marked None, and characters missing from the table, pass through
		/// unchanged. For the input U+0028 U+003C U+0029 the result is U+0029 U+003C U+0028. An
		/// empty input yields an empty string; a null input fails when Length is read.
		/// </summary>
		public static string ReversePairedBrackets(string text) {
			string result = "";
			for (int i = 0; i < text.Length; i++) {
				Props props;
				char ch = text[i];
				// The mirror is taken only when the lookup succeeds and the role is not None;
				// short-circuiting keeps props unread on a miss. The expression is a char, so +=
				// appends exactly one character per input character and the length is preserved.
				result += (char)(mirroredPairs.TryGetValue(ch, out props) && props.BracketType != BidiPairedBracketType.None ? (char)props.Code : ch);
			}
			return result;
		}
		/// <summary>
		/// Finds matched opening and closing brackets in a paragraph and returns each pair as
		/// document positions, opener first, sorted by opener position. The extractor is read chunk
		/// by chunk from offset 0 until it returns null or an empty string, and each chunk's
		/// offsets are added to paragraphStart. Closers with no matching opener are skipped, and
		/// openers that are never closed are dropped when the method returns. An empty paragraph,
		/// or one without brackets, gives an empty list.
		/// </summary>
		public static IList<Pair<DocumentLogPosition, DocumentLogPosition>> AnalyzePairedBrackets(ITextExtractor extractor, DocumentLogPosition paragraphStart) {
			// Collects the pairs in the order their closers are met; they are sorted only at the
			// end.
			List<Pair<DocumentLogPosition, DocumentLogPosition>> result = new List<Pair<DocumentLogPosition, DocumentLogPosition>>();
			// Holds openers not yet closed, innermost last; 64 is only the starting capacity and
			// the list grows as needed.
			List<BracketsStackItem> stack = new List<BracketsStackItem>(64);
			// Offset of the current chunk relative to paragraphStart. It must advance by each
			// chunk's length so that positions stay continuous across chunk boundaries.
			int logPosition = 0;
			string text = string.Empty;
			// The loop ends at the first null or empty chunk, so the extractor must return one of
			// these once the paragraph is used up, or the loop never stops.
			while (!string.IsNullOrEmpty((text = extractor.GetTextAtPosition(logPosition)))) {
				// The stack carries over between chunks, so an opener in one chunk can pair with a
				// closer in a later chunk.
				for (int i = 0; i < text.Length; i++) {
					Props props;
					char ch = text[i];
					// Characters missing from the table, and mirrored characters marked None such
					// as U+003C, are ignored here, so they never push or pop the stack.
					if (!mirroredPairs.TryGetValue(ch, out props) || props.BracketType == BidiPairedBracketType.None)
						continue;
					// For example, with paragraphStart at 100, a second chunk starting at offset 5
					// and the bracket at index 2 of that chunk, the position is 100 + 7 = 107.
					DocumentLogPosition currentPosition = paragraphStart + (logPosition + i);
					// Openers are stored with their table entry, whose Code is the closing
					// character they expect.
					if (props.BracketType == BidiPairedBracketType.Open) {
						stack.Add(new BracketsStackItem(currentPosition, props));
					}
					else {
						// ch is a closer, and the search compares it with each opener's expected
						// closer. This relies on the opener's Code being exactly the closer's own
						// code point, as set in the table.
						int index = GetElementIndex(stack, ch);
						// A closer with no matching opener anywhere on the stack, for example
						// U+005D with no U+005B before it, is dropped without changing the stack.
						if (index < 0)
							continue;
						// Pairs are appended when their closer is reached, so inner pairs enter
						// the list before the pairs that enclose them.
						result.Add(new Pair<DocumentLogPosition, DocumentLogPosition>(stack[index].Position, currentPosition));
						// Removing everything from the match to the top also discards any openers
						// nested inside it that were never closed. For U+0028 at 0, U+005B at 1
						// and U+0029 at 2, the pair (0, 2) is recorded and the unclosed U+005B is
						// removed, so a later U+005D cannot pair with it.
						stack.RemoveRange(index, stack.Count - index);
					}
				}
				// The extractor is asked for text at this running offset within the paragraph, not
				// at a document position.
				logPosition += text.Length;
			}
			// Reorders pairs by opener position. With openers at 1 and 3 and closers at 7 and 5,
			// the list goes from (3, 5), (1, 7) to (1, 7), (3, 5). Each opener is removed once it
			// is matched, so no two pairs share a first position and the comparer never needs a
			// tie-break.
			result.Sort(new PositionPairComparer());
			return result;
		}
		/// <summary>
		/// A table entry: the mirrored code point and the bracket role. A Code of -1 marks the
		/// sentinel used by BracketsStackItem.Empty; a default-constructed value has Code 0 and
		/// does not count as empty.
		/// </summary>
		private struct Props {
			/// <summary>
			/// Code point of the mirrored character, which for an opener is the closer it expects.
			/// </summary>
			public readonly int Code;
			/// <summary>
			/// Open, Close or None; only Open and Close take part in pairing and in
			/// ReversePairedBrackets.
			/// </summary>
			public readonly BidiPairedBracketType BracketType;
			public Props(int code, BidiPairedBracketType bracketType) {
				Code = code;
				BracketType = bracketType;
			}
			public bool IsEmpty { get { return Code == -1; } }
			/// <summary>
			/// Prints the code as a decimal integer, so the entry for U+0028 shows as 41,Open.
			/// </summary>
			public override string ToString() {
				return IsEmpty ? "Empty" : String.Format("{0},{1}", Code, BracketType);
			}
		}
		/// <summary>
		/// A stack entry that pairs an opener's document position with its table entry. Only
		/// Props.Code is read while matching, and Position becomes the first element of a result
		/// pair.
		/// </summary>
		private struct BracketsStackItem {
			public readonly DocumentLogPosition Position;
			public readonly Props Props;
			/// <summary>
			/// Sentinel built with position -1 and Code -1; IsEmpty recognizes it through the Code
			/// alone.
			/// </summary>
			public static BracketsStackItem Empty = new BracketsStackItem(new DocumentLogPosition(-1), new Props(-1, BidiPairedBracketType.None));
			public BracketsStackItem(DocumentLogPosition position, Props props) {
				Position = position;
				Props = props;
			}
			/// <summary>
			/// Emptiness is decided by the table entry only, so the position is never checked.
			/// </summary>
			public bool IsEmpty { get { return Props.IsEmpty; } }
			public override string ToString() {
				return IsEmpty ? "Empty" : String.Format("{0}, {1}", Position, Props);
			}
		}
		/// <summary>
		/// Orders position pairs by their first position only; the second position is ignored.
		/// </summary>
		private struct PositionPairComparer : IComparer<Pair<DocumentLogPosition, DocumentLogPosition>> {
			/// <summary>
			/// Uses the relational operators of DocumentLogPosition rather than a CompareTo call.
			/// </summary>
			public int Compare(Pair<DocumentLogPosition, DocumentLogPosition> x, Pair<DocumentLogPosition, DocumentLogPosition> y) {
				if (x.First < y.First)
					return -1;
				if (x.First > y.First)
					return 1;
				// Only pairs with the same opener compare equal, and the matching loop never
				// produces two such pairs.
				return 0;
			}
		}
	}
}
