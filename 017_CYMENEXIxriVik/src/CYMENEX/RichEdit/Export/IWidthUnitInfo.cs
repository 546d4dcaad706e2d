/*
 * A width held as an int Value whose meaning depends on Type.
 */
using System;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.RichEdit.Export {
	public interface IWidthUnitInfo : IResettable {
		WidthUnitType Type { get; set; }
		int Value { get; set; }
	}
}
