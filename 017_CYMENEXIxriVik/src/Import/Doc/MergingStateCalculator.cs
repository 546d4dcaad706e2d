/*
 * Decodes and encodes cell merge codes separately for horizontal and vertical merging. Code 1
 * means Restart horizontally but Continue vertically, so the axis must match the code's source.
 * Each decoder accepts two codes for one state, and its encoder writes only one of them.
 */
using CYMENEX.Office.Utils;
using CYMENEX.Office.Internal;
using CYMENEX.IxriVik.Util;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Import.Doc;

namespace CYMENEX.IxriVik.Import.Doc {
	#region MergingStateCalculator
	public static class MergingStateCalculator {
		public static MergingState CalcHorizontalMergingState(byte typeCode) {
			switch (typeCode) {
				case 0x1: return MergingState.Restart;
				case 0x2: return MergingState.Continue;
				// Codes 2 and 3 both mean Continue, and the encoder below writes Continue as 3.
				case 0x3: return MergingState.Continue;
				default: return MergingState.None;
			}
		}
		public static byte CalcHorizontalMergingTypeCode(MergingState mergingState) {
			switch (mergingState) {
				case MergingState.None: return 0x00; 
				// Continue is written as 3, so a horizontal code of 2 comes back out as 3.
				case MergingState.Continue: return 0x03;
				case MergingState.Restart: return 0x01;
				default: return 0x00; 
			}
		}
		public static MergingState CalcVerticalMergingState(byte typeCode) {
			switch (typeCode) { 
				// Vertically, 1 is Continue, and 2 and 3 both mean Restart.
				case 0x1: return MergingState.Continue;
				case 0x2: return MergingState.Restart; 
				case 0x3: return MergingState.Restart;
				default: return MergingState.None;
			}
		}
		public static byte CalcVerticalMergingTypeCode(MergingState mergingState) {
			switch (mergingState) {
				case MergingState.None: return 0x00; 
				case MergingState.Continue: return 0x01;
				// Restart is written as 3, so a vertical code of 2 comes back out as 3.
				case MergingState.Restart: return 0x03;
				default: return 0x00; 
			}
		}
	}
	#endregion
}
