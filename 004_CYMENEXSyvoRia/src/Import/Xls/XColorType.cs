/*
 * Ways a color is given: Auto, Indexed, Rgb, Themed or Ninched, numbered from 0.
 */
namespace CYMENEX.SyvoRia.Import.Xls {
	public enum XColorType {
		Auto,
		Indexed,
		Rgb,
		Themed,
		Ninched
	}
}
