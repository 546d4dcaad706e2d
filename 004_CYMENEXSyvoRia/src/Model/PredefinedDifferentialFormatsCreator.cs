/*
 * Hands a long, fixed sequence of integer triples to RegisterDifferentialFormat, one call per
 * triple, from a single straight-line method with no loops, branches or result. Almost every
 * argument is a literal. The only shared state it reads is the fields fontsCount and fillsCount,
 * which supply a few arguments, so those fields must already hold their intended values when the
 * method runs. The calls run strictly top to bottom, so reordering lines changes the order in
 * which RegisterDifferentialFormat receives them. The triples fall into repeating runs, mostly six
 * or seven long, in which some arguments step by a fixed amount from one run to the next.
 */
namespace CYMENEX.SyvoRia.Model {
	#region PredefinedDifferentialFormatsCreator
	public partial class PredefinedDifferentialFormatsCreator {
		/// <summary>
		/// Declared without an access modifier, so it is private and only code inside this class
		/// can invoke it. It takes no input, makes 679 calls and returns nothing. Calling it again
		/// issues all 679 calls a second time; what that does depends entirely on
		/// RegisterDifferentialFormat.
		/// </summary>
		void PrepareDifferentialFormats() {
			// Opens seven runs of five calls, for k from 0 to 6: (2k+1, 49, 3k+1), (2k+2, 49,
			// 3k+2), (2k+2, 49, 3k+3), (2k+2, 49, 0), (0, k, 0). For k = 0 this gives exactly the
			// next five lines: (1,49,1), (2,49,2), (2,49,3), (2,49,0), (0,0,0).
			RegisterDifferentialFormat(1, 49, 1);
			RegisterDifferentialFormat(2, 49, 2);
			RegisterDifferentialFormat(2, 49, 3);
			RegisterDifferentialFormat(2, 49, 0);
			RegisterDifferentialFormat(0, 0, 0);
			// (0, 49, 0) has no counterpart in the later six runs of this block. It is the only
			// extra line here, so the k = 1 run starts one line later than a strict five-line
			// rhythm would put it.
			RegisterDifferentialFormat(0, 49, 0);
			// Run k = 1 of the formula above: (3,49,4), (4,49,5), (4,49,6), (4,49,0), (0,1,0).
			// Each later run raises the first arguments by 2, the third arguments by 3 and the
			// second argument of the closing call by 1.
			RegisterDifferentialFormat(3, 49, 4);
			RegisterDifferentialFormat(4, 49, 5);
			RegisterDifferentialFormat(4, 49, 6);
			RegisterDifferentialFormat(4, 49, 0);
			RegisterDifferentialFormat(0, 1, 0);
			RegisterDifferentialFormat(5, 49, 7);
			RegisterDifferentialFormat(6, 49, 8);
			RegisterDifferentialFormat(6, 49, 9);
			RegisterDifferentialFormat(6, 49, 0);
			RegisterDifferentialFormat(0, 2, 0);
			RegisterDifferentialFormat(7, 49, 10);
			RegisterDifferentialFormat(8, 49, 11);
			RegisterDifferentialFormat(8, 49, 12);
			RegisterDifferentialFormat(8, 49, 0);
			RegisterDifferentialFormat(0, 3, 0);
			RegisterDifferentialFormat(9, 49, 13);
			RegisterDifferentialFormat(10, 49, 14);
			RegisterDifferentialFormat(10, 49, 15);
			RegisterDifferentialFormat(10, 49, 0);
			RegisterDifferentialFormat(0, 4, 0);
			RegisterDifferentialFormat(11, 49, 16);
			RegisterDifferentialFormat(12, 49, 17);
			RegisterDifferentialFormat(12, 49, 18);
			RegisterDifferentialFormat(12, 49, 0);
			RegisterDifferentialFormat(0, 5, 0);
			// Last run of the block, k = 6: first arguments 13 and 14, third arguments 19, 20 and
			// 21, then the closing (0, 6, 0).
			RegisterDifferentialFormat(13, 49, 19);
			RegisterDifferentialFormat(14, 49, 20);
			RegisterDifferentialFormat(14, 49, 21);
			RegisterDifferentialFormat(14, 49, 0);
			RegisterDifferentialFormat(0, 6, 0);
			// Seven runs of five, for k from 0 to 6: (1, 49, 22+3k), (15, 7+k, 0), (2, 49, 24+3k),
			// (0, 49, 3+3k), (0, 49, 23+3k). For k = 0 that is (1,49,22), (15,7,0), (2,49,24),
			// (0,49,3), (0,49,23). For k = 6 it is (1,49,40), (15,13,0), (2,49,42), (0,49,21),
			// (0,49,41). The fourth call of each run reuses a third argument from the first block
			// (3, 6, 9 and so on).
			RegisterDifferentialFormat(1, 49, 22);
			RegisterDifferentialFormat(15, 7, 0);
			RegisterDifferentialFormat(2, 49, 24);
			RegisterDifferentialFormat(0, 49, 3);
			RegisterDifferentialFormat(0, 49, 23);
			RegisterDifferentialFormat(1, 49, 25);
			RegisterDifferentialFormat(15, 8, 0);
			RegisterDifferentialFormat(2, 49, 27);
			RegisterDifferentialFormat(0, 49, 6);
			RegisterDifferentialFormat(0, 49, 26);
			RegisterDifferentialFormat(1, 49, 28);
			RegisterDifferentialFormat(15, 9, 0);
			RegisterDifferentialFormat(2, 49, 30);
			RegisterDifferentialFormat(0, 49, 9);
			RegisterDifferentialFormat(0, 49, 29);
			RegisterDifferentialFormat(1, 49, 31);
			RegisterDifferentialFormat(15, 10, 0);
			// The third argument comes from the field fontsCount, read when this line executes,
			// while every other run of this block passes a literal here. This registration
			// therefore depends on that field having been set before the method runs.
			RegisterDifferentialFormat(2, 49, fontsCount);
			RegisterDifferentialFormat(0, 49, 12);
			RegisterDifferentialFormat(0, 49, 32);
			RegisterDifferentialFormat(1, 49, 34);
			RegisterDifferentialFormat(15, 11, 0);
			RegisterDifferentialFormat(2, 49, 36);
			RegisterDifferentialFormat(0, 49, 15);
			RegisterDifferentialFormat(0, 49, 35);
			RegisterDifferentialFormat(1, 49, 37);
			RegisterDifferentialFormat(15, 12, 0);
			RegisterDifferentialFormat(2, 49, 39);
			RegisterDifferentialFormat(0, 49, 18);
			RegisterDifferentialFormat(0, 49, 38);
			RegisterDifferentialFormat(1, 49, 40);
			RegisterDifferentialFormat(15, 13, 0);
			RegisterDifferentialFormat(2, 49, 42);
			RegisterDifferentialFormat(0, 49, 21);
			RegisterDifferentialFormat(0, 49, 41);
			// From (1,49,43) on, calls alternate between first argument 1 with odd third arguments
			// and first argument 2 with the following even one, second argument fixed at 49.
			// Example: (1,49,43), (2,49,44), (1,49,45), (2,49,46). This continues through
			// (2,49,56).
			RegisterDifferentialFormat(1, 49, 43);
			RegisterDifferentialFormat(2, 49, 44);
			RegisterDifferentialFormat(1, 49, 45);
			RegisterDifferentialFormat(2, 49, 46);
			RegisterDifferentialFormat(1, 49, 47);
			RegisterDifferentialFormat(2, 49, 48);
			RegisterDifferentialFormat(1, 49, 49);
			// The third argument is read from fillsCount at call time instead of being a literal,
			// so this call receives whatever value that field holds at that moment.
			RegisterDifferentialFormat(2, 49, fillsCount);
			RegisterDifferentialFormat(1, 49, 51);
			RegisterDifferentialFormat(2, 49, 52);
			RegisterDifferentialFormat(1, 49, 53);
			RegisterDifferentialFormat(2, 49, 54);
			RegisterDifferentialFormat(1, 49, 55);
			RegisterDifferentialFormat(2, 49, 56);
			RegisterDifferentialFormat(1, 49, 57);
			// (1,49,58) through (1,49,63): the first two arguments stay fixed while the third
			// rises by one per call, continuing from the (1,49,57) just above.
			RegisterDifferentialFormat(1, 49, 58);
			RegisterDifferentialFormat(1, 49, 59);
			RegisterDifferentialFormat(1, 49, 60);
			RegisterDifferentialFormat(1, 49, 61);
			RegisterDifferentialFormat(1, 49, 62);
			RegisterDifferentialFormat(1, 49, 63);
			// Seven runs of four, for k from 0 to 6: (1, k, 64), (15, 7+k, 65), (15, 7+k, 66), (0,
			// 14+k, 0). Only the second arguments change between runs. k = 0 gives the four lines
			// here, and k = 6 gives (1,6,64), (15,13,65), (15,13,66), (0,20,0).
			RegisterDifferentialFormat(1, 0, 64);
			RegisterDifferentialFormat(15, 7, 65);
			RegisterDifferentialFormat(15, 7, 66);
			RegisterDifferentialFormat(0, 14, 0);
			RegisterDifferentialFormat(1, 1, 64);
			RegisterDifferentialFormat(15, 8, 65);
			RegisterDifferentialFormat(15, 8, 66);
			RegisterDifferentialFormat(0, 15, 0);
			RegisterDifferentialFormat(1, 2, 64);
			RegisterDifferentialFormat(15, 9, 65);
			RegisterDifferentialFormat(15, 9, 66);
			RegisterDifferentialFormat(0, 16, 0);
			RegisterDifferentialFormat(1, 3, 64);
			RegisterDifferentialFormat(15, 10, 65);
			RegisterDifferentialFormat(15, 10, 66);
			RegisterDifferentialFormat(0, 17, 0);
			RegisterDifferentialFormat(1, 4, 64);
			RegisterDifferentialFormat(15, 11, 65);
			RegisterDifferentialFormat(15, 11, 66);
			RegisterDifferentialFormat(0, 18, 0);
			RegisterDifferentialFormat(1, 5, 64);
			RegisterDifferentialFormat(15, 12, 65);
			RegisterDifferentialFormat(15, 12, 66);
			RegisterDifferentialFormat(0, 19, 0);
			RegisterDifferentialFormat(1, 6, 64);
			RegisterDifferentialFormat(15, 13, 65);
			RegisterDifferentialFormat(15, 13, 66);
			RegisterDifferentialFormat(0, 20, 0);
			// (1,49,67), (15,7,44), (0,49,24) and (1,49,68) come first. Then third argument 44
			// repeats with first argument 15 while the second argument steps from 8 to 13,
			// completing the 7 to 13 range begun by (15,7,44).
			RegisterDifferentialFormat(1, 49, 67);
			RegisterDifferentialFormat(15, 7, 44);
			RegisterDifferentialFormat(0, 49, 24);
			RegisterDifferentialFormat(1, 49, 68);
			RegisterDifferentialFormat(15, 8, 44);
			RegisterDifferentialFormat(15, 9, 44);
			RegisterDifferentialFormat(15, 10, 44);
			RegisterDifferentialFormat(15, 11, 44);
			RegisterDifferentialFormat(15, 12, 44);
			RegisterDifferentialFormat(15, 13, 44);
			// Seven pairs, for k from 0 to 6: (1, k, 43+2k) then (2, 49, 69+k). The odd third
			// arguments 43 to 55 in the first call of each pair are the same values passed earlier
			// as (1, 49, 43+2k) in the alternating run. Here the second argument is k instead of
			// 49.
			RegisterDifferentialFormat(1, 0, 43);
			RegisterDifferentialFormat(2, 49, 69);
			RegisterDifferentialFormat(1, 1, 45);
			RegisterDifferentialFormat(2, 49, 70);
			RegisterDifferentialFormat(1, 2, 47);
			RegisterDifferentialFormat(2, 49, 71);
			RegisterDifferentialFormat(1, 3, 49);
			RegisterDifferentialFormat(2, 49, 72);
			RegisterDifferentialFormat(1, 4, 51);
			RegisterDifferentialFormat(2, 49, 73);
			RegisterDifferentialFormat(1, 5, 53);
			RegisterDifferentialFormat(2, 49, 74);
			RegisterDifferentialFormat(1, 6, 55);
			RegisterDifferentialFormat(2, 49, 75);
			// Six calls, (1,49,76) through (1,49,81), with the third argument rising by one each
			// time.
			RegisterDifferentialFormat(1, 49, 76);
			RegisterDifferentialFormat(1, 49, 77);
			RegisterDifferentialFormat(1, 49, 78);
			RegisterDifferentialFormat(1, 49, 79);
			RegisterDifferentialFormat(1, 49, 80);
			RegisterDifferentialFormat(1, 49, 81);
			// Seven runs built on first arguments 16 and 15. From (16,8,0) on, each run for k = 1
			// to 6 is (16, 7+k, 0), (15, 22+2k, 84), (15, 23+2k, 83), (15, 23+2k, 82), (0, 23+2k,
			// 0). k = 1 gives (16,8,0), (15,24,84), (15,25,83), (15,25,82), (0,25,0). This first
			// run differs: it opens with 21 rather than 7, inserts (15,7,85), and uses 23 then 22.
			RegisterDifferentialFormat(16, 21, 0);
			RegisterDifferentialFormat(15, 7, 85);
			RegisterDifferentialFormat(15, 23, 84);
			RegisterDifferentialFormat(15, 22, 83);
			RegisterDifferentialFormat(15, 22, 82);
			RegisterDifferentialFormat(0, 22, 0);
			RegisterDifferentialFormat(16, 8, 0);
			RegisterDifferentialFormat(15, 24, 84);
			RegisterDifferentialFormat(15, 25, 83);
			RegisterDifferentialFormat(15, 25, 82);
			RegisterDifferentialFormat(0, 25, 0);
			RegisterDifferentialFormat(16, 9, 0);
			RegisterDifferentialFormat(15, 26, 84);
			RegisterDifferentialFormat(15, 27, 83);
			RegisterDifferentialFormat(15, 27, 82);
			RegisterDifferentialFormat(0, 27, 0);
			RegisterDifferentialFormat(16, 10, 0);
			RegisterDifferentialFormat(15, 28, 84);
			RegisterDifferentialFormat(15, 29, 83);
			RegisterDifferentialFormat(15, 29, 82);
			RegisterDifferentialFormat(0, 29, 0);
			RegisterDifferentialFormat(16, 11, 0);
			RegisterDifferentialFormat(15, 30, 84);
			RegisterDifferentialFormat(15, 31, 83);
			RegisterDifferentialFormat(15, 31, 82);
			RegisterDifferentialFormat(0, 31, 0);
			RegisterDifferentialFormat(16, 12, 0);
			RegisterDifferentialFormat(15, 32, 84);
			// These three calls take their second argument from fontsCount, read at call time,
			// where the other runs of this block pass literals. All three follow that field's
			// current value.
			RegisterDifferentialFormat(15, fontsCount, 83);
			RegisterDifferentialFormat(15, fontsCount, 82);
			RegisterDifferentialFormat(0, fontsCount, 0);
			RegisterDifferentialFormat(16, 13, 0);
			RegisterDifferentialFormat(15, 34, 84);
			RegisterDifferentialFormat(15, 35, 83);
			RegisterDifferentialFormat(15, 35, 82);
			RegisterDifferentialFormat(0, 35, 0);
			// (16, 7, 0) is issued after all seven runs, not at the start of the first run, which
			// opened with (16, 21, 0) instead.
			RegisterDifferentialFormat(16, 7, 0);
			// Seven runs of seven. For k = 1 to 6 each run is (1, 49, 87+3k), (2, 49, 3k+1), (2,
			// 36, 3k+1), (0, 49, 3k+1), (16+k, 49, 0), (0, k, 88+3k), (0, k, 89+3k). k = 1 gives
			// (1,49,90), (2,49,4), (2,36,4), (0,49,4), (17,49,0), (0,1,91), (0,1,92). The opening
			// run here uses third arguments 86 to 89 and first argument 23. Its
			// zero-third-argument call comes before (0,49,87), not after.
			RegisterDifferentialFormat(1, 49, 86);
			RegisterDifferentialFormat(2, 49, 87);
			RegisterDifferentialFormat(2, 36, 87);
			RegisterDifferentialFormat(23, 49, 0);
			RegisterDifferentialFormat(0, 49, 87);
			RegisterDifferentialFormat(0, 0, 88);
			RegisterDifferentialFormat(0, 0, 89);
			RegisterDifferentialFormat(1, 49, 90);
			RegisterDifferentialFormat(2, 49, 4);
			RegisterDifferentialFormat(2, 36, 4);
			RegisterDifferentialFormat(0, 49, 4);
			RegisterDifferentialFormat(17, 49, 0);
			RegisterDifferentialFormat(0, 1, 91);
			RegisterDifferentialFormat(0, 1, 92);
			RegisterDifferentialFormat(1, 49, 93);
			RegisterDifferentialFormat(2, 49, 7);
			RegisterDifferentialFormat(2, 36, 7);
			RegisterDifferentialFormat(0, 49, 7);
			RegisterDifferentialFormat(18, 49, 0);
			RegisterDifferentialFormat(0, 2, 94);
			RegisterDifferentialFormat(0, 2, 95);
			RegisterDifferentialFormat(1, 49, 96);
			RegisterDifferentialFormat(2, 49, 10);
			RegisterDifferentialFormat(2, 36, 10);
			RegisterDifferentialFormat(0, 49, 10);
			RegisterDifferentialFormat(19, 49, 0);
			RegisterDifferentialFormat(0, 3, 97);
			RegisterDifferentialFormat(0, 3, 98);
			RegisterDifferentialFormat(1, 49, 99);
			RegisterDifferentialFormat(2, 49, 13);
			RegisterDifferentialFormat(2, 36, 13);
			RegisterDifferentialFormat(0, 49, 13);
			RegisterDifferentialFormat(20, 49, 0);
			RegisterDifferentialFormat(0, 4, 100);
			RegisterDifferentialFormat(0, 4, 101);
			RegisterDifferentialFormat(1, 49, 102);
			RegisterDifferentialFormat(2, 49, 16);
			RegisterDifferentialFormat(2, 36, 16);
			RegisterDifferentialFormat(0, 49, 16);
			RegisterDifferentialFormat(21, 49, 0);
			RegisterDifferentialFormat(0, 5, 103);
			RegisterDifferentialFormat(0, 5, 104);
			RegisterDifferentialFormat(1, 49, 105);
			RegisterDifferentialFormat(2, 49, 19);
			RegisterDifferentialFormat(2, 36, 19);
			RegisterDifferentialFormat(0, 49, 19);
			RegisterDifferentialFormat(22, 49, 0);
			RegisterDifferentialFormat(0, 6, 106);
			RegisterDifferentialFormat(0, 6, 107);
			// The opening run, up to (0,49,110), has eight calls. The six runs after it have nine
			// calls each and open with (2k+1, 49, 87+3k). So k = 1 begins with (3,49,90), the
			// third argument passed with first argument 1 in the previous block.
			RegisterDifferentialFormat(2, 49, 108);
			RegisterDifferentialFormat(2, 49, 109);
			RegisterDifferentialFormat(0, 49, 111);
			RegisterDifferentialFormat(0, 49, 112);
			RegisterDifferentialFormat(2, 0, 88);
			RegisterDifferentialFormat(2, 0, 118);
			RegisterDifferentialFormat(0, 49, 113);
			RegisterDifferentialFormat(0, 49, 110);
			// Run k = 1: (3,49,90), (2,49,114), (2,49,115), (0,49,117), (0,49,25), (2,1,91),
			// (2,1,118), (0,49,116), (0,49,119). The fifth call follows (0, 49, 22+3k), giving 25,
			// 28 and so on up to 40 by k = 6.
			RegisterDifferentialFormat(3, 49, 90);
			RegisterDifferentialFormat(2, 49, 114);
			RegisterDifferentialFormat(2, 49, 115);
			RegisterDifferentialFormat(0, 49, 117);
			RegisterDifferentialFormat(0, 49, 25);
			// (2, k, 88+3k) followed by (2, k, 118). The first reuses the third argument already
			// passed as (0, k, 88+3k) in the previous block. Every run here ends this pair with
			// 118, including the opening run through (2,0,88) and (2,0,118).
			RegisterDifferentialFormat(2, 1, 91);
			RegisterDifferentialFormat(2, 1, 118);
			RegisterDifferentialFormat(0, 49, 116);
			RegisterDifferentialFormat(0, 49, 119);
			RegisterDifferentialFormat(5, 49, 93);
			RegisterDifferentialFormat(2, 49, 120);
			RegisterDifferentialFormat(2, 49, 121);
			RegisterDifferentialFormat(0, 49, 123);
			RegisterDifferentialFormat(0, 49, 28);
			RegisterDifferentialFormat(2, 2, 94);
			RegisterDifferentialFormat(2, 2, 118);
			RegisterDifferentialFormat(0, 49, 122);
			RegisterDifferentialFormat(0, 49, 124);
			RegisterDifferentialFormat(7, 49, 96);
			RegisterDifferentialFormat(2, 49, 125);
			RegisterDifferentialFormat(2, 49, 126);
			RegisterDifferentialFormat(0, 49, 128);
			RegisterDifferentialFormat(0, 49, 31);
			RegisterDifferentialFormat(2, 3, 97);
			RegisterDifferentialFormat(2, 3, 118);
			RegisterDifferentialFormat(0, 49, 127);
			RegisterDifferentialFormat(0, 49, 129);
			RegisterDifferentialFormat(9, 49, 99);
			RegisterDifferentialFormat(2, 49, 130);
			RegisterDifferentialFormat(2, 49, 131);
			RegisterDifferentialFormat(0, 49, 133);
			RegisterDifferentialFormat(0, 49, 34);
			RegisterDifferentialFormat(2, 4, 100);
			RegisterDifferentialFormat(2, 4, 118);
			RegisterDifferentialFormat(0, 49, 132);
			RegisterDifferentialFormat(0, 49, 134);
			RegisterDifferentialFormat(11, 49, 102);
			RegisterDifferentialFormat(2, 49, 135);
			RegisterDifferentialFormat(2, 49, 136);
			RegisterDifferentialFormat(0, 49, 138);
			RegisterDifferentialFormat(0, 49, 37);
			RegisterDifferentialFormat(2, 5, 103);
			RegisterDifferentialFormat(2, 5, 118);
			RegisterDifferentialFormat(0, 49, 137);
			RegisterDifferentialFormat(0, 49, 139);
			RegisterDifferentialFormat(13, 49, 105);
			RegisterDifferentialFormat(2, 49, 140);
			RegisterDifferentialFormat(2, 49, 141);
			RegisterDifferentialFormat(0, 49, 143);
			RegisterDifferentialFormat(0, 49, 40);
			RegisterDifferentialFormat(2, 6, 106);
			RegisterDifferentialFormat(2, 6, 118);
			RegisterDifferentialFormat(0, 49, 142);
			RegisterDifferentialFormat(0, 49, 144);
			// (2,0,145), (2,0,113), (0,0,146), (2,49,145), (0,0,145). Then come six runs of four
			// for k = 1 to 6: (2, k, 145+2k), (2, k, 146+2k), (2, 49, 145+2k), (0, k, 145+2k). k =
			// 1 gives (2,1,147), (2,1,148), (2,49,147), (0,1,147), and k = 6 ends with (0,6,157).
			RegisterDifferentialFormat(2, 0, 145);
			RegisterDifferentialFormat(2, 0, 113);
			RegisterDifferentialFormat(0, 0, 146);
			RegisterDifferentialFormat(2, 49, 145);
			RegisterDifferentialFormat(0, 0, 145);
			RegisterDifferentialFormat(2, 1, 147);
			RegisterDifferentialFormat(2, 1, 148);
			RegisterDifferentialFormat(2, 49, 147);
			RegisterDifferentialFormat(0, 1, 147);
			RegisterDifferentialFormat(2, 2, 149);
			RegisterDifferentialFormat(2, 2, 150);
			RegisterDifferentialFormat(2, 49, 149);
			RegisterDifferentialFormat(0, 2, 149);
			RegisterDifferentialFormat(2, 3, 151);
			RegisterDifferentialFormat(2, 3, 152);
			RegisterDifferentialFormat(2, 49, 151);
			RegisterDifferentialFormat(0, 3, 151);
			RegisterDifferentialFormat(2, 4, 153);
			RegisterDifferentialFormat(2, 4, 154);
			RegisterDifferentialFormat(2, 49, 153);
			RegisterDifferentialFormat(0, 4, 153);
			RegisterDifferentialFormat(2, 5, 155);
			RegisterDifferentialFormat(2, 5, 156);
			RegisterDifferentialFormat(2, 49, 155);
			RegisterDifferentialFormat(0, 5, 155);
			RegisterDifferentialFormat(2, 6, 157);
			RegisterDifferentialFormat(2, 6, 158);
			RegisterDifferentialFormat(2, 49, 157);
			RegisterDifferentialFormat(0, 6, 157);
			// (1,49,159), (2,49,160), (2,49,161), (0,0,87), (2,49,162). Then come six runs of five
			// for k = 1 to 6: (2k+1, 49, 162+k), (2k+1, 49, 3k+2), (2k+1, 49, 3k+3), (2k+1, 49,
			// 0), (0, k, 87). The middle third arguments, such as 5 and 6 when k = 1, match the
			// first block of the method. There they were paired with first argument 2k+2.
			RegisterDifferentialFormat(1, 49, 159);
			RegisterDifferentialFormat(2, 49, 160);
			RegisterDifferentialFormat(2, 49, 161);
			RegisterDifferentialFormat(0, 0, 87);
			RegisterDifferentialFormat(2, 49, 162);
			RegisterDifferentialFormat(3, 49, 163);
			RegisterDifferentialFormat(3, 49, 5);
			RegisterDifferentialFormat(3, 49, 6);
			RegisterDifferentialFormat(3, 49, 0);
			RegisterDifferentialFormat(0, 1, 87);
			RegisterDifferentialFormat(5, 49, 164);
			RegisterDifferentialFormat(5, 49, 8);
			RegisterDifferentialFormat(5, 49, 9);
			RegisterDifferentialFormat(5, 49, 0);
			RegisterDifferentialFormat(0, 2, 87);
			RegisterDifferentialFormat(7, 49, 165);
			RegisterDifferentialFormat(7, 49, 11);
			RegisterDifferentialFormat(7, 49, 12);
			RegisterDifferentialFormat(7, 49, 0);
			RegisterDifferentialFormat(0, 3, 87);
			RegisterDifferentialFormat(9, 49, 166);
			RegisterDifferentialFormat(9, 49, 14);
			RegisterDifferentialFormat(9, 49, 15);
			RegisterDifferentialFormat(9, 49, 0);
			RegisterDifferentialFormat(0, 4, 87);
			RegisterDifferentialFormat(11, 49, 167);
			RegisterDifferentialFormat(11, 49, 17);
			RegisterDifferentialFormat(11, 49, 18);
			RegisterDifferentialFormat(11, 49, 0);
			RegisterDifferentialFormat(0, 5, 87);
			RegisterDifferentialFormat(13, 49, 168);
			RegisterDifferentialFormat(13, 49, 20);
			RegisterDifferentialFormat(13, 49, 21);
			RegisterDifferentialFormat(13, 49, 0);
			RegisterDifferentialFormat(0, 6, 87);
			// Opening run of eleven calls: (16,37,169), then three calls with second argument 49
			// and third arguments 170 to 172. After those come (15,14,0), (15,49,0), (2,0,0),
			// (0,49,173), (16,14,174), (0,0,173) and (0,49,175).
			RegisterDifferentialFormat(16, 37, 169);
			RegisterDifferentialFormat(2, 49, 170);
			RegisterDifferentialFormat(0, 49, 171);
			RegisterDifferentialFormat(0, 49, 172);
			RegisterDifferentialFormat(15, 14, 0);
			RegisterDifferentialFormat(15, 49, 0);
			RegisterDifferentialFormat(2, 0, 0);
			RegisterDifferentialFormat(0, 49, 173);
			RegisterDifferentialFormat(16, 14, 174);
			RegisterDifferentialFormat(0, 0, 173);
			RegisterDifferentialFormat(0, 49, 175);
			// Six runs of nine for k = 1 to 6, with n = 169+7k: (16, 23+2k, n), (2, 49, n+1), (0,
			// 49, n+2), (0, 49, n+3), (15, 37+k, 0), (0, 49, n+4), (16, 37+k, n+5), (0, k, 3k+2),
			// (0, 49, n+6). k = 1 gives n = 176 and the nine lines here, ending with (0,49,182). k
			// = 6 gives n = 211.
			RegisterDifferentialFormat(16, 25, 176);
			RegisterDifferentialFormat(2, 49, 177);
			RegisterDifferentialFormat(0, 49, 178);
			RegisterDifferentialFormat(0, 49, 179);
			RegisterDifferentialFormat(15, 38, 0);
			RegisterDifferentialFormat(0, 49, 180);
			RegisterDifferentialFormat(16, 38, 181);
			RegisterDifferentialFormat(0, 1, 5);
			RegisterDifferentialFormat(0, 49, 182);
			RegisterDifferentialFormat(16, 27, 183);
			RegisterDifferentialFormat(2, 49, 184);
			RegisterDifferentialFormat(0, 49, 185);
			RegisterDifferentialFormat(0, 49, 186);
			RegisterDifferentialFormat(15, 39, 0);
			RegisterDifferentialFormat(0, 49, 187);
			RegisterDifferentialFormat(16, 39, 188);
			RegisterDifferentialFormat(0, 2, 8);
			RegisterDifferentialFormat(0, 49, 189);
			RegisterDifferentialFormat(16, 29, 190);
			RegisterDifferentialFormat(2, 49, 191);
			RegisterDifferentialFormat(0, 49, 192);
			RegisterDifferentialFormat(0, 49, 193);
			RegisterDifferentialFormat(15, 40, 0);
			RegisterDifferentialFormat(0, 49, 194);
			RegisterDifferentialFormat(16, 40, 195);
			RegisterDifferentialFormat(0, 3, 11);
			RegisterDifferentialFormat(0, 49, 196);
			RegisterDifferentialFormat(16, 31, 197);
			RegisterDifferentialFormat(2, 49, 198);
			RegisterDifferentialFormat(0, 49, 199);
			RegisterDifferentialFormat(0, 49, 200);
			RegisterDifferentialFormat(15, 41, 0);
			RegisterDifferentialFormat(0, 49, 201);
			RegisterDifferentialFormat(16, 41, 202);
			RegisterDifferentialFormat(0, 4, 14);
			RegisterDifferentialFormat(0, 49, 203);
			// The second argument is read from fontsCount at call time, while the other runs of
			// this block pass a literal at this point.
			RegisterDifferentialFormat(16, fontsCount, 204);
			RegisterDifferentialFormat(2, 49, 205);
			RegisterDifferentialFormat(0, 49, 206);
			RegisterDifferentialFormat(0, 49, 207);
			RegisterDifferentialFormat(15, 42, 0);
			RegisterDifferentialFormat(0, 49, 208);
			RegisterDifferentialFormat(16, 42, 209);
			RegisterDifferentialFormat(0, 5, 17);
			RegisterDifferentialFormat(0, 49, 210);
			RegisterDifferentialFormat(16, 35, 211);
			RegisterDifferentialFormat(2, 49, 212);
			RegisterDifferentialFormat(0, 49, 213);
			RegisterDifferentialFormat(0, 49, 214);
			RegisterDifferentialFormat(15, 43, 0);
			RegisterDifferentialFormat(0, 49, 215);
			RegisterDifferentialFormat(16, 43, 216);
			RegisterDifferentialFormat(0, 6, 20);
			RegisterDifferentialFormat(0, 49, 217);
			// After (1,49,0), the first run is (15,37,218), (2,49,219), (0,49,220), (0,49,221),
			// (2,49,222), (2,44,0). Then come six runs of seven for k = 1 to 6: (15, 7+k, 218+5k),
			// (2, 49, 219+5k), (0, 49, 220+5k), (0, 49, 221+5k), (2, 49, 222+5k), (2, 14+k, 0),
			// (2, k, 0). k = 1 starts at (15,8,223).
			RegisterDifferentialFormat(1, 49, 0);
			RegisterDifferentialFormat(15, 37, 218);
			RegisterDifferentialFormat(2, 49, 219);
			RegisterDifferentialFormat(0, 49, 220);
			RegisterDifferentialFormat(0, 49, 221);
			RegisterDifferentialFormat(2, 49, 222);
			RegisterDifferentialFormat(2, 44, 0);
			RegisterDifferentialFormat(15, 8, 223);
			RegisterDifferentialFormat(2, 49, 224);
			RegisterDifferentialFormat(0, 49, 225);
			RegisterDifferentialFormat(0, 49, 226);
			RegisterDifferentialFormat(2, 49, 227);
			RegisterDifferentialFormat(2, 15, 0);
			RegisterDifferentialFormat(2, 1, 0);
			RegisterDifferentialFormat(15, 9, 228);
			RegisterDifferentialFormat(2, 49, 229);
			RegisterDifferentialFormat(0, 49, 230);
			RegisterDifferentialFormat(0, 49, 231);
			RegisterDifferentialFormat(2, 49, 232);
			RegisterDifferentialFormat(2, 16, 0);
			RegisterDifferentialFormat(2, 2, 0);
			RegisterDifferentialFormat(15, 10, 233);
			RegisterDifferentialFormat(2, 49, 234);
			RegisterDifferentialFormat(0, 49, 235);
			RegisterDifferentialFormat(0, 49, 236);
			RegisterDifferentialFormat(2, 49, 237);
			RegisterDifferentialFormat(2, 17, 0);
			RegisterDifferentialFormat(2, 3, 0);
			RegisterDifferentialFormat(15, 11, 238);
			RegisterDifferentialFormat(2, 49, 239);
			RegisterDifferentialFormat(0, 49, 240);
			RegisterDifferentialFormat(0, 49, 241);
			RegisterDifferentialFormat(2, 49, 242);
			RegisterDifferentialFormat(2, 18, 0);
			RegisterDifferentialFormat(2, 4, 0);
			RegisterDifferentialFormat(15, 12, 243);
			RegisterDifferentialFormat(2, 49, 244);
			RegisterDifferentialFormat(0, 49, 245);
			RegisterDifferentialFormat(0, 49, 246);
			RegisterDifferentialFormat(2, 49, 247);
			RegisterDifferentialFormat(2, 19, 0);
			RegisterDifferentialFormat(2, 5, 0);
			RegisterDifferentialFormat(15, 13, 248);
			RegisterDifferentialFormat(2, 49, 249);
			RegisterDifferentialFormat(0, 49, 250);
			RegisterDifferentialFormat(0, 49, 251);
			RegisterDifferentialFormat(2, 49, 252);
			RegisterDifferentialFormat(2, 20, 0);
			RegisterDifferentialFormat(2, 6, 0);
			// (1,45,253), (0,0,254), (1,44,255), (2,49,256), (0,49,1). Then come six runs of four
			// for k = 1 to 6: (1, k, 254+3k), (0, k, 255+3k), (1, 14+k, 256+3k), (2, 49, 173+7k).
			// The last call reuses the n+4 values 180, 187 and so on up to 215 from the block
			// opened by (16,25,176).
			RegisterDifferentialFormat(1, 45, 253);
			RegisterDifferentialFormat(0, 0, 254);
			RegisterDifferentialFormat(1, 44, 255);
			RegisterDifferentialFormat(2, 49, 256);
			RegisterDifferentialFormat(0, 49, 1);
			RegisterDifferentialFormat(1, 1, 257);
			RegisterDifferentialFormat(0, 1, 258);
			RegisterDifferentialFormat(1, 15, 259);
			RegisterDifferentialFormat(2, 49, 180);
			RegisterDifferentialFormat(1, 2, 260);
			RegisterDifferentialFormat(0, 2, 261);
			RegisterDifferentialFormat(1, 16, 262);
			RegisterDifferentialFormat(2, 49, 187);
			RegisterDifferentialFormat(1, 3, 263);
			RegisterDifferentialFormat(0, 3, 264);
			RegisterDifferentialFormat(1, 17, 265);
			RegisterDifferentialFormat(2, 49, 194);
			RegisterDifferentialFormat(1, 4, 266);
			RegisterDifferentialFormat(0, 4, 267);
			RegisterDifferentialFormat(1, 18, 268);
			RegisterDifferentialFormat(2, 49, 201);
			RegisterDifferentialFormat(1, 5, 269);
			RegisterDifferentialFormat(0, 5, 270);
			RegisterDifferentialFormat(1, 19, 271);
			RegisterDifferentialFormat(2, 49, 208);
			RegisterDifferentialFormat(1, 6, 272);
			RegisterDifferentialFormat(0, 6, 273);
			RegisterDifferentialFormat(1, 20, 274);
			RegisterDifferentialFormat(2, 49, 215);
			// (24,0,275), (23,49,118), (23,44,0), (0,44,0). Then come six runs of three for k = 1
			// to 6: (2k+1, k, 275), (2k+2, 49, 118), (2k+2, 14+k, 0). k = 1 gives (3,1,275),
			// (4,49,118), (4,15,0), and k = 6 gives (13,6,275), (14,49,118), (14,20,0).
			RegisterDifferentialFormat(24, 0, 275);
			RegisterDifferentialFormat(23, 49, 118);
			RegisterDifferentialFormat(23, 44, 0);
			RegisterDifferentialFormat(0, 44, 0);
			RegisterDifferentialFormat(3, 1, 275);
			RegisterDifferentialFormat(4, 49, 118);
			RegisterDifferentialFormat(4, 15, 0);
			RegisterDifferentialFormat(5, 2, 275);
			RegisterDifferentialFormat(6, 49, 118);
			RegisterDifferentialFormat(6, 16, 0);
			RegisterDifferentialFormat(7, 3, 275);
			RegisterDifferentialFormat(8, 49, 118);
			RegisterDifferentialFormat(8, 17, 0);
			RegisterDifferentialFormat(9, 4, 275);
			RegisterDifferentialFormat(10, 49, 118);
			RegisterDifferentialFormat(10, 18, 0);
			RegisterDifferentialFormat(11, 5, 275);
			RegisterDifferentialFormat(12, 49, 118);
			RegisterDifferentialFormat(12, 19, 0);
			RegisterDifferentialFormat(13, 6, 275);
			RegisterDifferentialFormat(14, 49, 118);
			RegisterDifferentialFormat(14, 20, 0);
			// (1,44,86), (15,37,276), (15,37,0), (0,49,277), (15,37,169). Then come six runs of
			// nine for k = 1 to 6, with m = 273+5k: (1, 14+k, 87+3k), (15, 22+2k, m), (15, 22+2k,
			// 0), (0, 37+k, 0), (0, 49, m+1), (2, 49, m+2), (2, k, m+3), (15, 22+2k, m+4), (16,
			// 22+2k, m+4). k = 1 gives m = 278.
			RegisterDifferentialFormat(1, 44, 86);
			RegisterDifferentialFormat(15, 37, 276);
			RegisterDifferentialFormat(15, 37, 0);
			RegisterDifferentialFormat(0, 49, 277);
			RegisterDifferentialFormat(15, 37, 169);
			RegisterDifferentialFormat(1, 15, 90);
			RegisterDifferentialFormat(15, 24, 278);
			RegisterDifferentialFormat(15, 24, 0);
			RegisterDifferentialFormat(0, 38, 0);
			RegisterDifferentialFormat(0, 49, 279);
			RegisterDifferentialFormat(2, 49, 280);
			RegisterDifferentialFormat(2, 1, 281);
			// The last two calls of each run share their second and third arguments and differ
			// only in the first argument, 15 versus 16.
			RegisterDifferentialFormat(15, 24, 282);
			RegisterDifferentialFormat(16, 24, 282);
			RegisterDifferentialFormat(1, 16, 93);
			RegisterDifferentialFormat(15, 26, 283);
			RegisterDifferentialFormat(15, 26, 0);
			RegisterDifferentialFormat(0, 39, 0);
			RegisterDifferentialFormat(0, 49, 284);
			RegisterDifferentialFormat(2, 49, 285);
			RegisterDifferentialFormat(2, 2, 286);
			RegisterDifferentialFormat(15, 26, 287);
			RegisterDifferentialFormat(16, 26, 287);
			RegisterDifferentialFormat(1, 17, 96);
			RegisterDifferentialFormat(15, 28, 288);
			RegisterDifferentialFormat(15, 28, 0);
			RegisterDifferentialFormat(0, 40, 0);
			RegisterDifferentialFormat(0, 49, 289);
			RegisterDifferentialFormat(2, 49, 290);
			RegisterDifferentialFormat(2, 3, 291);
			RegisterDifferentialFormat(15, 28, 292);
			RegisterDifferentialFormat(16, 28, 292);
			RegisterDifferentialFormat(1, 18, 99);
			RegisterDifferentialFormat(15, 30, 293);
			RegisterDifferentialFormat(15, 30, 0);
			RegisterDifferentialFormat(0, 41, 0);
			RegisterDifferentialFormat(0, 49, 294);
			RegisterDifferentialFormat(2, 49, 295);
			RegisterDifferentialFormat(2, 4, 296);
			RegisterDifferentialFormat(15, 30, 297);
			RegisterDifferentialFormat(16, 30, 297);
			RegisterDifferentialFormat(1, 19, 102);
			RegisterDifferentialFormat(15, 32, 298);
			RegisterDifferentialFormat(15, 32, 0);
			RegisterDifferentialFormat(0, 42, 0);
			RegisterDifferentialFormat(0, 49, 299);
			RegisterDifferentialFormat(2, 49, 300);
			RegisterDifferentialFormat(2, 5, 301);
			RegisterDifferentialFormat(15, 32, 302);
			RegisterDifferentialFormat(16, 32, 302);
			RegisterDifferentialFormat(1, 20, 105);
			RegisterDifferentialFormat(15, 34, 303);
			RegisterDifferentialFormat(15, 34, 0);
			RegisterDifferentialFormat(0, 43, 0);
			RegisterDifferentialFormat(0, 49, 304);
			RegisterDifferentialFormat(2, 49, 305);
			RegisterDifferentialFormat(2, 6, 306);
			RegisterDifferentialFormat(15, 34, 307);
			RegisterDifferentialFormat(16, 34, 307);
			// (1,0,109), (15,22,0), (0,49,254), (0,49,308), (2,22,0), (0,49,309), (2,44,310),
			// (0,49,311), (0,49,312). Then come six runs of four for k = 1 to 6: (1, k, 109), (0,
			// 49, 88+3k), (0, 49, 311+2k), (2, 14+k, 312+2k). k = 1 gives (1,1,109), (0,49,91),
			// (0,49,313), (2,15,314).
			RegisterDifferentialFormat(1, 0, 109);
			RegisterDifferentialFormat(15, 22, 0);
			RegisterDifferentialFormat(0, 49, 254);
			RegisterDifferentialFormat(0, 49, 308);
			RegisterDifferentialFormat(2, 22, 0);
			RegisterDifferentialFormat(0, 49, 309);
			RegisterDifferentialFormat(2, 44, 310);
			RegisterDifferentialFormat(0, 49, 311);
			RegisterDifferentialFormat(0, 49, 312);
			RegisterDifferentialFormat(1, 1, 109);
			RegisterDifferentialFormat(0, 49, 91);
			RegisterDifferentialFormat(0, 49, 313);
			RegisterDifferentialFormat(2, 15, 314);
			RegisterDifferentialFormat(1, 2, 109);
			RegisterDifferentialFormat(0, 49, 94);
			RegisterDifferentialFormat(0, 49, 315);
			RegisterDifferentialFormat(2, 16, 316);
			RegisterDifferentialFormat(1, 3, 109);
			RegisterDifferentialFormat(0, 49, 97);
			RegisterDifferentialFormat(0, 49, 317);
			RegisterDifferentialFormat(2, 17, 318);
			RegisterDifferentialFormat(1, 4, 109);
			RegisterDifferentialFormat(0, 49, 100);
			RegisterDifferentialFormat(0, 49, 319);
			RegisterDifferentialFormat(2, 18, 320);
			RegisterDifferentialFormat(1, 5, 109);
			RegisterDifferentialFormat(0, 49, 103);
			RegisterDifferentialFormat(0, 49, 321);
			RegisterDifferentialFormat(2, 19, 322);
			RegisterDifferentialFormat(1, 6, 109);
			RegisterDifferentialFormat(0, 49, 106);
			RegisterDifferentialFormat(0, 49, 323);
			RegisterDifferentialFormat(2, 20, 324);
			// (25,47,0), (0,49,88), (0,49,146), (0,37,111), (0,49,145), (15,37,280). Then come six
			// runs of five for k = 1 to 6: (25+k, 7+k, 0), (0, 49, 276+5k), (0, 23+2k, 324+k), (0,
			// 49, 145+2k), (15, 23+2k, 0). The second and fourth third arguments reuse values 281
			// to 306 and 147 to 157 from earlier blocks.
			RegisterDifferentialFormat(25, 47, 0);
			RegisterDifferentialFormat(0, 49, 88);
			RegisterDifferentialFormat(0, 49, 146);
			RegisterDifferentialFormat(0, 37, 111);
			RegisterDifferentialFormat(0, 49, 145);
			RegisterDifferentialFormat(15, 37, 280);
			RegisterDifferentialFormat(26, 8, 0);
			RegisterDifferentialFormat(0, 49, 281);
			RegisterDifferentialFormat(0, 25, 325);
			RegisterDifferentialFormat(0, 49, 147);
			RegisterDifferentialFormat(15, 25, 0);
			RegisterDifferentialFormat(27, 9, 0);
			RegisterDifferentialFormat(0, 49, 286);
			RegisterDifferentialFormat(0, 27, 326);
			RegisterDifferentialFormat(0, 49, 149);
			RegisterDifferentialFormat(15, 27, 0);
			RegisterDifferentialFormat(28, 10, 0);
			RegisterDifferentialFormat(0, 49, 291);
			RegisterDifferentialFormat(0, 29, 327);
			RegisterDifferentialFormat(0, 49, 151);
			RegisterDifferentialFormat(15, 29, 0);
			RegisterDifferentialFormat(29, 11, 0);
			RegisterDifferentialFormat(0, 49, 296);
			RegisterDifferentialFormat(0, 31, 328);
			RegisterDifferentialFormat(0, 49, 153);
			RegisterDifferentialFormat(15, 31, 0);
			RegisterDifferentialFormat(30, 12, 0);
			RegisterDifferentialFormat(0, 49, 301);
			// The second argument is read from fontsCount here and two lines below, while the
			// other runs of this block pass literals.
			RegisterDifferentialFormat(0, fontsCount, 329);
			RegisterDifferentialFormat(0, 49, 155);
			RegisterDifferentialFormat(15, fontsCount, 0);
			RegisterDifferentialFormat(31, 13, 0);
			RegisterDifferentialFormat(0, 49, 306);
			RegisterDifferentialFormat(0, 35, 330);
			RegisterDifferentialFormat(0, 49, 157);
			RegisterDifferentialFormat(15, 35, 0);
			// (25,48,275), (0,37,85), (15,49,84), (0,37,0), (0,47,0), (32,49,0). Then come six
			// runs of three for k = 1 to 6: (25+k, 7+k, 275), (0, 23+2k, 85), (25+k, 49, 0). k = 1
			// gives (26,8,275), (0,25,85), (26,49,0), and k = 6 gives (31,13,275), (0,35,85),
			// (31,49,0).
			RegisterDifferentialFormat(25, 48, 275);
			RegisterDifferentialFormat(0, 37, 85);
			RegisterDifferentialFormat(15, 49, 84);
			RegisterDifferentialFormat(0, 37, 0);
			RegisterDifferentialFormat(0, 47, 0);
			RegisterDifferentialFormat(32, 49, 0);
			RegisterDifferentialFormat(26, 8, 275);
			RegisterDifferentialFormat(0, 25, 85);
			RegisterDifferentialFormat(26, 49, 0);
			RegisterDifferentialFormat(27, 9, 275);
			RegisterDifferentialFormat(0, 27, 85);
			RegisterDifferentialFormat(27, 49, 0);
			RegisterDifferentialFormat(28, 10, 275);
			RegisterDifferentialFormat(0, 29, 85);
			RegisterDifferentialFormat(28, 49, 0);
			RegisterDifferentialFormat(29, 11, 275);
			RegisterDifferentialFormat(0, 31, 85);
			RegisterDifferentialFormat(29, 49, 0);
			RegisterDifferentialFormat(30, 12, 275);
			// The second argument is read from fontsCount at call time. Only the (31, …) run
			// follows, and after it the method returns without any result or status of its own.
			RegisterDifferentialFormat(0, fontsCount, 85);
			RegisterDifferentialFormat(30, 49, 0);
			RegisterDifferentialFormat(31, 13, 275);
			RegisterDifferentialFormat(0, 35, 85);
			RegisterDifferentialFormat(31, 49, 0);
		}
	}
	#endregion
}
