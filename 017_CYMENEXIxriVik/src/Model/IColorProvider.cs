/*
 * Declares a disposable color source with a document cache, a settable office theme, a palette and
 * lookup of a Color by integer index.
 */
using System.Drawing;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Model;
using CYMENEX.IxriVik.Model;
using System;

namespace CYMENEX.IxriVik.Model {
	#region IColorProvider
	public interface IColorProvider : IDisposable {
		DocumentCache Cache { get; }
		IOfficeTheme OfficeTheme { get; set; }
		Palette Palette { get; }
		Color GetColor(int colorIndex);
	}
	#endregion
}
