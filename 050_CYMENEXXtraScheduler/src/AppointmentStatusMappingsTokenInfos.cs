/*
 * Builds the words used to match data source field names to appointment status mappings. The
 * constructor registers one TokenInfoDictionary under each of the keys "Id", "MenuCaption",
 * "DisplayName" and "Brush", which match the status mappings' Name values. Every entry carries
 * "status" as an attendant, added through AppendSynonymsAsAttendants. Apart from that word, the
 * "Brush" dictionary in place of "Color", and its use for statuses, it repeats the label token
 * set.
 */
namespace CYMENEX.XtraScheduler {
	#region AppointmentStatusMappingsTokenInfos
	public class AppointmentStatusMappingsTokenInfos : MappingsTokenInfos {
		public AppointmentStatusMappingsTokenInfos() {
			Add("Id", CreateIdTokenInfoDictionary());
			Add("MenuCaption", CreateMenuCaptionTokenInfoDictionary());
			Add("DisplayName", CreateDisplayNameTokenInfoDictionary());
			Add("Brush", CreateBrushTokenInfoDictionary());
		}
		/// <summary>
		/// Adds "status" as an attendant; every TokenInfo created in this class passes through
		/// here.
		/// </summary>
		protected void AppendSynonymsAsAttendants(TokenInfo info) {
			info.AddAttendant("status");
		}
		/// <summary>
		/// One "id" entry with "key" as a synonym.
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
		/// Adds "menu" and "caption" entries to one dictionary.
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
		/// Adds "display" and "name" entries to one dictionary.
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
		/// Two entries: "brush", with attendants "key" and "id", and "key", with attendant "brush"
		/// and synonym "id"; both also get "status".
		/// </summary>
		protected internal TokenInfoDictionary CreateBrushTokenInfoDictionary() {
			TokenInfoDictionary dic = new TokenInfoDictionary();
			TokenInfo brushInfo = new TokenInfo();
			brushInfo.AddAttendant("key");
			brushInfo.AddAttendant("id");
			AppendSynonymsAsAttendants(brushInfo);
			dic.Add("brush", brushInfo);
			TokenInfo keyInfo = new TokenInfo();
			keyInfo.AddAttendant("brush");
			keyInfo.AddSynonym("id");
			AppendSynonymsAsAttendants(keyInfo);
			dic.Add("key", keyInfo);
			return dic;
		}		
	}
	#endregion
}
