/*
 * Wraps a single-choice picture gallery in a user control that keeps its background matched to the
 * current skin. A caller builds items with CreateItem and adds them to the list passed to
 * InitializeGallery. That method lays the items out in one or two rows and indexes them by Tag.
 * GetValue and SetValue then read and set the checked item by that Tag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using CYMENEX.Utils;
using CYMENEX.XtraBars.Ribbon;
using CYMENEX.XtraBars.Ribbon.Gallery;
using CYMENEX.XtraEditors;
using CYMENEX.Utils.Svg;
using CYMENEX.Skins;

namespace CYMENEX.DataAccess.UI.Native {
	[ToolboxItem(false)]
	public partial class WizardGallery : XtraUserControl {
		/// <summary>
		/// Maps each item's Tag to its item, so every Tag must be non-null. When two items share a
		/// Tag, the later one wins.
		/// </summary>
		readonly Dictionary<object, GalleryItem> itemsRepository;
		public int ColumnCount {
			get { return wizardGalleryControl.Gallery.ColumnCount; }
			set { wizardGalleryControl.Gallery.ColumnCount = value; }
		}
		public Size ImageSize {
			get { return wizardGalleryControl.Gallery.ImageSize; }
			set { wizardGalleryControl.Gallery.ImageSize = value; }
		}
		public DefaultBoolean ScaleImages {
			get { return wizardGalleryControl.Gallery.ScaleImages; }
			set { wizardGalleryControl.Gallery.ScaleImages = value; }
		}
		public GalleryControlGallery Gallery { get { return wizardGalleryControl.Gallery; } }
		public event GalleryItemEventHandler ItemCheckedChanged {
			add { wizardGalleryControl.Gallery.ItemCheckedChanged += value; }
			remove { wizardGalleryControl.Gallery.ItemCheckedChanged -= value; }
		}
		public event GalleryItemClickEventHandler ItemDoubleClick {
			add { wizardGalleryControl.Gallery.ItemDoubleClick += value; }
			remove { wizardGalleryControl.Gallery.ItemDoubleClick -= value; }
		}
		public WizardGallery() {
			InitializeComponent();
			// Subscribing here makes later skin changes repaint the background; the call below
			// covers the skin active at construction.
			LookAndFeel.StyleChanged += LookAndFeel_StyleChanged;
			ApplyBackColor();
			itemsRepository = new Dictionary<object, GalleryItem>();
		}
		void LookAndFeel_StyleChanged(object sender, System.EventArgs e) {
			ApplyBackColor();
		}
		void ApplyBackColor() {
			// Under a skin this uses the skin's form color, otherwise the system control color.
			BackColor = LookAndFeel.ActiveStyle == CYMENEX.LookAndFeel.ActiveLookAndFeelStyle.Skin ? CommonSkins.GetSkin(LookAndFeel)[CommonSkins.SkinForm].Color.GetBackColor() : System.Drawing.SystemColors.Control;
		}
		/// <summary>
		/// The designer sets SingleRadio check mode, so the first checked item's Tag is the
		/// selection. When nothing is checked, defaultValue is returned.
		/// </summary>
		public object GetValue(object defaultValue) {
			GalleryItem checkedItem = wizardGalleryControl.Gallery.GetCheckedItems().FirstOrDefault();
			return checkedItem == null ? defaultValue : checkedItem.Tag;
		}
		public void SetValue(object value) {
			GalleryItem item;
			// A value with no matching item is ignored; a null value throws, as Dictionary rejects
			// null keys.
			if(itemsRepository.TryGetValue(value, out item))
				item.Checked = true;
		}
		public void InitializeGallery(Action<IList<GalleryItem>> fillItems) {
			IList<GalleryItem> items = new List<GalleryItem>();
			fillItems(items);
			int count = items.Count;
			// Above four items, ColumnCount must be set before the grouping below. For example, 7
			// items give ceil(3.5) = 4 columns, so indices 0–3 form one group and 4–6 a second.
			if(count > 4) {
				Gallery.AutoFitColumns = false;
				Gallery.RowCount = 2;
				Gallery.ColumnCount = (int)Math.Ceiling(count / 2f);
				items.Select((x, i) => new { Value = x, Index = i })
					.GroupBy(x => x.Index / Gallery.ColumnCount)
					.ToList()
					.ForEach(gr => CreateGalleryItemGroup(gr.Select(v => v.Value).ToList()));
			}
			else
				CreateGalleryItemGroup(items);
			// GetAllItems spans all groups, so items from earlier calls are re-registered too.
			foreach(GalleryItem item in Gallery.GetAllItems())
				itemsRepository[item.Tag] = item;
		}
		void CreateGalleryItemGroup(IList<GalleryItem> items) {
			GalleryItemGroup galleryGroup = new GalleryItemGroup();
			galleryGroup.CaptionAlignment = GalleryItemGroupCaptionAlignment.Center;
			Gallery.Groups.Add(galleryGroup);
			galleryGroup.Items.AddRange(items.ToArray());
		}
		/// <summary>
		/// Only builds the item; it joins the gallery once added to the list in InitializeGallery.
		/// </summary>
		public GalleryItem CreateItem(string text, Image image, object tag) {
			GalleryItem item = CreateItemCore(text, tag);
			item.ImageOptions.Image = image;
			return item;
		}
		public GalleryItem CreateItem(string text, SvgImage image, object tag) {
			GalleryItem item = CreateItemCore(text, tag);
			item.ImageOptions.SvgImage = image;
			return item;
		}
		GalleryItem CreateItemCore(string text, object tag) {
			return new GalleryItem { Caption = text, Tag = tag };
		}
		public void SetSkinStyle(string skinName) {
			// Restyles only the inner gallery; this control's own LookAndFeel, which drives
			// BackColor, is unchanged.
			wizardGalleryControl.LookAndFeel.SetSkinStyle(skinName);
		}
		public void ClearGallery() {
			Gallery.Groups.Clear();
		}
	}
}
