/*
 * Adds a select-modifying context to the viewable outcome descriptor to meet
 * IHaveSelectModifyingContext. The context is left out of XML serialization.
 */
using Allabex.Core.DomainModels.Abstract;
using Allabex.Core.DomainModels.Abstract.Legacy;
using Allabex.Meta.DomainObjects;
using System;
using System.Xml.Serialization;

namespace Allabex.Smeta.Views.Descriptors
{
	[Serializable]
	public class SelectableOutcomeInfo : BaseViewableOutcomeInfo, IHaveSelectModifyingContext
	{
		[XmlIgnore]
		public BaseSelectModifyingContext SelectModifyingContext { get; set; }
	}
}
