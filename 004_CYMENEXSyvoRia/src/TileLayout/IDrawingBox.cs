/*
 * Declares a disposable, shiftable drawing box over a drawing object, with settable integer
 * bounds.
 */
using System;
using System.Drawing;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.TileLayout {
	public interface IDrawingBox : IShiftableBox<IDrawingObject>, IDisposable {
		Rectangle Bounds { get; set; }
	}
}
