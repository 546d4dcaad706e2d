/*
 * Holds the picture-bullet settings read for a list level: four flags and a character position,
 * each with a plain property. Clone copies every field into a new instance; since all fields are
 * value types, later changes to the copy never reach the original and the other way round.
 */
using System;
using CYMENEX.Office;
using CYMENEX.Office.Import.Binary;
using CYMENEX.Office.Model;
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.Doc {
	#region DocPictureBulletInformation
	public class DocPictureBulletInformation : ICloneable<DocPictureBulletInformation> {
		bool pictureBullet;
		bool suppressBulletResize;
		bool defaultPicture;
		/// <summary>
		/// No range check is made on set; any int is stored as given.
		/// </summary>
		int pictureCharacterPosition;
		#region Properties
		public bool DefaultPicture { get { return defaultPicture; } set { defaultPicture = value; } }
		public bool PictureBullet { get { return pictureBullet; } set { pictureBullet = value; } }
		public bool SuppressBulletResize { get { return suppressBulletResize; } set { suppressBulletResize = value; } }
		public int PictureCharacterPosition { get { return pictureCharacterPosition; } set { pictureCharacterPosition = value; } }
		#endregion
		#region ICloneable<DocPictureBulletInformation> Members
		public DocPictureBulletInformation Clone() {
			DocPictureBulletInformation result = new DocPictureBulletInformation();
			result.defaultPicture = this.defaultPicture;
			result.pictureBullet = this.pictureBullet;
			result.pictureCharacterPosition = this.pictureCharacterPosition;
			result.suppressBulletResize = this.suppressBulletResize;
			return result;
		}
		#endregion
	}
	#endregion
}
