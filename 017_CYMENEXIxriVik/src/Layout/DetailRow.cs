/*
 * Holds a row's character boxes in display order and offers a copy sorted by model position.
 */
using System;
namespace CYMENEX.IxriVik.Layout {
	#region DetailRow
	public class DetailRow {
		readonly CharacterBoxCollection characters;
		CharacterBoxCollection charactersLogicalOrder;
		readonly Row row;
		public DetailRow()
			: this((Row)null) {
		}
		public DetailRow(Row row) {
			this.characters = new CharacterBoxCollection();
			this.row = row;
		}
		#region Properties
		public CharacterBoxCollection Characters { get { return characters; } }
		public Row Row { get { return row; } }
		/// <summary>
		/// Built and sorted by StartPos on first access and then cached, so characters added
		/// afterwards do not appear in it.
		/// </summary>
		public CharacterBoxCollection CharactersLogicalOrder {
			get {
				if (charactersLogicalOrder == null) {
					charactersLogicalOrder = new CharacterBoxCollection(characters);
					charactersLogicalOrder.Sort(delegate (CharacterBox x, CharacterBox y) {
						return x.StartPos.CompareTo(y.StartPos);
					});
				}
				return charactersLogicalOrder;
			}
		}
		#endregion
	}
	#endregion
}
