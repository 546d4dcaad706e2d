/*
 * Keeps the table of built-in skins and answers name-based questions about them and their icons.
 * Every lookup scans OrderedSkins linearly by SkinName, and names that are not found get fallback
 * results: -1 order, the Custom category, the None appearance, and true from IsCustomSkin. Icon
 * requests try the SVG icon collection by name first. Otherwise they fall back to raster strips
 * indexed through SkinIconNames, whose slot 0 is a blank placeholder that also serves as the
 * not-found result. The icon collections are loaded lazily per thread, while the name list is
 * built once and shared.
 */
using CYMENEX.Utils;
using CYMENEX.Utils.Controls;
using CYMENEX.Utils.Svg;
using CYMENEX.Utils.Design;
using CYMENEX.LookAndFeel;
using System.Drawing;
using System;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Collections;
using System.Linq;
using System.ComponentModel.Design.Serialization;
using System.Reflection;

namespace CYMENEX.Skins {
	public static class SkinCollectionHelper {
		/// <summary>
		/// Being [ThreadStatic], this field starts as null on every thread, so each thread loads
		/// its own collection on first use through the lazy getters below.
		/// </summary>
		[ThreadStatic]
		static ImageCollection _SkinIconsSmall;
		[ThreadStatic]
		static ImageCollection _SkinIconsLarge;
		[ThreadStatic]
		static SvgImageCollection _SvgSkinIcons;
		/// <summary>
		/// Position in this array sets each skin's slot in the raster icon strips, at array index
		/// plus one (CYMENEX uses slot 1, Caramel slot 2). Inserting or reordering entries shifts
		/// the icon of every later skin. Order values repeat across entries (7 for CYMENEX and for
		/// HighContrast), so they cannot serve as keys.
		/// </summary>
		public static SkinObject[] OrderedSkins = new SkinObject[] {
			new SkinObject(SkinStyle.CYMENEX, SkinType.Standard,SkinCategory.Default, 7),
			new SkinObject(SkinStyle.Caramel, SkinType.Bonus, SkinCategory.Retro3D),
			new SkinObject(SkinStyle.MoneyTwins, SkinType.Bonus, SkinCategory.Thematic),
			new SkinObject(SkinStyle.CYMENEXDark, SkinType.Standard,SkinCategory.Default, SkinAppearanceType.Gray, 8),
			new SkinObject(SkinStyle.iMaginary, SkinType.Bonus, SkinCategory.Retro3D),
			new SkinObject(SkinStyle.Lilian,SkinType.Bonus, SkinCategory.Retro3D),
			new SkinObject(SkinStyle.Black, SkinType.Bonus, SkinCategory.Thematic, SkinAppearanceType.Gray),
			new SkinObject(SkinStyle.Blue, SkinType.Bonus ,SkinCategory.Thematic),
			new SkinObject(SkinStyle.Office2010Blue, SkinType.Standard, SkinCategory.PreviousOfficeSkins, 15),
			new SkinObject(SkinStyle.Office2010Black, SkinType.Standard, SkinCategory.PreviousOfficeSkins, SkinAppearanceType.Gray, 16),
			new SkinObject(SkinStyle.Office2010Silver, SkinType.Standard, SkinCategory.PreviousOfficeSkins, 17),
			new SkinObject(SkinStyle.Office2007Blue,  SkinType.Bonus, SkinCategory.PreviousOfficeSkins),
			new SkinObject(SkinStyle.Office2007Black,  SkinType.Bonus, SkinCategory.PreviousOfficeSkins, SkinAppearanceType.Gray),
			new SkinObject(SkinStyle.Office2007Silver,  SkinType.Bonus, SkinCategory.PreviousOfficeSkins),
			new SkinObject(SkinStyle.Office2007Green, SkinType.Bonus, SkinCategory.PreviousOfficeSkins),
			new SkinObject(SkinStyle.Office2007Pink,  SkinType.Bonus, SkinCategory.PreviousOfficeSkins),
			new SkinObject(SkinStyle.Seven, SkinType.Bonus, SkinCategory.Thematic),
			new SkinObject(SkinStyle.SevenClassic, SkinType.Standard, SkinCategory.Thematic, 21),
			new SkinObject(SkinStyle.Darkroom, SkinType.Bonus, SkinCategory.Thematic, SkinAppearanceType.Gray),
			new SkinObject(SkinStyle.McSkin, SkinType.Theme, SkinCategory.Thematic, 5),
			new SkinObject(SkinStyle.Sharp, SkinType.Bonus, SkinCategory.RetroFlat, SkinAppearanceType.Gray),
			new SkinObject(SkinStyle.SharpPlus, SkinType.Bonus, SkinCategory.RetroFlat, SkinAppearanceType.Gray),
			new SkinObject(SkinStyle.Foggy, SkinType.Bonus, SkinCategory.RetroFlat),
			new SkinObject(SkinStyle.DarkSide, SkinType.Bonus, SkinCategory.Retro3D, SkinAppearanceType.Gray),
			new SkinObject(SkinStyle.Xmas2008Blue, SkinType.Theme, SkinCategory.Seasonal, 4),
			new SkinObject(SkinStyle.Springtime, SkinType.Theme, SkinCategory.Seasonal, 1),
			new SkinObject(SkinStyle.Summer2008, SkinType.Theme, SkinCategory.Seasonal, 2),
			new SkinObject(SkinStyle.Pumpkin, SkinType.Theme, SkinCategory.Seasonal, 0),
			new SkinObject(SkinStyle.Valentine, SkinType.Theme, SkinCategory.Seasonal, 3),
			new SkinObject(SkinStyle.Stardust, SkinType.Bonus, SkinCategory.Retro3D),
			new SkinObject(SkinStyle.Coffee, SkinType.Bonus, SkinCategory.Retro3D),
			new SkinObject(SkinStyle.GlassOceans, SkinType.Bonus, SkinCategory.Retro3D),
			new SkinObject(SkinStyle.HighContrastClassic,  SkinType.Bonus, SkinCategory.ThematicFlat, SkinAppearanceType.Gray),
			new SkinObject(SkinStyle.LiquidSky,  SkinType.Bonus, SkinCategory.Retro3D),
			new SkinObject(SkinStyle.LondonLiquidSky, SkinType.Bonus, SkinCategory.Retro3D),
			new SkinObject(SkinStyle.TheAsphaltWorld, SkinType.Bonus, SkinCategory.Retro3D),
			new SkinObject(SkinStyle.Blueprint, SkinType.Theme, SkinCategory.ThematicFlat),
			new SkinObject(SkinStyle.Whiteprint, SkinType.Theme, SkinCategory.ThematicFlat),
			new SkinObject(SkinStyle.VisualStudio2010, SkinType.Standard, SkinCategory.VisualStudio, 22),
			new SkinObject(SkinStyle.Metropolis, SkinType.Bonus, SkinCategory.ThematicFlat),
			new SkinObject(SkinStyle.MetropolisDark, SkinType.Bonus, SkinCategory.ThematicFlat, SkinAppearanceType.Gray),
			new SkinObject(SkinStyle.Office2013, SkinType.Standard, SkinCategory.LatestOfficeSkins, SkinAppearanceType.Office2013, 12),
			new SkinObject(SkinStyle.Office2013DarkGray, SkinType.Standard, SkinCategory.LatestOfficeSkins, SkinAppearanceType.Office2013, 13),
			new SkinObject(SkinStyle.Office2013LightGray, SkinType.Standard, SkinCategory.LatestOfficeSkins, SkinAppearanceType.Office2013, 14),
			new SkinObject(SkinStyle.VisualStudio2013Blue, SkinType.Standard, SkinCategory.VisualStudio, SkinAppearanceType.Office2013, 18),
			new SkinObject(SkinStyle.VisualStudio2013Dark, SkinType.Standard, SkinCategory.VisualStudio, SkinAppearanceType.Gray, 19),
			new SkinObject(SkinStyle.VisualStudio2013Light, SkinType.Standard, SkinCategory.VisualStudio, SkinAppearanceType.Office2013, 20),
			new SkinObject(SkinStyle.Office2016Colorful, SkinType.Standard, SkinCategory.LatestOfficeSkins, SkinAppearanceType.Office2013, 9),
			new SkinObject(SkinStyle.Office2016Dark, SkinType.Standard, SkinCategory.LatestOfficeSkins, SkinAppearanceType.Office2013, 10),
			new SkinObject(SkinStyle.Office2016Black, SkinType.Standard, SkinCategory.LatestOfficeSkins, SkinAppearanceType.Office2013, 11),
			new SkinObject(SkinStyle.Basic, SkinType.Standard, SkinCategory.SVG, SkinAppearanceType.Default, 0),
			new SkinObject(SkinStyle.Bezier, SkinType.Standard, SkinCategory.SVG, SkinAppearanceType.Default, 1),
			new SkinObject(SkinStyle.WXI, SkinType.Standard, SkinCategory.SVG, SkinAppearanceType.Default, 2),
			new SkinObject(SkinStyle.Office2019Colorful, SkinType.Standard, SkinCategory.SVG, SkinAppearanceType.Default, 3),
			new SkinObject(SkinStyle.Office2019Black, SkinType.Standard, SkinCategory.SVG, SkinAppearanceType.Default, 4),
			new SkinObject(SkinStyle.Office2019White, SkinType.Standard, SkinCategory.SVG, SkinAppearanceType.Default, 5),
			new SkinObject(SkinStyle.Office2019DarkGray, SkinType.Standard, SkinCategory.SVG, SkinAppearanceType.Default, 6),
			new SkinObject(SkinStyle.HighContrast, SkinType.Standard, SkinCategory.SVG, SkinAppearanceType.Default, 7)
		};
		const int SvgSkinsCount = 6; 
		/// <summary>
		/// Unlike the icon collections, this list is an ordinary static shared by all threads,
		/// built on first access to SkinIconNames.
		/// </summary>
		static ArrayList skinIconNames = null;
		static ArrayList SkinIconNames {
			get {
				if(skinIconNames == null) {
					skinIconNames = new ArrayList();
					// The blank entry at index 0 means no listed skin maps to slot 0. That lets
					// GetSkinIndexByName return 0 for "not found" without clashing with a real
					// skin.
					skinIconNames.Add(string.Empty);
					foreach(SkinObject skin in OrderedSkins) {
						skinIconNames.Add(skin.SkinName);
					}
				}
				return skinIconNames;
			}
		}
		/// <summary>
		/// This needs both the name and the type to match, so a listed skin of another type yields
		/// false, just as an unknown name does.
		/// </summary>
		static bool ContainsName(string name, SkinType type) {
			foreach(SkinObject skinObject in OrderedSkins) {
				if(skinObject.SkinName == name && skinObject.SkinType == type)
					return true;
			}
			return false;
		}
		/// <summary>
		/// Returns the first entry whose name matches, or null for an unknown name. The category,
		/// order and appearance accessors below turn that null into their fallback values.
		/// </summary>
		static SkinObject GetSkinObject(string name) {
			foreach(SkinObject skinObject in OrderedSkins) {
				if(skinObject.SkinName == name) {
					return skinObject;
				}
			}
			return null;
		}
		/// <summary>
		/// True for any name absent from OrderedSkins, regardless of type. Every listed skin,
		/// including bonus and theme skins, counts as not custom.
		/// </summary>
		public static bool IsCustomSkin(string name) {
			foreach(SkinObject skinObject in OrderedSkins) {
				if(skinObject.SkinName == name) {
					return false;
				}
			}
			return true;
		}
		public static bool IsBonusSkin(string name) {
			return ContainsName(name, SkinType.Bonus);
		}
		public static bool IsStandardSkins(string name) {
			return ContainsName(name, SkinType.Standard);
		}
		public static bool IsThemeSkin(string name) {
			return ContainsName(name, SkinType.Theme);
		}
		/// <summary>
		/// -1 does not by itself mean unknown, because listed skins built without an explicit order
		/// also carry -1 from the SkinObject constructors (Caramel, for example).
		/// </summary>
		public static int GetSkinOrder(string name) {
			SkinObject skinObject = GetSkinObject(name);
			if(skinObject == null) {
				return -1;
			}
			return skinObject.Order;
		}
		/// <summary>
		/// Unknown names are reported as SkinCategory.Custom, which no entry in OrderedSkins uses.
		/// </summary>
		public static SkinCategory GetSkinCategory(string name) {
			SkinObject skinObject = GetSkinObject(name);
			if(skinObject == null) {
				return SkinCategory.Custom;
			}
			return skinObject.SkinCategory;
		}
		/// <summary>
		/// Unknown names yield SkinAppearanceType.None, while listed skins built without an
		/// appearance get Default from SkinObject.
		/// </summary>
		public static SkinAppearanceType GetSkinAppearanceType(string name) {
			SkinObject skinObject = GetSkinObject(name);
			if(skinObject == null) {
				return SkinAppearanceType.None;
			}
			return skinObject.AppearanceType;
		}
		public static ImageCollection SkinIconsSmall {
			get {
				if(_SkinIconsSmall == null) {
					// Slices the embedded 16x16 strip into 16-pixel images. The position of each
					// image in the strip is the index that GetImageIndexBySkinName computes from
					// SkinIconNames.
					_SkinIconsSmall = ImageHelper.CreateImageCollectionFromResources( "CYMENEX.Utils.Skins.Skins_Icons_16x16.png", typeof(SkinCollectionHelper).Assembly, new System.Drawing.Size(16, 16), Color.Empty);
				}
				return _SkinIconsSmall;
			}
		}
		public static ImageCollection SkinIconsLarge {
			get {
				if(_SkinIconsLarge == null) {
					// The 48x48 strip is read with the same index as the small one, so both strips
					// must keep their slots in the same order.
					_SkinIconsLarge = ImageHelper.CreateImageCollectionFromResources( "CYMENEX.Utils.Skins.Skins_Icons_48x48.png", typeof(SkinCollectionHelper).Assembly, new System.Drawing.Size(48, 48), Color.Empty);
				}
				return _SkinIconsLarge;
			}
		}
		public static SvgImageCollection SvgSkinIcons {
			get {
				if(_SvgSkinIcons == null) {
					_SvgSkinIcons = SvgImageCollection.FromResources("CYMENEX.Utils.Skins.SvgSkinIcons", typeof(SkinCollectionHelper).Assembly);
				}
				return _SvgSkinIcons;
			}
		}
		/// <summary>
		/// Clamps the index to slot 0 when it lies past the end of the small strip. For example, if
		/// the strip held 40 images and a skin sat at slot 45, its icon would come from slot 0.
		/// Only the small strip's count is checked, even when the index is used on the large strip.
		/// </summary>
		static int GetImageIndexBySkinName(string name) {
			int index = GetSkinIndexByName(name);
			if(index >= SkinIconsSmall.Images.Count) {
				index = 0;
			}
			return index;
		}
		/// <summary>
		/// Returns the position in SkinIconNames, which is the array index plus one for listed
		/// skins. Both an unknown name and the empty string return 0, because slot 0 holds
		/// string.Empty.
		/// </summary>
		public static int GetSkinIndexByName(string name) {
			for(int i = 0; i < SkinIconNames.Count; i++) {
				if(SkinIconNames[i].Equals(name)) {
					return i;
				}
			}
			return 0;
		}
		public static SvgImage GetSvgSkinIcon(string name) {
			// An icon stored under this exact name in the SVG collection is returned before any
			// other source is tried.
			SvgImage skinIcon = SkinCollectionHelper.SvgSkinIcons[name];
			if(skinIcon != null) return skinIcon;
			// Slot 0 means the name is unlisted or has no raster image, so the skin's own SVG icon
			// element in the common skin is tried. For a listed skin that does have a raster slot,
			// skinIcon is still null here, and that null is what the final branch returns.
			if(SkinCollectionHelper.GetImageIndexBySkinName(name) == 0) {
				var commonSkin = SkinManager.Default.GetSkin(SkinProductId.Common, name);
				if(commonSkin != null && commonSkin.Elements[CommonSkins.SkinSkinSvgIcon]!=null && commonSkin.Elements[CommonSkins.SkinSkinSvgIcon].ImageCore!=null && commonSkin.Elements[CommonSkins.SkinSkinSvgIcon].ImageCore.HasSvgImage ) {
					// The SVG images must be loaded before SvgImages[0] is read. If the first
					// image is still null after loading, the generic "CustomSkin" icon is used.
					commonSkin.Elements[CommonSkins.SkinSkinSvgIcon].ImageCore.LoadSvgImages();
					if(commonSkin.Elements[CommonSkins.SkinSkinSvgIcon].ImageCore.SvgImages[0].SvgImage == null) { return SkinCollectionHelper.SvgSkinIcons["CustomSkin"]; }
					return commonSkin.Elements[CommonSkins.SkinSkinSvgIcon].ImageCore.SvgImages[0].SvgImage;
				} else {
					// The "CustomSkin" icon is also used when the common skin is missing or lacks
					// an SVG icon element or image.
					return SkinCollectionHelper.SvgSkinIcons["CustomSkin"];
				}
			} else return skinIcon;
		}
		/// <summary>
		/// SVG icons are rendered at 48x48 for Large and at 16x16 for any other size, using the
		/// palette provider. Names with no SVG icon fall back to the raster strips through the
		/// clamped slot index.
		/// </summary>
		public static Image GetSkinIcon(string name, SkinIconsSize size, ISvgPaletteProvider provider) {
			if (SvgSkinIcons.ContainsKey(name)) {
				var svgSize = size == SkinIconsSize.Large ? new Size(48, 48) : new Size(16, 16);
				return SvgSkinIcons.GetImage(name, provider, svgSize);
			}
			int index = GetImageIndexBySkinName(name);
			if(size == SkinIconsSize.Large) {
				return SkinIconsLarge.Images[index];
			} else {
				return SkinIconsSmall.Images[index];
			}
		}

		/// <summary>
		/// This overload takes the same path as the palette version but renders the SVG without a
		/// palette provider.
		/// </summary>
		public static Image GetSkinIcon(string name, SkinIconsSize size) {
			if (SvgSkinIcons.ContainsKey(name)) {
				var svgSize = size == SkinIconsSize.Large ? new Size(48, 48) : new Size(16, 16);
				return SvgSkinIcons.GetImage(name, svgSize);
			}
			int index = GetImageIndexBySkinName(name);
			if(size == SkinIconsSize.Large) {
				return SkinIconsLarge.Images[index];
			} else {
				return SkinIconsSmall.Images[index];
			}
		}
	}
}
