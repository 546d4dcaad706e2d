using Allabex.Core.Collections;
using Allabex.Meta.Views.Objects;
using System;

namespace Allabex.Smeta.Views.Descriptors
{
	/// <summary>
	/// Описатель для списка документов на разных вьюшках компоновки
	/// </summary>
	[Serializable]
	public class SmetaDocumentListInfo : DocumentListOutcomeInfo
	{
		/// <summary>
		/// Row values keyed by column name, in a form that can be serialized.
		/// </summary>
		public SerializableDictionary<string, object> DataRow { get; set; }
		public bool ManualClosing { get; set; }
	}
}
