/*
 * Placeholder reference for a content control, identified only by DocPartId. Clone copies the id,
 * and Equals and GetHashCode both use it alone, so two placeholders with the same id are equal.
 */
namespace CYMENEX.IxriVik.Model {
	using CYMENEX.Utils;
	#region ContentControlPlaceholder


	public class ContentControlPlaceholder {
		public string DocPartId { get; set; }

		public ContentControlPlaceholder Clone() {
			ContentControlPlaceholder placeholder = new ContentControlPlaceholder();
			placeholder.DocPartId = DocPartId;
			return placeholder;
		}
		public override bool Equals(object obj) {
			ContentControlPlaceholder placeholder1 = obj as ContentControlPlaceholder;
			if (placeholder1 == null) return false; else if (obj == this) return true; else return EqualsCore(placeholder1);
		}
		protected bool EqualsCore(ContentControlPlaceholder placeholder) {
			return DocPartId == placeholder.DocPartId;
		}

		public override int GetHashCode() {
			return HashCodeHelper.CalculateGeneric(DocPartId);
		}
	}
	#endregion
}
