/*
 * Holds the main and additional data-member containers of one binding pass and advances them
 * together one row at a time. CreateBrowsers must succeed before Read is called once per row. Only
 * the main containers decide whether a row is usable; additional containers are set up and read
 * without affecting the result.
 */
namespace CYMENEX.Charts.Native;

using System.Collections.Generic;
using CYMENEX.Data.Browsing;

public class RowDataReader : IRowData
{
	public List<IDataMemberContainer> DataMemberContainers
	{
		get
		{
			return this.dataMemberContainers;
		}
	}

	public Dictionary<string, IDataMemberContainer> AdditionalContainers
	{
		get
		{
			return this.additionalContainers;
		}
	}

	/// <summary>
	/// True when any main container read empty in the last Read, even if the row was accepted
	/// because that container supports empty values.
	/// </summary>
	public bool IsEmpty { get; private set; }

	public RowDataReader(List<IDataMemberContainer> dataMemberContainers, Dictionary<string, IDataMemberContainer> additionalContainers)
	{
		this.dataMemberContainers = dataMemberContainers;
		this.additionalContainers = additionalContainers;
	}

	/// <summary>
	/// Null main entries are skipped. The first empty container that does not support empty values
	/// ends the read with false, so the later main containers and all additional ones are not read
	/// for that row.
	/// </summary>
	public bool Read()
	{
		this.IsEmpty = false;
		foreach (IDataMemberContainer dataMemberContainer in this.dataMemberContainers)
		{
			if (dataMemberContainer != null)
			{
				dataMemberContainer.Read();
				if (dataMemberContainer.IsEmpty)
				{
					this.IsEmpty = true;
					if (!dataMemberContainer.SupportEmptyValue)
					{
						return false;
					}
				}
			}
		}
		if (this.additionalContainers != null)
		{
			foreach (IDataMemberContainer dataMemberContainer2 in this.additionalContainers.Values)
			{
				dataMemberContainer2.Read();
			}
		}
		return true;
	}

	/// <summary>
	/// Fails on the first main container whose browser can't be created. Failures of additional
	/// containers are ignored.
	/// </summary>
	public bool CreateBrowsers(BindingEnvironment environment)
	{
		foreach (IDataMemberContainer dataMemberContainer in this.dataMemberContainers)
		{
			if (dataMemberContainer != null && !dataMemberContainer.CreateDataBrowser(environment))
			{
				return false;
			}
		}
		if (this.additionalContainers != null)
		{
			foreach (IDataMemberContainer dataMemberContainer2 in this.additionalContainers.Values)
			{
				dataMemberContainer2.CreateDataBrowser(environment);
			}
		}
		return true;
	}

	readonly List<IDataMemberContainer> dataMemberContainers;

	readonly Dictionary<string, IDataMemberContainer> additionalContainers;
}
