/*
 * Files every given link under the descriptor's own ObjectCode as the triple code, link, code.
 * Links A and B with ObjectCode T give {T: [[T,A,T],[T,B,T]]}. getObjCode is always false and
 * objectLinkPriority is ignored.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Allabex.Core.DomainModels.Abstract;
using Allabex.Meta.DomainModels;
using Allabex.Meta.DomainObjects;

namespace Allabex.Smeta.Views.Descriptors
{
	[Serializable]
	public class SmetaDocumentTemplateListOutcomeInfo : SmetaDocumentListInfo
	{
		public override Dictionary<string, List<string[]>> GetDocumentGroups(List<DocumentLink> links, bool objectLinkPriority, out bool getObjCode)
		{
			getObjCode = false;
			return new Dictionary<string, List<string[]>> {
				{
					ObjectCode,
					links.Select(link =>
						new []
							{ObjectCode, link.Link, ObjectCode}).ToList()
				}
			};
		}
	}
}
