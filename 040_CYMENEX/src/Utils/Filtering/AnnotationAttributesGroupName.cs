namespace CYMENEX.Utils.Filtering {
	using System.ComponentModel;

	/// <summary>
	/// <para>Parses a group name that contains layout markers (tabs, borders, orientation and nested group paths).</para>
	/// </summary>
	[
	Browsable(false),
	EditorBrowsable(EditorBrowsableState.Never)
	]
	public class AnnotationAttributesGroupName {
		/// <summary>
		/// Each marker kind below keeps its own depth counter. Only markers nested inside a pair of
		/// the same kind can end up in GroupName. For example, "{Tab}" gives GroupName "Tab" with
		/// IsTab true.
		/// </summary>
		const char StartTabbedGroupChar = '{';
		const char EndTabbedGroupChar = '}';
		const char StartGroupBorderVisibleFalse = '<';
		const char EndGroupBorderVisibleFalse = '>';
		const char StartGroupBorderVisibleTrue = '[';
		const char EndGroupBorderVisibleTrue = ']';
		const char HorizontalGroupMark = '-';
		const char VerticalGroupMark = '|';
		const char GroupPathSeparator = '/';

		/// <summary>
		/// <para>The prefix of names of automatically created groups.</para>
		/// </summary>
		public const string BeginNameForGroup = "autoGroupFor";

		/// <summary>
		/// Initializes a new instance of the <see cref="AnnotationAttributesGroupName"/> class.
		/// </summary>
		/// <param name="groupName">A group name with layout markers.</param>
		public AnnotationAttributesGroupName(string groupName) {
			int tabDepth = 0;
			int hiddenBordersDepth = 0;
			int visibleBordersDepth = 0;
			for (int i = 0; i < groupName.Length; i++) {
				char symbol = groupName[i];
				switch (symbol) {
					// Orientation marks are dropped from the name and not recorded anywhere.
					case HorizontalGroupMark:
					case VerticalGroupMark:
						break;
					// Everything after the first separator becomes a recursively parsed child, and
					// the rest of this name is not scanned. For example, "<a>/[b]" gives "a" with
					// hidden borders and a child "b" with visible borders.
					case GroupPathSeparator:
						ChildGroup = new AnnotationAttributesGroupName(groupName.Remove(0, i + 1));
						return;
					case StartGroupBorderVisibleFalse:
						// The last border marker read decides GroupBordersVisible, which stays
						// false when the name has no border markers.
						GroupBordersVisible = false;
						hiddenBordersDepth++;
						if (hiddenBordersDepth > 1)
							GroupName += symbol;
						break;
					case EndGroupBorderVisibleFalse:
						hiddenBordersDepth--;
						if (hiddenBordersDepth > 1)
							GroupName += symbol;
						break;
					case StartGroupBorderVisibleTrue:
						GroupBordersVisible = true;
						visibleBordersDepth++;
						if (visibleBordersDepth > 1)
							GroupName += symbol;
						break;
					case EndGroupBorderVisibleTrue:
						visibleBordersDepth--;
						if (visibleBordersDepth > 1)
							GroupName += symbol;
						break;
					case StartTabbedGroupChar:
						IsTab = true;
						tabDepth++;
						if (tabDepth > 1)
							GroupName += symbol;
						break;
					case EndTabbedGroupChar:
						tabDepth--;
						if (tabDepth > 1)
							GroupName += symbol;
						break;
					// GroupName stays null when the input has no ordinary characters, such as an
					// empty string or "{}".
					default:
						GroupName += symbol;
						break;
				}
			}
		}

		/// <summary>
		/// <para>Gets the group name without layout markers.</para>
		/// </summary>
		public string GroupName { get; private set; }

		/// <summary>
		/// <para>Gets whether the group borders are visible.</para>
		/// </summary>
		public bool GroupBordersVisible { get; private set; }

		/// <summary>
		/// <para>Gets the nested group that follows the path separator.</para>
		/// </summary>
		public AnnotationAttributesGroupName ChildGroup { get; private set; }

		/// <summary>
		/// <para>Gets whether the group is a tabbed group.</para>
		/// </summary>
		public bool IsTab { get; private set; }
	}
}
