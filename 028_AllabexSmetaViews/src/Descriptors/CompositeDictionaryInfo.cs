/*
 * Holds the settings of a composite dictionary as plain settable properties. These are a second
 * host container, load flags for the left and right dictionaries, key column names, left and right
 * object codes, tree settings, active links, a CompositeDictMode, an object code to load, filtered
 * data and search text. No logic runs here.
 */
using Allabex.Core.Views.Abstract.HostContainer;
using Allabex.Meta.Views.Objects;
using System;
using System.Collections.Generic;
using System.Data;

namespace Allabex.Smeta.Views.Descriptors
{
	/// <summary>
	/// Описатель для составного справочника
	/// </summary>
	[Serializable]
	public class CompositeDictionaryInfo : DocumentEditOutcomeInfo
	{
		public IHostContainer ContainerRight { get; set; }
		public bool LeftDictLoaded { get; set; }
		public bool RightDictLoaded { get; set; }
		public string PrimaryKey { get; set; }
		public string ForeignKey { get; set; }
		public string ObjectCodeLeft { get; set; }
		public string ObjectCodeRight { get; set; }
		public bool IsTree { get; set; }
		public int TreeToolbarMask { get; set; }
		public List<String> ActiveLinks { get; set; }
		public CompositeDictMode CompositeDictMode { get; set; }
		public string ObjectToLoad { get; set; }
		public DataTable FilteredData { get; set; }
		public string SearchText { get; set; }
	}
}
