/*
 * Event data gathering many settable values for one request. The constructor sets only Code, and
 * the others, such as Query, CheckedLinks, HostContainer, Data and VisibleColumns, stay null or
 * zero until assigned. Otbor is the only nullable int, so null marks it unset, while Link, LinkJo
 * and ValueCb default to 0. ReportOtbor is typed object.
 */
using Allabex.Core.Views.Abstract.HostContainer;
using System;
using System.Collections.Generic;
using System.Data;

namespace Allabex.Smeta.Views.UI
{
	public class ReportOtborEventArgs : EventArgs
	{
		public ReportOtborEventArgs(string code)
		{
			Code = code;
		}
		public int Link { get; set; }
		public string Code { get; set; }
		public string CodeAp { get; set; }
		public string TypeSrc { get; set; }
		public string Query { get; set; }
		public List<string> CheckedLinks { get; set; }
		public bool IsUse { get; set; }
		public bool Inverse { get; set; }
		public IHostContainer HostContainer { get; set; }
		public object ReportOtbor { get; set; }
		public Dictionary<string, string> VisibleColumns { get; set; }
		public string DictionaryName { get; set; }
		public string CloseCode { get; set; }
		public DataSet Data { get; set; }
		public string SPName { get; set; }
		public int LinkJo { get; set; }
		public int? Otbor { get; set; }
		public int ValueCb { get; set; }
		public int AccOtborLink { get; set; }
		public string ModeDg { get; set; }
	}
}
