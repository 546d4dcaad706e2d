/*
 * Supplies one shared ISkinProvider instance, reached through Default, whose explicitly
 * implemented SkinName always returns "Basic".
 */
using CYMENEX.Skins;
using CYMENEX.Utils.Drawing;
using CYMENEX.LookAndFeel;
using CYMENEX.Data.Utils.Design;


namespace CYMENEX.XtraEditors.Controls {
	public class DefaultSkinProvider : ISkinProvider {
		static DefaultSkinProvider provider = new DefaultSkinProvider();
		public static DefaultSkinProvider Default {
			get {
				return DefaultSkinProvider.provider;
			}
		}
		#region ISkinProvider Members
		string ISkinProvider.SkinName {
			get { return "Basic"; } 
		}
		#endregion
	}
}
