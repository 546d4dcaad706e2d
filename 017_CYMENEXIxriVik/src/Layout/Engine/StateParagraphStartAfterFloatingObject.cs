/*
 * Same behaviour as a paragraph start, reported under its own state type for use after a floating
 * object.
 */
namespace CYMENEX.IxriVik.Layout.Engine {
	using System;
	public class StateParagraphStartAfterFloatingObject : StateParagraphStart {
		public StateParagraphStartAfterFloatingObject(LineFormatter formatter) : base(formatter) {
		}
		public override FormatterState Type { get { return FormatterState.ParagraphStartAfterFloatingObject; } }
	}
}
