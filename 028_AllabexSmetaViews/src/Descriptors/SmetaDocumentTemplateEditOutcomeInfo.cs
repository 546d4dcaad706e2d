/*
 * Extends the Smeta edit descriptor with GroupLink, GroupCode and GroupName strings and a
 * reference to a template schema model. DocumentTemplateSchema reads the schema from that
 * reference.
 */
using System.Xml.Serialization;
using Allabex.Core.DomainModels.ModelReference;
using Allabex.Meta.DomainModels;
using Allabex.Meta.DomainObjects;

namespace Allabex.Smeta.Views.Descriptors
{
	public class SmetaDocumentTemplateEditOutcomeInfo : SmetaDocumentEditOutcomeInfo
	{
		public string GroupLink { get; set; }
		public string GroupCode { get; set; }
		public string GroupName { get; set; }

		[XmlIgnore]
		public virtual DocumentSchemaOutcome2 DocumentTemplateSchema
		{
			// Reads through DocumentTemplateSchemaReference; the cast
			// throws if the outcome is not DocumentSchemaOutcome2.
			get { return DocumentTemplateSchemaReference != null ? (DocumentSchemaOutcome2)DocumentTemplateSchemaReference.Get().Outcome : null; }
		}
		/// <summary>
		/// When this is null, DocumentTemplateSchema returns null. It is that property's only
		/// source.
		/// </summary>
		public IModelReference<DocumentEditSchemaModel> DocumentTemplateSchemaReference { get; set; }
	}
}
