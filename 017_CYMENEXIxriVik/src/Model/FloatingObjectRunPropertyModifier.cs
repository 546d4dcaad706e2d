/*
 * Property modifiers for runs that hold drawing objects: each applies its new value to the run or
 * its drawing object and reads the current value back through GetFloatingObjectValue. The outline
 * modifiers go through the outline visitor classes, so they reach every leaf of a group. The
 * placement modifiers change the run's inline flag, behind-text flag and text wrapping directly.
 */
#region Using Directives
using CYMENEX.Drawing;
using CYMENEX.Office;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Internal;
using System.Drawing;
#endregion
namespace CYMENEX.IxriVik.Model {
	#region FloatingObjectRunOutlineWidthModifier
	public class FloatingObjectRunOutlineWidthModifier : FloatingObjectRunPropertyModifier<int> {
		public FloatingObjectRunOutlineWidthModifier(int newValue)
			: base(newValue) {
		}
		protected internal override int ValidateNewValue(int newValue) {
			return newValue;
		}
		/// <summary>
		/// A new setter is created per call because the visitor keeps the value and the document
		/// model as instance state.
		/// </summary>
		public override void ModifyFloatingObjectRun(DrawingObjectContainerRun run, RunIndex runIndex) {
			new DrawingObjectOutlineWidthSetter(run.DocumentModel).Set(run.DrawingObject, NewValue);
		}
		/// <summary>
		/// Returns 0 when the leaves of a group have different widths.
		/// </summary>
		public override int GetFloatingObjectValue(DrawingObjectContainerRun run) {
			return new DrawingObjectOutlineWidthGetter().Get(run.DrawingObject);
		}
	}
	#endregion
	#region FloatingObjectRunOutlineWidthAndColorModifier
	public class FloatingObjectRunOutlineWidthAndColorModifier : FloatingObjectRunOutlineWidthModifier {
		public FloatingObjectRunOutlineWidthAndColorModifier(int newValue)
			: base(newValue) {
		}
		/// <summary>
		/// The width is set first; then, if the outline has no visible color, it is made black. For
		/// a group whose leaves have different outline colors the getter reports empty, so every
		/// leaf is recolored black, including leaves that already had a color.
		/// </summary>
		public override void ModifyFloatingObjectRun(DrawingObjectContainerRun run, RunIndex runIndex) {
			base.ModifyFloatingObjectRun(run, runIndex);
			Color colorWhenEmpty = new DrawingObjectOutlineColorGetter().Get(run.DrawingObject);
			if (DXColor.IsTransparentOrEmpty(colorWhenEmpty))
				new DrawingObjectOutlineColorSetter(run.DocumentModel).Set(run.DrawingObject, DXColor.Black);
		}
	}
	#endregion
	#region FloatingObjectRunIsBehindDocTextWrapTypeNoneModifier
	public class FloatingObjectRunIsBehindDocTextWrapTypeNoneModifier : FloatingObjectRunPropertyModifier<bool> {
		public FloatingObjectRunIsBehindDocTextWrapTypeNoneModifier(bool newValue)
			: base(newValue) {
		}
		protected internal override bool ValidateNewValue(bool newValue) {
			return newValue;
		}
		/// <summary>
		/// Makes the run floating, sets whether it is drawn behind text, and removes text wrapping.
		/// </summary>
		public override void ModifyFloatingObjectRun(DrawingObjectContainerRun run, RunIndex runIndex) {
			run.Inline = false;
			run.ContainerProperties.DisplayBehindDocumentText = NewValue;
			run.TextWrap = new WrapNone();
		}
		/// <summary>
		/// Reports only the behind-text flag, so a run that is inline or wrapped still reads back
		/// true if that flag is set.
		/// </summary>
		public override bool GetFloatingObjectValue(DrawingObjectContainerRun run) {
			return run.ContainerProperties.DisplayBehindDocumentText;
		}
	}
	#endregion
	#region DrawingObjectRunInlineModifier
	public class DrawingObjectRunInlineModifier : FloatingObjectRunPropertyModifier<bool> {
		public DrawingObjectRunInlineModifier(bool newValue)
			: base(newValue) {
		}
		protected internal override bool ValidateNewValue(bool newValue) {
			return newValue;
		}
		public override void ModifyFloatingObjectRun(DrawingObjectContainerRun run, RunIndex runIndex) {
			run.Inline = NewValue;
		}
		public override bool GetFloatingObjectValue(DrawingObjectContainerRun run) {
			return run.Inline;
		}
	}
	#endregion
}
