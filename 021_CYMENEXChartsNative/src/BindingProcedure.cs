/*
 * Base for building a RowDataReader over a data source. Subclasses build the main container list
 * and a keyed list of extra containers using the protected Add helpers. Each helper resolves its
 * member name against DataMember and picks a container type from the scale. CreateDataReader asks
 * for both lists and returns null when there are no main containers. Dispose disposes the
 * BindingEnvironment that the constructor creates.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Data.Browsing;
using CYMENEX.XtraReports.Native;

namespace CYMENEX.Charts.Native {
	public abstract class BindingProcedure : IDisposable {
		protected BindingEnvironment BindingEnvironment { get; private set; }
		protected string DataMember { get; }
		protected BindingProcedure(DataContextBase dataContext, object dataSource, string dataMember, IEnumerable<ICalculatedField> calculatedFields) {
			BindingEnvironment = new BindingEnvironment(dataContext, dataSource, calculatedFields);
			DataMember = dataMember;
		}
		protected void AddArgumentContainer(List<IDataMemberContainer> containers, Scale scaleType, string argumentMember, bool supportEmpty) {
			string actualMember = BindingHelperCore.ConvertToActualDataMember(DataMember, argumentMember);
			// Any scale other than Numerical, DateTime or TimeSpan gets a qualitative argument
			// container.
			switch(scaleType) {
				case Scale.Numerical:
					containers.Add(new ArgumentNumericDataMemberContainer(actualMember, supportEmpty));
					break;
				case Scale.DateTime:
					containers.Add(new ArgumentDateTimeDataMemberContainer(actualMember, supportEmpty));
					break;
				case Scale.TimeSpan:
					containers.Add(new ArgumentTimeSpanDataMemberContainer(actualMember, supportEmpty));
					break;
				default:
					containers.Add(new ArgumentQualitativeDataMemberContainer(actualMember, supportEmpty));
					break;
			}
		}
		protected void AddIndicatorContainer(Dictionary<string, IDataMemberContainer> containers, string dataMember) {
			// Keyed by the unresolved member name, so a member requested twice gets a single
			// container; null or empty names are skipped.
			if(!string.IsNullOrEmpty(dataMember) && !containers.ContainsKey(dataMember)) {
				string actualMember = BindingHelperCore.ConvertToActualDataMember(DataMember, dataMember);
				containers.Add(dataMember, new ValueNumericDataMemberContainer(actualMember, true));
			}
		}
		protected void AddObjectContainer(Dictionary<string, IDataMemberContainer> containers, string dataMember) {
			if(!string.IsNullOrEmpty(dataMember) && !containers.ContainsKey(dataMember)) {
				string actualMember = BindingHelperCore.ConvertToActualDataMember(DataMember, dataMember);
				containers.Add(dataMember, new ObjectDataMemberContainer(actualMember, true));
			}
		}
		protected void AddValueContainers(List<IDataMemberContainer> containers, Scale scaleType, IList<string> valueMembers, bool supportEmptyValue) {
			for(int i = 0; i < valueMembers.Count; i++) {
				// Empty members are skipped, which shifts the positions of later containers in the
				// list. The exception is index 5, which always gets a null entry.
				if(string.IsNullOrEmpty(valueMembers[i])) {
					if(i == 5) containers.Add(null); else continue;
				}else {
					string actualMember = BindingHelperCore.ConvertToActualDataMember(DataMember, valueMembers[i]);
					// The member at index 6 gets an outliers container. In both switches, a scale
					// other than Numerical, DateTime or TimeSpan adds nothing for that member.
					if(i == 6) {
						switch(scaleType) {
							case Scale.Numerical:
								containers.Add(new OutliersNumericDataMemberContainer(actualMember));
								break;
							case Scale.DateTime:
								containers.Add(new OutliersDateTimeDataMemberContainer(actualMember));
								break;
							case Scale.TimeSpan:
								containers.Add(new OutliersTimeSpanDataMemberContainer(actualMember));
								break;
						}
					}
					else {
						switch(scaleType) {
							case Scale.Numerical:
								containers.Add(new ValueNumericDataMemberContainer(actualMember, supportEmptyValue));
								break;
							case Scale.DateTime:
								containers.Add(new ValueDateTimeDataMemberContainer(actualMember, supportEmptyValue));
								break;
							case Scale.TimeSpan:
								containers.Add(new ValueTimeSpanDataMemberContainer(actualMember, supportEmptyValue));
								break;
						}
					}
				}
			}
		}
		protected RowDataReader CreateDataReader() {
			List<IDataMemberContainer> dataMemberContainers = CreateDataMemberContainers();
			Dictionary<string, IDataMemberContainer> additionalDataMemberContainers = CreateAdditionalDataMemberContainers();
			// Callers must handle a null reader when the subclass produced no main containers.
			return dataMemberContainers.Count > 0 ? new RowDataReader(dataMemberContainers, additionalDataMemberContainers) : null;
		}
		protected abstract Dictionary<string, IDataMemberContainer> CreateAdditionalDataMemberContainers();
		protected abstract List<IDataMemberContainer> CreateDataMemberContainers();
		public void Dispose() {
			// BindingEnvironment is set only in the constructor, so this disposes the environment
			// this object created.
			IDisposable disposable = BindingEnvironment;
			disposable.Dispose();
			GC.SuppressFinalize(this);
		}
	}
}
