/*
 * Holds the display settings of one named timeline and the TimelineCache it reads from. Name and
 * Cache are fixed at construction, and every other setting can be changed or copied from another
 * timeline.
 */
using CYMENEX.Office;

namespace CYMENEX.SyvoRia.Model {
	public class Timeline : ISupportsCopyFrom<Timeline> {
		/// <summary>
		/// The header, selection label, time level and horizontal scrollbar start visible. Level,
		/// SelectionLevel, ScrollPosition, Caption and StyleName keep their type defaults.
		/// </summary>
		public Timeline(string name, TimelineCache cache) {
			Cache = cache;
			Name = name;
			ShowHorizontalScrollbar = true;
			ShowTimeLevel = true;
			ShowHeader = true;
			ShowSelectionLabel = true;
		}
		public TimelineFloatingObject FloatingObject { get; set; }
		public string Name { get; }
		public TimelineCache Cache { get; }
		public string Caption { get; set; }
		public bool ShowHeader { get; set; }
		public bool ShowSelectionLabel { get; set; }
		public bool ShowTimeLevel { get; set; }
		public bool ShowHorizontalScrollbar { get; set; }
		public TimelineLevel Level { get; set; }
		public TimelineLevel SelectionLevel { get; set; }
		public double ScrollPosition { get; set; }
		public string StyleName { get; set; }
		/// <summary>
		/// Copies display settings only. Name, Cache and FloatingObject stay as they are, so the
		/// target keeps its own identity, data source and drawing.
		/// </summary>
		public void CopyFrom(Timeline value) {
			Caption = value.Caption;
			ShowHeader = value.ShowHeader;
			ShowSelectionLabel = value.ShowSelectionLabel;
			ShowTimeLevel = value.ShowTimeLevel;
			ShowHorizontalScrollbar = value.ShowHorizontalScrollbar;
			Level = value.Level;
			SelectionLevel = value.SelectionLevel;
			ScrollPosition = value.ScrollPosition;
			StyleName = value.StyleName;
		}
		public void SetSelectionLevelCore(TimelineLevel level) {
			SelectionLevel = level;
		}
	}
}
