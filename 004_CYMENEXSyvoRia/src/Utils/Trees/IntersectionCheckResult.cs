/*
 * Bit flags for how rectangles relate; each named combination is a union of the four single bits.
 */
using System;

namespace CYMENEX.SyvoRia.Utils.Trees {
	[Flags]
	public enum IntersectionCheckResult {
		None = 0,
		Match = 1,
		IsInside = 2,
		Contains = 4,
		Intersect = 8,

		MatchInside = Match | IsInside,
		MatchContains = Match | Contains,
		IntersectContains = Intersect | Contains,
		MatchInsideIntersect = Match | IsInside | Intersect,
		MatchContainsIntersect = Match | Contains | Intersect,
		/// <summary>
		/// Value 15, with every single bit set.
		/// </summary>
		Contacts = Match | IsInside | Contains | Intersect
	}
}
