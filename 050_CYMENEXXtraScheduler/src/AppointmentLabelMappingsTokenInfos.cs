/*
 * Builds the words used to match data source field names to appointment label mappings. There is
 * one TokenInfoDictionary for each mapping name, and each entry carries synonyms and attendant
 * words. The constructor registers the dictionaries under the same keys as the label mappings'
 * Name values: "Id", "MenuCaption", "DisplayName" and "Color". Every entry created here also gets
 * "label" as an attendant.
 */
namespace CYMENEX.XtraScheduler {
	#region AppointmentLabelMappingsTokenInfos
	public class AppointmentLabelMappingsTokenInfos : MappingsTokenInfos {
		public AppointmentLabelMappingsTokenInfos() {
			Add("Id", CreateIdTokenInfoDictionary());
			Add("MenuCaption", CreateMenuCaptionTokenInfoDictionary());
			Add("DisplayName", CreateDisplayNameTokenInfoDictionary());
			Add("Color", CreateColorTokenInfoDictionary());
		}
		/// <summary>
		/// Adds "label" as an attendant; every TokenInfo built in this class is passed through here
		/// before being added to its dictionary.
		/// </summary>
		protected void AppendSynonymsAsAttendants(TokenInfo info) {
			info.AddAttendant("label");
		}
		/// <summary>
		/// One "id" entry, with "key" as a synonym.
		/// </summary>
		protected internal TokenInfoDictionary CreateIdTokenInfoDictionary() {
			TokenInfoDictionary dic = new TokenInfoDictionary();
			TokenInfo idInfo = new TokenInfo();
			idInfo.AddSynonym("key");
			AppendSynonymsAsAttendants(idInfo);
			dic.Add("id", idInfo);
			return dic;
		}
		/// <summary>
		/// Adds "menu" and "caption" entries to the one dictionary.
		/// </summary>
		protected internal TokenInfoDictionary CreateMenuCaptionTokenInfoDictionary() {
			TokenInfoDictionary dic = new TokenInfoDictionary();
			TokenInfo menuInfo = new TokenInfo();
			menuInfo.AddAttendant("text");
			menuInfo.AddAttendant("caption");
			AppendSynonymsAsAttendants(menuInfo);
			dic.Add("menu", menuInfo);
			TokenInfo captionInfo = new TokenInfo();
			menuInfo.AddSynonym("text");
			menuInfo.AddAttendant("menu");
			AppendSynonymsAsAttendants(captionInfo);
			dic.Add("caption", captionInfo);
			return dic;
		}
		/// <summary>
		/// Adds "display" and "name" entries to the one dictionary.
		/// </summary>
		protected internal TokenInfoDictionary CreateDisplayNameTokenInfoDictionary() {
			TokenInfoDictionary dic = new TokenInfoDictionary();
			TokenInfo displayInfo = new TokenInfo();
			displayInfo.AddAttendant("name");
			AppendSynonymsAsAttendants(displayInfo);
			dic.Add("display", displayInfo);
			TokenInfo nameInfo = new TokenInfo();
			displayInfo.AddAttendant("display");
			AppendSynonymsAsAttendants(nameInfo);
			dic.Add("name", nameInfo);
			return dic;
		}
		/// <summary>
		/// A single "color" entry whose only extra word is the "label" attendant.
		/// </summary>
		protected internal TokenInfoDictionary CreateColorTokenInfoDictionary() {
			TokenInfoDictionary dic = new TokenInfoDictionary();
			TokenInfo colorInfo = new TokenInfo();
			AppendSynonymsAsAttendants(colorInfo);
			dic.Add("color", colorInfo);
			return dic;
		}		
	}
	#endregion
}
