/*
 * Icon set kinds numbered 0 to 16 without gaps, plus None at -1; because default(XlsIconSetType)
 * is zero, an unset field reads as Arrows3, not None.
 */
using CYMENEX.SyvoRia.Services.Implementation;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Services;

namespace CYMENEX.SyvoRia.Import.Xls {
	#region XlsGuidIconSet
	public enum XlsIconSetType {
		Arrows3 = 0,
		ArrowsGray3 = 1,
		Flags3 = 2,
		TrafficLights13 = 3,
		TrafficLights23 = 4,
		Signs3 = 5,
		Symbols3 = 6,
		Symbols23 = 7,
		Arrows4 = 8,
		ArrowsGray4 = 9,
		RedToBlack4 = 10,
		Rating4 = 11,
		TrafficLights4 = 12,
		Arrows5 = 13,
		ArrowsGray5 = 14,
		Rating5 = 15,
		Quarters5 = 16,
		None = -1
	}
	#endregion
}
