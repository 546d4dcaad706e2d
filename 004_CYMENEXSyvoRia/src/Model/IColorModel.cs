/*
 * Declares a color model that reports its ColorType and an inner color info.
 */
namespace CYMENEX.SyvoRia.Model {
	using CYMENEX.Office.Model;
	public interface IColorModel : IColorModelInfo {
		ColorType ColorType { get; }
		IColorModelInfo Color { get; }
  }
}
