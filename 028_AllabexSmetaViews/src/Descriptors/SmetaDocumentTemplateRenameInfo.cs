/*
 * Overrides DocumentSchema with an empty DocumentEditSchemaOutcome that is created on first read
 * and cached in m_schema.
 */
using System;
using Allabex.Meta.DomainObjects;
using Allabex.Meta.Views.Objects;

namespace Allabex.Smeta.Views.Descriptors
{
	[Serializable]
	public class SmetaDocumentTemplateRenameInfo : DocumentEditOutcomeInfo
	{
		/// <summary>
		/// Created on first read and reused afterwards, so every read returns the same instance.
		/// </summary>
		private DocumentEditSchemaOutcome m_schema;
		public override DocumentEditSchemaOutcome DocumentSchema
		{
			get { return m_schema ?? (m_schema = new DocumentEditSchemaOutcome()); }
		}
	}
}
