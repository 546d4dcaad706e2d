/*
 * Holds an immutable position, current tag and replacement tag. Empty is the sentinel for "no
 * replacement", with position -1 and empty strings.
 */
namespace CYMENEX.SyvoRia.Model {
	public struct ReplacementHFTagInfo {
		public static ReplacementHFTagInfo Empty = new ReplacementHFTagInfo(-1, string.Empty, string.Empty);
		public ReplacementHFTagInfo(int position, string currentTag, string replacementTag) : this() {
			Position = position;
			CurrentTag = currentTag;
			ReplacementTag = replacementTag;
		}
		public int Position { get; }
		public string CurrentTag { get; }
		public string ReplacementTag { get; }
		/// <summary>
		/// Null tags also count as empty. A default-constructed value has position 0, so it is not
		/// reported as empty.
		/// </summary>
		public bool IsEmpty { get { return Position == -1 && string.IsNullOrEmpty(CurrentTag) && string.IsNullOrEmpty(ReplacementTag); } }
	}
}
