/*
 * A paragraph run that reports itself as a non-editable paragraph run.
 */
using System;
namespace CYMENEX.IxriVik.Model {
	public class NonEditableParagraphRun : ParagraphRun {
		public NonEditableParagraphRun(Paragraph paragraph)
			: base(paragraph) {
		}
		public override RunType Type { get { return RunType.NonEditableParagraphRun; } }
	}
}
