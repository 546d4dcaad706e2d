/*
 * Builds a combo box editor whose drop-down lists MRU filter items, each with its own delete
 * action. The constructor keeps the filter popup object, and CreateRepositoryItem hands it to a
 * repository item that holds the items and the IsVisual flag. The nested popup form, list box,
 * painter and view info are created through each other's factory overrides. They read IsVisual
 * from that repository item to choose skin colors, highlight elements and a capped minimum width.
 * Clicking a delete action removes the item, then refreshes or closes the popup.
 */
namespace CYMENEX.XtraEditors.Internal
{
	using System.ComponentModel;
	using CYMENEX.Skins;
	using CYMENEX.Utils.Drawing;
	using CYMENEX.XtraEditors.Drawing;
	using CYMENEX.XtraEditors.Popup;
	using CYMENEX.XtraEditors.ViewInfo;
	using System.Drawing;
	using System.Runtime.CompilerServices;

	[ToolboxItem(false), EditorBrowsable(EditorBrowsableState.Never)]
	public sealed class MruFilterCombo<TFilter> : ComboBoxEdit where TFilter : class
	{
		private readonly IMRUFilterPopup<TFilter> filter;

		public MruFilterCombo(IMRUFilterPopup<TFilter> filter)
		{
			this.filter = filter;
		}

		/// <summary>
		/// Replaces the base repository item with one built around the stored filter, and links it
		/// back to this editor.
		/// </summary>
		protected sealed override void CreateRepositoryItem()
		{
			fProperties = new RepositoryItemMruFilterCombo<TFilter>(filter);
			fProperties.SetOwnerEdit(this);
		}

		protected internal sealed override bool AdvancedMode => false;

		protected internal sealed override bool HasItemActions => true;

		/// <summary>
		/// The as cast yields null if the base Properties is any other type, so code below relies
		/// on CreateRepositoryItem having supplied this type.
		/// </summary>
		private RepositoryItemMruFilterCombo<TFilter> Properties => base.Properties as RepositoryItemMruFilterCombo<TFilter>;

		/// <summary>
		/// Each list item gets a fresh collection holding only the delete action, so no base
		/// actions are kept.
		/// </summary>
		protected internal override void CreateItemActions(BaseListBoxViewInfo.ItemInfo itemInfo)
		{
			itemInfo.ActionInfo = new ListItemActionCollection();
			itemInfo.ActionInfo.Add(new MRUItemDeleteActionInfo(itemInfo));
		}

		/// <summary>
		/// Acts only on MRUFilterPopupItem entries, and stops without touching the repository item
		/// when SilentRemove returns false.
		/// </summary>
		protected internal override void OnActionItemClick(ListItemActionInfo action)
		{
			if (!(action.Item is MRUFilterPopupItem<TFilter> item))
			{
				return;
			}

			if (!SilentRemove(item))
			{
				return;
			}

			this.Properties.RemoveFilterItem(item);

			// The popup is rebuilt only while it is open. The CanShowPopup check then closes it
			// with Cancel when the removal leaves it unable to show.
			if (IsPopupOpen)
			{
				RefreshPopup();
			}

			if (!CanShowPopup)
			{
				ClosePopup(PopupCloseMode.Cancel);
			}
		}

		private sealed class MRUItemDeleteActionInfo : ListItemDeleteActionInfo
		{
			public MRUItemDeleteActionInfo(BaseListBoxViewInfo.ItemInfo info) : base(info)
			{
			}

			/// <summary>
			/// Prefers the common-skin MRU hover button and falls back to the editors-skin delete
			/// button when the common skin lacks that element.
			/// </summary>
			protected override SkinElement GetSkinElement(BaseListBoxControl listBoxControl)
			{
				Skin commonSkin = CommonSkins.GetSkin(listBoxControl.LookAndFeel);
				Skin editorSkin = EditorsSkins.GetSkin(listBoxControl.LookAndFeel);
				return commonSkin[CommonSkins.SkinMRUFilterPopupListBoxButtonHover]
					??
					editorSkin[EditorsSkins.SkinDeleteListBoxButton];
			}
		}
		protected override PopupBaseForm CreatePopupForm()
		{
			return new MruFilterComboPopupForm(this);
		}

		private sealed class MruFilterComboPopupForm : ComboBoxPopupListBoxForm
		{
			public MruFilterComboPopupForm(MruFilterCombo<TFilter> ownerEdit) : base(ownerEdit)
			{
			}

			protected sealed override PopupListBox CreateListBox()
			{
				return new MruFilterComboPopupListBox(this);
			}

			public RepositoryItemMruFilterCombo<TFilter> Properties => base.Properties as RepositoryItemMruFilterCombo<TFilter>;

			/// <summary>
			/// With IsVisual on, the width is capped at one hundred font heights. For a 14-pixel
			/// font the cap is 1400, so a base width of 1600 becomes 1400 and a base width of 900
			/// stays 900.
			/// </summary>
			public override int CalcMinimumComboWidth()
			{
				if (this.Properties.IsVisual)
				{
					GraphicsInfo info = ListBox.ViewInfo.GInfo;
					// The finally releases the graphics from AddGraphicsCache even if measuring
					// throws.
					try
					{
						GraphicsCache cache = info.AddGraphicsCache(null, ListBox.ScaleDPI);
						return System.Math.Min(ListBox.Appearance.GetFontHeight(cache) * 100, base.CalcMinimumComboWidth());
					}
					finally
					{
						info.ReleaseGraphics();
					}
				}
				else
				{
					return base.CalcMinimumComboWidth();
				}
			}
		}

		private sealed class MruFilterComboPopupListBox : ComboBoxPopupListBox
		{
			public MruFilterComboPopupListBox(MruFilterComboPopupForm ownerForm) : base(ownerForm)
			{
			}

			protected sealed override BaseControlPainter CreatePainter()
			{
				// One shared painter serves every list box, which works because it keeps no
				// per-control fields.
				return MruFilterComboPopupListBoxPainter.Default;
			}

			protected sealed override BaseStyleControlViewInfo CreateViewInfo()
			{
				return new MruFilterComboPopupListBoxViewInfo(this);
			}
		}

		private sealed class MruFilterComboPopupListBoxPainter : BaseListBoxPainter
		{
			internal static readonly MruFilterComboPopupListBoxPainter Default = new MruFilterComboPopupListBoxPainter();

			/// <summary>
			/// The background is filled before the items are drawn. With IsVisual on and a
			/// non-empty skin filter back color, that color is used; otherwise the appearance fill
			/// paints the content area.
			/// </summary>
			protected override void DrawContent(ControlGraphicsInfoArgs info)
			{
				Color? backColor = null;

				MruFilterComboPopupListBoxViewInfo viewInfo = info.ViewInfo as MruFilterComboPopupListBoxViewInfo;
				RepositoryItemMruFilterCombo<TFilter> properties = (viewInfo.OwnerControl as MruFilterComboPopupListBox).Properties as RepositoryItemMruFilterCombo<TFilter>;
				if (properties.IsVisual)
				{
					Color color = CommonSkins.GetSkin(properties.LookAndFeel).Properties.GetColor(CommonSkins.OptFilterControlBackColor);
					if (!color.IsEmpty)
					{
						backColor = color;
						info.Cache.FillRectangle(color, viewInfo.ContentRect);
					}
				}

				if (!backColor.HasValue)
				{
					viewInfo.PaintAppearance.FillRectangle(info.Cache, viewInfo.ContentRect);
				}

				DrawVisibleItems(info);
			}
		}

		private sealed class MruFilterComboPopupListBoxViewInfo : PopupListBoxViewInfo
		{
			public MruFilterComboPopupListBoxViewInfo(MruFilterComboPopupListBox owner) : base(owner)
			{
			}

			/// <summary>
			/// Skinned highlighting uses the MRU-specific skin painter; otherwise the plain combo
			/// item painter draws items.
			/// </summary>
			protected override BaseListBoxItemPainter CreateItemPainter()
			{
				if (this.IsSkinnedHighlightingEnabled)
				{
					return MruFilterComboBoxSkinItemPainter.Default;
				}
				return ComboBoxItemPainter.Instance;
			}

			private sealed class MruFilterComboBoxSkinItemPainter : ComboBoxSkinItemPainter
			{
				internal static readonly MruFilterComboBoxSkinItemPainter Default = new MruFilterComboBoxSkinItemPainter();

				/// <summary>
				/// With IsVisual on, the MRU-filter highlight element is preferred. If the skin
				/// lacks it, or IsVisual is off, the common highlighted-item element is used.
				/// </summary>
				protected override SkinElement GetSkinElement(BaseListBoxViewInfo viewInfo)
				{
					Skin commonSkin = CommonSkins.GetSkin(viewInfo.LookAndFeel);

					var listBox = viewInfo.OwnerControl as MruFilterComboPopupListBox;
					var properties = listBox.Properties as RepositoryItemMruFilterCombo<TFilter>;

					if (properties.IsVisual)
					{
						SkinElement element = commonSkin[CommonSkins.SkinHighlightedItemMruFilter];
						if (element != null)
						{
							return element;
						}
					}

					return commonSkin[CommonSkins.SkinHighlightedItem];
				}

				/// <summary>
				/// Picks the image frame from item state. A non-hot item gives -1 and a hot item
				/// gives 0. A hot and pressed item gives 2 only when the element has more than two
				/// images, so with two images it stays at 0.
				/// </summary>
				protected override int GetSkinElementImageIndex(ListBoxItemObjectInfoArgs e, SkinElement element)
				{
					int imageIndex = -1;
					if ((e.ItemState & ObjectState.Hot) != ObjectState.Normal)
					{
						imageIndex = 0;
						if ((e.ItemState & ObjectState.Pressed) != ObjectState.Normal)
						{
							if (element.HasImage && (element.Image.ImageCount > 2))
							{
								imageIndex = 2;
							}
						}
					}
					return imageIndex;
				}
			}
		}
	}
}
