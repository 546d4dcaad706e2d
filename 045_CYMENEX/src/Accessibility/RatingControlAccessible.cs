/*
 * Exposes a rating editor as Text. Value reads the rating as a string, and setting it parses the
 * text as a decimal rating.
 */
using CYMENEX.XtraEditors;
using System.Windows.Forms;

namespace CYMENEX.Accessibility
{
	public class RatingControlAccessible : BaseEditAccessible
	{
		public RatingControlAccessible(CYMENEX.XtraEditors.Repository.RepositoryItem item) : base(item) { }

		protected CYMENEX.XtraEditors.Repository.RepositoryItemRatingControl Item { get { return base.Item as CYMENEX.XtraEditors.Repository.RepositoryItemRatingControl; } }
		protected CYMENEX.XtraEditors.RatingControl Edit { get { return base.Edit as CYMENEX.XtraEditors.RatingControl; } }

		protected override System.Windows.Forms.AccessibleRole GetRole()
		{
			return AccessibleRole.Text;
		}

		public override string Value
		{
			get
			{
				if(Edit != null)
					return Edit.Rating.ToString();
				// Reads an empty string, not null, when there is no edit control.
				return string.Empty;
			}
			set
			{
				decimal val;
				// Text that does not parse, or a missing control, leaves the rating unchanged;
				// parsing uses the current culture.
				if(Edit != null && decimal.TryParse(value, out val))
					Edit.Rating = val;
			}
		}

	}
}
