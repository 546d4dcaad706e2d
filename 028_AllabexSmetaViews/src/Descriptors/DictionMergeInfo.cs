/*
 * Holds the state of a dictionary merge form whose HEAD row carries the chosen dictionary
 * (CodeDict and related columns) and the LinkDepLeft and LinkDepRight values. When a dictionary is
 * picked into HEAD, InsertData clears columns according to which dictionary was picked. It then
 * builds a LEFT/RIGHT parameter from the links still set and asks the IDictionMergeView to reload.
 * GetDocumentGroups files every link under the HEAD row's CodeDict. DocumentSchemaDict resolves
 * through the model reference whenever it is read.
 */
using Allabex.Core.DomainModels.ModelReference;
using Allabex.Core.Utils;
using Allabex.Meta.DomainModels;
using Allabex.Meta.DomainObjects;
using Allabex.Meta.Views.Objects;
using Allabex.Smeta.Views.UI;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Serialization;

namespace Allabex.Smeta.Views.Descriptors
{
	public class DictionMergeInfo : DocumentEditOutcomeInfo
	{
		/// <summary>
		/// Resolved on each read. It returns null when the reference is null or when its outcome is
		/// not a DocumentSchemaOutcome2, because of the "as" cast.
		/// </summary>
		[XmlIgnore]
		public DocumentSchemaOutcome2 DocumentSchemaDict
		{
			get
			{
				return DocumentSchemaReferenceDict != null ? DocumentSchemaReferenceDict.Get().Outcome as DocumentSchemaOutcome2 : null;
			}
		}
		public IModelReference<DocumentListSchemaModel> DocumentSchemaReferenceDict { get; set; }
		public DocumentListOutcome OutcomeListLeft { get; set; }
		public DocumentListOutcome OutcomeListRight { get; set; }
		public string Fields { get; set; }
		public bool IsLeftDict { get; set; }
		public Core.DomainObjects.TableSchemaCollection DataSchema { get; set; }
		/// <summary>
		/// Expects HEAD to hold at least one row. Every link goes under the single key CodeDict as
		/// the triple code, link, code, and objectLinkPriority is not read. For example, with
		/// CodeDict "X" and links L1 and L2 the result is {"X": [["X","L1","X"], ["X","L2","X"]]}.
		/// </summary>
		public override Dictionary<string, List<string[]>> GetDocumentGroups(List<DocumentLink> links, bool objectLinkPriority, out bool getObjCode)
		{
			getObjCode = false;
			DataTable headTable = Outcome.Data.Tables["HEAD"];
			string objCode = headTable.Rows[0]["CodeDict"].ToString();
			return new Dictionary<string, List<string[]>> {
				{
					objCode,
					links.Select(link =>
							new []
								{objCode, link.Link, objCode})
						.ToList()
				}
			};
		}
		public override void InsertData(DictionaryArguments dictionaryArguments)
		{
			base.InsertData(dictionaryArguments);
			var view = View as IDictionMergeView;
			// Runs only for an IDictionMergeView, a pick into the HEAD table, and a non-null
			// SelectedRecords.
			if (view != null
				&& dictionaryArguments.ControlSchema.TableName == "HEAD"
				&& dictionaryArguments.SelectedRecords != null)
			{
				DataTable headTable = Outcome.Data.Tables["HEAD"];
				DataRow headRow = headTable.Rows[0];
				bool clearLeftPanel = false;
				// Picking from DICTIONARY_LIST empties the three
				// LinkDepLeft/CodeDepLeft/NameDepLeft columns and asks the view to clear the left
				// panel.
				if (dictionaryArguments.DictionaryCode == "DICTIONARY_LIST")
				{
					headRow["LinkDepLeft"] = DBNull.Value;
					headRow["CodeDepLeft"] = DBNull.Value;
					headRow["NameDepLeft"] = DBNull.Value;
					clearLeftPanel = true;
				}
				else if (dictionaryArguments.DictionaryCode == "DICT_DEPARTMENT_MERGE" && dictionaryArguments.Functions.Items[0].Param[2].Value.Contains("Right"))
				{
					// This case is reached when the third parameter of the first function contains
					// "Right". It clears the left columns and also empties the dictionary columns,
					// so CodeDict is passed as null below.
					headRow["LinkDepLeft"] = DBNull.Value;
					headRow["CodeDepLeft"] = DBNull.Value;
					headRow["NameDepLeft"] = DBNull.Value;
					clearLeftPanel = true;
					headRow["LinkDict"] = DBNull.Value;
					headRow["CodeDict"] = DBNull.Value;
					headRow["NameDict"] = DBNull.Value;
				}

				object codeDict = headRow["CodeDict"];
				object linkDepLeft = headRow["LinkDepLeft"];
				object linkDepRight = headRow["LinkDepRight"];
				// The parameter is built from the links that are still set. Only left set gives
				// "LEFT", only right gives "RIGHT", both give "LEFTRIGHT", and neither gives an
				// empty string.
				string parameter = string.Empty;
				if (!Utils.IsNullOrDBNullOrEmpty(linkDepLeft))
					parameter = "LEFT";
				if (!Utils.IsNullOrDBNullOrEmpty(linkDepRight))
					parameter += "RIGHT";

				// DBNull values are turned into null before they reach the view.
				view.LoadDictionary(parameter, codeDict is DBNull ? null : codeDict.ToString(),linkDepLeft is DBNull ? null : linkDepLeft.ToString(), linkDepRight is DBNull ? null : linkDepRight.ToString(),null, clearLeftPanel);
			}
		}
	}
}
