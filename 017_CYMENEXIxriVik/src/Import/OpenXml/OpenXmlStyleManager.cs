/*
 * Collects style, numbering-style and list descriptions read from Open XML and later wires them
 * into a DocumentModel. Paragraph, character and numbering-style infos are keyed by style id,
 * while table and table-cell infos go into the top dictionary of a stack that callers push and
 * pop. Separate name sets record which style names were registered. Once the infos carry their
 * StyleIndex values, the Create and Link methods set parents, linked and next styles, and list
 * bindings. CreateNumberingLists gives each list info its ListIndex, which LinkNumberingListStyles
 * and paragraph-style linking read, so it must run before them.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using CYMENEX.Office;
using CYMENEX.Office.DigitalSignatures;
using CYMENEX.Office.Export.OpenXml;
using CYMENEX.Office.Export.Rtf;
using CYMENEX.Office.Model;
using CYMENEX.Office.Localization;
using CYMENEX.IxriVik.Import.Doc;
using CYMENEX.IxriVik.Import.OpenXml;
using CYMENEX.IxriVik.Model;

#endregion

namespace CYMENEX.IxriVik.Import.OpenXml
{
	public class OpenXmlStyleManager
	{
		readonly Dictionary<string, OpenXmlStyleInfo> paragraphStyleInfos;
		readonly Dictionary<string, OpenXmlStyleInfo> characterStyleInfos;
		/// <summary>
		/// Only the top dictionary of each stack is read or written. The constructor pushes one so
		/// Peek has a target, but popping the last one makes every later Peek throw
		/// InvalidOperationException.
		/// </summary>
		readonly Stack<Dictionary<string, OpenXmlStyleInfo>> tableStyleInfosStack;
		readonly Stack<Dictionary<string, OpenXmlStyleInfo>> tableCellStyleInfosStack;
		/// <summary>
		/// This and the next dictionary are keyed by numeric ids; adding an info with an id already
		/// present replaces the earlier entry.
		/// </summary>
		readonly Dictionary<int, OpenXmlAbstractNumberingInfo> abstractListInfos;
		readonly Dictionary<int, OpenXmlNumberingListInfo> listInfos;
		readonly Dictionary<string, OpenXmlStyleInfo> numberingStyleInfos;
		/// <summary>
		/// Style destinations whose registration is postponed until ImportDeferredStyles runs.
		/// </summary>
		readonly IList<StyleDestination> deferredStyles;
		/// <summary>
		/// These sets hold style names, not ids, so the IsRegistered checks do not depend on the
		/// id-keyed dictionaries; the table and table-cell sets are shared by every stack level.
		/// </summary>
		readonly HashSet<string> registeredParagraphStyles;
		readonly HashSet<string> registeredCharacterStyles;
		readonly HashSet<string> registeredTableStyles;
		readonly HashSet<string> registeredTableCellStyles;
		public OpenXmlStyleManager()
		{
			this.paragraphStyleInfos = new Dictionary<string, OpenXmlStyleInfo>();
			this.characterStyleInfos = new Dictionary<string, OpenXmlStyleInfo>();
			this.abstractListInfos = new Dictionary<int, OpenXmlAbstractNumberingInfo>();
			this.listInfos = new Dictionary<int, OpenXmlNumberingListInfo>();
			this.deferredStyles = new List<StyleDestination>();
			this.tableStyleInfosStack = new Stack<Dictionary<string, OpenXmlStyleInfo>>();
			PushTableStyleInfos();
			this.tableCellStyleInfosStack = new Stack<Dictionary<string, OpenXmlStyleInfo>>();
			PushTableCellStyleInfos();
			this.numberingStyleInfos = new Dictionary<string, OpenXmlStyleInfo>();
			this.registeredParagraphStyles = new HashSet<string>();
			this.registeredCharacterStyles = new HashSet<string>();
			this.registeredTableStyles = new HashSet<string>();
			this.registeredTableCellStyles = new HashSet<string>();
		}
		Dictionary<string, OpenXmlStyleInfo> TableStyleInfos { get { return tableStyleInfosStack.Peek(); } }
		Dictionary<string, OpenXmlStyleInfo> TableCellStyleInfos { get { return tableCellStyleInfosStack.Peek(); } }
		public void PushTableStyleInfos()
		{
			this.tableStyleInfosStack.Push(new Dictionary<string, OpenXmlStyleInfo>());
		}
		public void PushTableCellStyleInfos()
		{
			this.tableCellStyleInfosStack.Push(new Dictionary<string, OpenXmlStyleInfo>());
		}
		public void PopTableStyleInfos()
		{
			this.tableStyleInfosStack.Pop();
		}
		public void PopTableCellStyleInfos()
		{
			this.tableCellStyleInfosStack.Pop();
		}
		/// <summary>
		/// A second info with the same StyleId replaces the first, while a name already in the set
		/// is left as it is.
		/// </summary>
		public void AddParagraphStyleInfo(OpenXmlStyleInfo styleInfo, string styleName)
		{
			this.paragraphStyleInfos[styleInfo.StyleId] = styleInfo;
			this.registeredParagraphStyles.Add(styleName);
		}
		public bool IsRegisteredParagraphStyle(string styleName)
		{
			return this.registeredParagraphStyles.Contains(styleName);
		}
		public void AddCharacterStyleInfo(OpenXmlStyleInfo styleInfo, string styleName)
		{
			this.characterStyleInfos[styleInfo.StyleId] = styleInfo;
			this.registeredCharacterStyles.Add(styleName);
		}
		public bool IsRegisteredCharacterStyle(string styleName)
		{
			return this.registeredCharacterStyles.Contains(styleName);
		}
		/// <summary>
		/// Goes into the current top dictionary only; after PopTableStyleInfos the info is gone
		/// from lookups, but its name stays in registeredTableStyles.
		/// </summary>
		public void AddTableStyleInfo(OpenXmlStyleInfo styleInfo, string styleName)
		{
			this.TableStyleInfos[styleInfo.StyleId] = styleInfo;
			this.registeredTableStyles.Add(styleName);
		}
		public bool IsRegisteredTableStyle(string styleName)
		{
			return this.registeredTableStyles.Contains(styleName);
		}
		public void AddTableCellStyleInfo(OpenXmlStyleInfo styleInfo, string styleName)
		{
			this.TableCellStyleInfos[styleInfo.StyleId] = styleInfo;
			this.registeredTableCellStyles.Add(styleName);
		}
		public bool IsRegisteredTableCellStyle(string styleName)
		{
			return this.registeredTableCellStyles.Contains(styleName);
		}
		public void AddListInfo(OpenXmlNumberingListInfo listInfo)
		{
			this.listInfos[listInfo.Id] = listInfo;
		}
		public void AddAbstractListInfo(OpenXmlAbstractNumberingInfo abstractListInfo)
		{
			this.abstractListInfos[abstractListInfo.AbstractNumberingListId] = abstractListInfo;
		}
		public void AddNumberingListStyleInfo(OpenXmlStyleInfo styleInfo)
		{
			this.numberingStyleInfos[styleInfo.StyleId] = styleInfo;
		}
		public OpenXmlStyleInfo GetParagraphStyleInfoById(string styleId)
		{
			return GetStyleInfoCore(styleId, paragraphStyleInfos);
		}
		public OpenXmlStyleInfo GetNumberingStyleInfoById(string styleId)
		{
			return GetStyleInfoCore(styleId, numberingStyleInfos);
		}
		/// <summary>
		/// Returns -1 for a null, empty or unknown id, otherwise the StyleIndex stored on the info.
		/// </summary>
		public int GetParagraphStyleIndex(string styleId)
		{
			return GetStyleIndexCore(styleId, paragraphStyleInfos);
		}
		public int GetCharacterStyleIndex(string styleId)
		{
			return GetStyleIndexCore(styleId, characterStyleInfos);
		}
		public int GetTableStyleIndex(string styleId)
		{
			return GetStyleIndexCore(styleId, TableStyleInfos);
		}
		public int GetTableCellStyleIndex(string styleId)
		{
			return GetStyleIndexCore(styleId, TableCellStyleInfos);
		}
		/// <summary>
		/// Each kind resolves parent ids only in its own dictionary, and tables only in the current
		/// top level, so a parent id found nowhere there leaves Parent unset.
		/// </summary>
		public void CreateStylesHierarchy(DocumentModel documentModel)
		{
			CreateStylesHierarchyCore<CharacterStyle>(documentModel.CharacterStyles, characterStyleInfos);
			CreateStylesHierarchyCore<ParagraphStyle>(documentModel.ParagraphStyles, paragraphStyleInfos);
			CreateStylesHierarchyCore<TableStyle>(documentModel.TableStyles, TableStyleInfos);
			CreateStylesHierarchyCore<TableCellStyle>(documentModel.TableCellStyles, TableCellStyleInfos);
		}
		/// <summary>
		/// Character styles are linked to the paragraph style named by LinkedStyleId, and paragraph
		/// styles get the one named by NextStyleId; empty or unknown ids are skipped. The model
		/// collections are indexed with StyleIndex values the infos must already hold.
		/// </summary>
		public void LinkStyles(DocumentModel documentModel)
		{
			CharacterStyleCollection characterStyleCollection = documentModel.CharacterStyles;
			ParagraphStyleCollection paragraphStyleCollection = documentModel.ParagraphStyles;
			foreach (OpenXmlStyleInfo styleInfo in characterStyleInfos.Values)
			{
				OpenXmlStyleInfo linkedStyleInfo = GetParagraphStyleInfoById(styleInfo.LinkedStyleId);
				if (linkedStyleInfo != null)
					documentModel.StyleLinkManager.CreateLink(paragraphStyleCollection[linkedStyleInfo.StyleIndex], characterStyleCollection[styleInfo.StyleIndex]);
			}
			foreach (OpenXmlStyleInfo styleInfo in paragraphStyleInfos.Values)
			{
				OpenXmlStyleInfo nextStyleInfo = GetParagraphStyleInfoById(styleInfo.NextStyleId);
				if (nextStyleInfo != null)
					paragraphStyleCollection[styleInfo.StyleIndex].NextParagraphStyle = paragraphStyleCollection[nextStyleInfo.StyleIndex];
			}
		}
		public void LinkParagraphStylesWithNumberingLists(DocumentModel documentModel)
		{
			foreach (OpenXmlStyleInfo styleInfo in paragraphStyleInfos.Values)
				LinkParagraphStyleWithNumberingLists(documentModel, styleInfo);
		}
		/// <summary>
		/// For each numbering style whose list is known, the style points at the list's ListIndex
		/// and that list's abstract list points back at the style index.
		/// </summary>
		public void LinkNumberingListStyles(DocumentModel documentModel)
		{
			foreach (OpenXmlStyleInfo styleInfo in numberingStyleInfos.Values)
			{
				OpenXmlNumberingListInfo listInfo = FindNumberingListInfoById(styleInfo.NumberingId);
				if (listInfo == null)
					continue;
				NumberingListStyle numberingListStyle = documentModel.NumberingListStyles[styleInfo.StyleIndex];
				numberingListStyle.SetNumberingListIndex(listInfo.ListIndex);
				documentModel.NumberingLists[listInfo.ListIndex].AbstractNumberingList.SetStyleLinkIndex(styleInfo.StyleIndex);
			}
		}
		/// <summary>
		/// List infos whose abstract id has no matching abstract info are skipped and keep the
		/// ListIndex they already had.
		/// </summary>
		public void CreateNumberingLists(DocumentModel documentModel)
		{
			foreach (OpenXmlNumberingListInfo listInfo in this.listInfos.Values)
			{
				OpenXmlAbstractNumberingInfo abstractInfo = FindAbstractListInfosById(listInfo.AbstractNumberingListId);
				if (abstractInfo != null)
					AppendNumberingList(documentModel, listInfo, abstractInfo.AbstractNumberingIndex);
			}
		}
		void AppendNumberingList(DocumentModel documentModel, OpenXmlNumberingListInfo listInfo, int abstractNumberingListIndex)
		{
			// The new list refers to the abstract list by index. Each override replaces the level
			// at its LevelIndex, built from the level there now, and that cast throws
			// InvalidCastException if the level is not a NumberingListReferenceLevel.
			NumberingList numList = new NumberingList(documentModel, new AbstractNumberingListIndex(abstractNumberingListIndex));
			int count = listInfo.LevelOverrides.Count;
			for (int i = 0; i < count; i++)
			{
				OpenXmlListLevelOverride levelOverride = listInfo.LevelOverrides[i];
				numList.Levels[levelOverride.LevelIndex] = levelOverride.GetOverrideListLevelCore((NumberingListReferenceLevel)numList.Levels[levelOverride.LevelIndex]);
			}
			// The list count is read before the add, so with two lists already present the info is
			// given index 2.
			listInfo.ListIndex = new NumberingListIndex(documentModel.NumberingLists.Count);
			documentModel.AddNumberingListUsingHistory(numList);
		}
		int GetStyleIndexCore(string styleId, Dictionary<string, OpenXmlStyleInfo> styleInfos)
		{
			OpenXmlStyleInfo infoBase = GetStyleInfoCore(styleId, styleInfos);
			if (infoBase != null)
				return infoBase.StyleIndex;
			else
				return -1;
		}
		OpenXmlStyleInfo GetStyleInfoCore(string id, Dictionary<string, OpenXmlStyleInfo> styles)
		{
			// Null or empty ids return null before TryGetValue, which would throw
			// ArgumentNullException on a null key.
			if (String.IsNullOrEmpty(id))
				return null;
			OpenXmlStyleInfo value;
			if (styles.TryGetValue(id, out value))
				return value;
			return null;
		}
		void CreateStylesHierarchyCore<T>(StyleCollectionBase<T> styles, Dictionary<string, OpenXmlStyleInfo> styleInfos) where T : StyleBase<T>
		{
			foreach (OpenXmlStyleInfo styleInfo in styleInfos.Values)
			{
				OpenXmlStyleInfo parrentStyleInfo = GetStyleInfoCore(styleInfo.ParentStyleId, styleInfos);
				if (parrentStyleInfo != null)
					styles[styleInfo.StyleIndex].Parent = styles[parrentStyleInfo.StyleIndex];
			}
		}
		void LinkParagraphStyleWithNumberingLists(DocumentModel documentModel, OpenXmlStyleInfo styleInfo)
		{
			// Infos without a model index are skipped.
			if (styleInfo.StyleIndex < 0)
				return;
			ParagraphStyle paragraphStyle = documentModel.ParagraphStyles[styleInfo.StyleIndex];
			// A negative NumberingId skips the list step, but the level index can still apply. A
			// known-missing list returns early: NumberingId 3 with no list 3 leaves the level
			// index unset too.
			if (styleInfo.NumberingId >= 0)
			{
				OpenXmlNumberingListInfo listInfo = FindNumberingListInfoById(styleInfo.NumberingId);
				if (listInfo == null)
					return;
				paragraphStyle.SetNumberingListIndex(listInfo.ListIndex);
			}
			if (styleInfo.UseListLevelIndex)
				paragraphStyle.SetNumberingListLevelIndex(styleInfo.ListLevelIndex);
		}
		public OpenXmlNumberingListInfo FindNumberingListInfoById(int id)
		{
			OpenXmlNumberingListInfo result;
			if (listInfos.TryGetValue(id, out result))
				return result;
			return null;
		}
		public OpenXmlAbstractNumberingInfo FindAbstractListInfosById(int abstractNumberingListId)
		{
			OpenXmlAbstractNumberingInfo result;
			if (abstractListInfos.TryGetValue(abstractNumberingListId, out result))
				return result;
			return null;
		}
		public void AddDeferredStyle(StyleDestination style)
		{
			deferredStyles.Add(style);
		}
		/// <summary>
		/// Destinations register in the order added; the list is not cleared, so a second call
		/// registers every one again.
		/// </summary>
		public void ImportDeferredStyles()
		{
			foreach (StyleDestination style in deferredStyles)
				style.RegisterStyle();
		}
	}
	/// <summary>
	/// Hides the base Importer with a cast to WordProcessingMLBaseImporter, the type the
	/// constructor requires; the cast throws if the base property returns another type.
	/// </summary>
	public abstract class WordProcessingMLBaseTransparentDestination : TransparentDestination
	{
		public WordProcessingMLBaseTransparentDestination(WordProcessingMLBaseImporter importer)
			: base(importer)
		{
		}
		internal new WordProcessingMLBaseImporter Importer { get { return (WordProcessingMLBaseImporter)base.Importer; } }
	}
}
