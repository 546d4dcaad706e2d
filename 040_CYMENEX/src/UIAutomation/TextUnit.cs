namespace CYMENEX.UIAutomation
{
	using System.Runtime.InteropServices;

	/// <summary>
	/// Specifies a unit of text.
	/// </summary>
	[ComVisibleAttribute(true), GuidAttribute("A044E5C8-FC20-4747-8CC8-1487F9CBB680")]
	public enum TextUnit
	{
		/// <summary>
		/// Character.
		/// </summary>
		Character   = 0,

		/// <summary>
		/// Format (attribute has same value).
		/// </summary>
		Format      = 1,

		/// <summary>
		/// Word.
		/// </summary>
		Word        = 2,

		/// <summary>
		/// Line.
		/// </summary>
		Line        = 3,

		/// <summary>
		/// Paragraph.
		/// </summary>
		Paragraph   = 4,

		/// <summary>
		/// Page (control specific).
		/// </summary>
		Page        = 5,

		/// <summary>
		/// Document.
		/// </summary>
		Document    = 6
	}
}
