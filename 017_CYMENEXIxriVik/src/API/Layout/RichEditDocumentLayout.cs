/*
 * Declares the public layout vocabulary: a layout-invalidation delegate, small enums for canvas
 * owner, initial state and layout level, internal contracts for objects exposing paragraph frames,
 * a piece table or paired custom-paint calls, and the LayoutElement tree interfaces, which
 * visitors walk through Accept and callers climb through Parent.
 */
using System;
using System.Drawing;
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Utils;
using CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Commands;
using CYMENEX.Office.Utils;

namespace CYMENEX.IxriVik.API.Layout {
	#region DocumentLayoutInvalidatedEventHandler
	public delegate void DocumentLayoutInvalidatedEventHandler(object sender, DocumentLayoutInvalidatedEventArgs e);
	#endregion

	#region CanvasOwnerType
	public enum CanvasOwnerType {
		Control = 0,
		Printer = 1
	}
	#endregion

	#region InitialState
	public enum InitialState {
		Start = 0,
		End = 1
	}
	#endregion

	#region LayoutLevel
	/// <summary>
	/// Values run from 0 to 7 in declared order, Page through Box, so default(LayoutLevel) is Page.
	/// </summary>
	public enum LayoutLevel {
		Page = 0,
		PageArea = 1,
		Column = 2,
		Table = 3,
		TableRow = 4,
		TableCell = 5,
		Row = 6,
		Box = 7
	}
	#endregion

	#region IParagraphFrameContainer
	/// <summary>
	/// No access modifier is given, so this and the two interfaces below are internal to the
	/// assembly.
	/// </summary>
	interface IParagraphFrameContainer {
		ParagraphFrameBoxCollection ParagraphFrames { get; }
	}
	#endregion

	#region IPieceTableContainer
	interface IPieceTableContainer {
		CYMENEX.IxriVik.Model.PieceTable PieceTable { get; }
	}
	#endregion

	#region ISupportCustomPainting
	interface ISupportCustomPainting {
		void BeginCustomPaint();
		void EndCustomPaint();
	}
	#endregion

	#region LayoutElement
	public interface LayoutElement {
		#region Properties
		LayoutType Type { get; }
		Rectangle Bounds { get; }
		LayoutElement Parent { get; }
		#endregion
		void Accept(LayoutVisitor visitor);
		Rectangle GetRelativeBounds(LayoutElement element);
		T GetParentByType<T>() where T : class;
	}
	#endregion

	#region RangedLayoutElement
	public interface RangedLayoutElement : LayoutElement {
		FixedRange Range { get; }
	}
	#endregion
}
