/*
 * Decides which numbering list each imported HTML list item uses, across nine levels. It reuses
 * the last abstract numbering list and adds new numbering lists with override levels only when an
 * item's format or start differs from a level that has already served items. BeginImportList
 * points every level at the newest numbering list, and ImportListItem relies on those indexes
 * being set. StartNewListLevel may redefine a level, and EndImportList clears the per-level state
 * for the next list. usedAbstractLevels tells whether a level of the last abstract list can still
 * be rewritten in place.
 */
#region Using Directives
using CYMENEX.Office.NumberConverters;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Model;
using System.Collections;
using System.Globalization;
#endregion
namespace CYMENEX.IxriVik.Import.Html {
	public class HtmlNumberingListImportHelper {
		#region Static members
		/// <summary>
		/// Sizes both per-level arrays, so valid level indexes are 0 through 8.
		/// </summary>
		const int levelCount = 9;
		#endregion
		readonly DocumentModel documentModel;
		readonly HtmlImporter importer;
		/// <summary>
		/// A bit is set once the matching level of the last abstract numbering list has produced an
		/// item. All bits are cleared by EndImportList.
		/// </summary>
		readonly BitArray usedAbstractLevels;
		/// <summary>
		/// Holds the numbering list each level currently resolves to. It holds ListIndexNotSetted
		/// outside BeginImportList/EndImportList.
		/// </summary>
		readonly NumberingListIndex[] baseNumberingListIndexes;
		#region Public contructor
		public HtmlNumberingListImportHelper(DocumentModel documentModel, HtmlImporter importer) {
			this.documentModel = documentModel;
			this.importer = importer;
			usedAbstractLevels = new BitArray(levelCount, false);
			baseNumberingListIndexes = new NumberingListIndex[levelCount];
			for (int i = 0; i < levelCount; i++)
				baseNumberingListIndexes[i] = NumberingListIndex.ListIndexNotSetted;
		}
		#endregion
		public void BeginImportList() {
			// Takes the last numbering list in the document. For example, with 3 lists, all nine
			// levels get index 2.
			NumberingListIndex index = new NumberingListIndex(documentModel.NumberingLists.Count - 1);
			for (int i = 0; i < levelCount; i++)
				baseNumberingListIndexes[i] = index;
		}
		public void StartNewListLevel() {
			int levelIndex = importer.Position.LevelIndex;
			// Copies the level at the position's level index from the last abstract list and
			// applies the position's list level properties. It then lets SetNewBaseLevel decide
			// whether anything changes.
			ListLevel oldBaseLevel = documentModel.AbstractNumberingLists.Last.Levels[levelIndex];
			ListLevel newLevel = new ListLevel(documentModel);
			newLevel.CopyFrom(oldBaseLevel);
			newLevel = importer.Position.ListLevelProperties.ApplayPropertiesToListLevel(newLevel);
			SetNewBaseLevel(levelIndex, oldBaseLevel, newLevel);
		}
		public void EndImportList() {
			usedAbstractLevels.SetAll(false);
			for (int i = 0; i < levelCount; i++)
				baseNumberingListIndexes[i] = NumberingListIndex.ListIndexNotSetted;
		}
		#region ImportListItem
		public NumberingListIndex ImportListItem(int levelIndex) {
			// When the document needs no multilevel numbering, every item takes the last numbering
			// list and no per-level state changes.
			if (!DocumentFormatsHelper.ShouldInsertMultiLevelNumbering(documentModel))
				return new NumberingListIndex(documentModel.NumberingLists.Count - 1);
			IListLevel baseLevel = GetBaseLevel(levelIndex);
			ListLevel newLevel = CreateNewLevel(baseLevel);
			// There are three cases. An unchanged level reuses the base index. A changed, unused
			// level is rewritten in place. A changed level that already served items gets a new
			// numbering list, which becomes the base for later items at that level. For example, a
			// second item at level 0 with a different start takes the third branch.
			if (AreLevelsEqual(baseLevel, newLevel)) {
				usedAbstractLevels[levelIndex] = true;
				SetDisplayFormatString(baseLevel);
				return baseNumberingListIndexes[levelIndex];
			}
			else if (!usedAbstractLevels[levelIndex]) {
				usedAbstractLevels[levelIndex] = true;
				RedefineLevel(levelIndex, newLevel);
				return baseNumberingListIndexes[levelIndex];
			}
			else {
				NumberingListIndex newNumberingListIndex = CreateNewNumberingList(levelIndex);
				baseNumberingListIndexes[levelIndex] = newNumberingListIndex;
				return newNumberingListIndex;
			}
		}
		void SetNewBaseLevel(int levelIndex, ListLevel oldBaseLevel, ListLevel newLevel) {
			if (AreLevelsEqual(oldBaseLevel, newLevel))
				return;
			// A level already used keeps its definition, and a new numbering list carries the
			// change instead.
			if (usedAbstractLevels[levelIndex])
				baseNumberingListIndexes[levelIndex] = CreateNewNumberingList(levelIndex);
			else
				documentModel.AbstractNumberingLists.Last.Levels[levelIndex] = newLevel;
		}
		/// <summary>
		/// The returned level may be an override level of a numbering list created earlier by
		/// CreateNewNumberingList.
		/// </summary>
		IOverrideListLevel GetBaseLevel(int levelIndex) {
			NumberingListIndex baseIndex = baseNumberingListIndexes[levelIndex];
			return documentModel.NumberingLists[baseIndex].Levels[levelIndex];
		}
		void RedefineLevel(int levelIndex, ListLevel newLevel) {
			documentModel.AbstractNumberingLists.Last.Levels[levelIndex] = newLevel;
			SetDisplayFormatString(newLevel);
		}
		NumberingListIndex CreateNewNumberingList(int levelIndex) {
			// The new list always refers to the last abstract numbering list. Only the level at
			// levelIndex receives an override.
			NumberingList newNumberingList =
				new NumberingList(documentModel, new AbstractNumberingListIndex(documentModel.AbstractNumberingLists.Count - 1));
			newNumberingList.Levels[levelIndex] = CreateOverrideListLevel(levelIndex);
			documentModel.NumberingLists.Add(newNumberingList);
			return new NumberingListIndex(documentModel.NumberingLists.Count - 1);
		}
		OverrideListLevel CreateOverrideListLevel(int levelIndex) {
			// The override starts from a default bulleted or simple level chosen by the position's
			// format, not from the base level. It then takes the format and start through
			// CreateNewLevel.
			ListLevel baseLevel = CreateDefaultLevel(importer.Position.ListLevelProperties.Format, levelIndex);
			OverrideListLevel overrideListLevel = new OverrideListLevel(documentModel);
			ListLevel newLevel = CreateNewLevel(baseLevel);
			overrideListLevel.CopyFrom(newLevel);
			SetOverrideStart(overrideListLevel, levelIndex);
			SetDisplayFormatString(overrideListLevel);
			return overrideListLevel;
		}
		#endregion
		private void SetOverrideStart(IOverrideListLevel overrideListLevel, int levelIndex) {
			// Overrides the start only when the position specifies one that differs from the base
			// level's effective start, which is NewStart if the base overrides it and Start
			// otherwise. For example, with base Start 1, a position start of 5 sets NewStart to 5,
			// while a start of 1 changes nothing.
			if (!importer.Position.ListLevelProperties.UseStart)
				return;
			IOverrideListLevel baseLevel = GetBaseLevel(levelIndex);
			int baseStart = baseLevel.OverrideStart ? baseLevel.NewStart : baseLevel.ListLevelProperties.Start;
			if (baseStart == importer.Position.ListLevelProperties.Start)
				return;
			overrideListLevel.NewStart = importer.Position.ListLevelProperties.Start;
			overrideListLevel.SetOverrideStart(true);
		}
		ListLevel CreateDefaultLevel(NumberingFormat numberingFormat, int levelIndex) {
			ListLevel defaultLevel;
			if (numberingFormat == NumberingFormat.Bullet)
				defaultLevel = DefaultNumberingListHelper.CreateDefaultBulletedListLevel(levelIndex, documentModel, documentModel.UnitConverter, documentModel.DocumentSettings.DefaultTabWidth);
			else
				defaultLevel = DefaultNumberingListHelper.CreateDefaultSimpleListLevel(levelIndex, documentModel, documentModel.UnitConverter, documentModel.DocumentSettings.DefaultTabWidth);
			return defaultLevel;
		}
		ListLevel CreateNewLevel(IListLevel baseLevel) {
			ListLevel level = new ListLevel(documentModel);
			level.ListLevelProperties.CopyFrom(baseLevel.ListLevelProperties);
			level.CharacterProperties.BeginInit();
			level.CharacterProperties.CopyFrom(baseLevel.CharacterProperties);
			level.CharacterProperties.EndInit();
			// Only the format, and the start when UseStart is set, come from the importer
			// position. All other properties are the base level's.
			level.ListLevelProperties.Format = importer.Position.ListLevelProperties.Format;
			if (importer.Position.ListLevelProperties.UseStart)
				level.ListLevelProperties.Start = importer.Position.ListLevelProperties.Start;
			return level;
		}
		bool AreLevelsEqual(IListLevel baseLevel, IListLevel newLevel) {
			// Property info must match first. A level that is not an override level only equals an
			// override level without an overridden start. Two override levels must agree on both
			// the flag and NewStart.
			if (!newLevel.ListLevelProperties.Info.Equals(baseLevel.ListLevelProperties.Info))
				return false;
			IOverrideListLevel baseOverrideListLevel = baseLevel as IOverrideListLevel;
			IOverrideListLevel newOverrideListLevel = newLevel as IOverrideListLevel;
			if (baseOverrideListLevel == null && newOverrideListLevel == null)
				return true;
			if (baseOverrideListLevel == null)
				return !newOverrideListLevel.OverrideStart;
			if (newOverrideListLevel == null)
				return !baseOverrideListLevel.OverrideStart;
			return baseOverrideListLevel.OverrideStart == newOverrideListLevel.OverrideStart &&
					baseOverrideListLevel.NewStart == newOverrideListLevel.NewStart;
		}
		void SetDisplayFormatString(IListLevel level) {
			// When the document format requires it, every level is turned into a Symbol-font
			// bullet, whatever its numbering format.
			if (DocumentFormatsHelper.NeedReplaceSimpleToBulletNumbering(documentModel))
				ReplaceSimpleNumberingToBulleted(level);
			else
				CorrectLevelDisplayFormatString(level);
		}
		void ReplaceSimpleNumberingToBulleted(IListLevel level) {
			HtmlImporter.SetFontName(level.CharacterProperties, "Symbol");
			SetDotCharacterCore(level);
		}
		void CorrectLevelDisplayFormatString(IListLevel level) {
			if (importer.Position.ListLevelProperties.Format != NumberingFormat.Bullet)
				level.ListLevelProperties.DisplayFormatString = string.Format("{{{0}}}.", importer.Position.LevelIndex);
			else
				SetDotCharacter(level);
		}
		void SetDotCharacter(IListLevel level) {
			HtmlImporter.SetFontName(level.CharacterProperties, importer.Position.ListLevelProperties.BulletFontName);
			SetDotCharacterCore(level);
		}
		void SetDotCharacterCore(IListLevel level) {
			// Picks the bullet display string by font name, compared in invariant upper case.
			// Fonts other than the two named get the last character.
			if (level.CharacterProperties.FontName.ToUpper(CultureInfo.InvariantCulture) == "COURIER NEW")
				level.ListLevelProperties.DisplayFormatString = "o";
			else if (level.CharacterProperties.FontName.ToUpper(CultureInfo.InvariantCulture) == "WINGDINGS")
				level.ListLevelProperties.DisplayFormatString = "§";
			else
				level.ListLevelProperties.DisplayFormatString = '·'.ToString();
		}
	}
}
