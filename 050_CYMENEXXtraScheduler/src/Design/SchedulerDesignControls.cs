/*
 * Buttons that run a scheduler command when clicked and take their Enabled state from that
 * command's UI state. The preferred size is cached and reset whenever text, images, look-and-feel,
 * style or DPI change. Under a skin, the button is painted with the scheduler skin's
 * command-button element. For the "Valentine" skin its minimum width is raised to the glyph width.
 * A label control with text caching is also declared.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.LookAndFeel;
using CYMENEX.Skins;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.XtraScheduler;
using CYMENEX.XtraScheduler.Commands;
using CYMENEX.XtraScheduler.Design;
using CYMENEX.XtraScheduler.Services;

namespace CYMENEX.XtraScheduler.Design {
	[DXToolboxItem(false)]
	public class SchedulerSimpleCommandButton : SimpleButton {
		SchedulerControl scheduler;
		SchedulerCommandId commandId;
		/// <summary>
		/// Holds the last CalcBestSize result; Size.Empty marks it as stale.
		/// </summary>
		Size cachedSize = Size.Empty;
		
		public SchedulerSimpleCommandButton() : base() {
			SetStyle(ControlStyles.CacheText, true);
		}
		public SchedulerControl Scheduler { get { return scheduler; } set { if (scheduler == value) return; scheduler = value; } }
		internal SchedulerCommandId CommandId { get { return commandId; } set { if (commandId == value) return; commandId = value; } }
		internal void UpdateUIState() {
			// Creates a fresh command on each call. If there is no factory service or no command,
			// Enabled is left unchanged.
			SchedulerCommand command = Scheduler.GetService<ISchedulerCommandFactoryService>()?.CreateCommand(CommandId);
			if (command == null)
				return;
			CYMENEX.Utils.Commands.ICommandUIState state = command.CreateDefaultCommandUIState();
			command.UpdateUIState(state);
			Enabled = state.Enabled;
		}
		protected override void OnClick(EventArgs e) {
			// Without a scheduler or a real command id the click is swallowed, so Click
			// subscribers are not notified.
			if (Scheduler == null || CommandId == SchedulerCommandId.None)
				return;
			SchedulerCommand command = Scheduler.GetService<ISchedulerCommandFactoryService>().CreateCommand(CommandId);
			if (command == null)
				return;
			// The command runs before base.OnClick, so Click handlers see its effects.
			command.Execute();
			base.OnClick(e);
		}
		protected override void OnTextChanged(EventArgs e) {
			base.OnTextChanged(e);
			SetDirty();
		}
		protected override void OnImageOptionsChanged(object sender, CYMENEX.Utils.ImageOptionsChangedEventArgs args) {
			base.OnImageOptionsChanged(sender, args);
			SetDirty();
		}
		protected override void OnLookAndFeelChanged(object sender, EventArgs e) {
			base.OnLookAndFeelChanged(sender, e);
			SetDirty();
		}
		protected override void OnStyleChanged(EventArgs e) {
			base.OnStyleChanged(e);
			SetDirty();
		}
		protected override void OnScaleDpiChanged() {
			base.OnScaleDpiChanged();
			SetDirty();
		}
		/// <summary>
		/// Clears the cache so the next CalcBestSize measures again.
		/// </summary>
		internal void SetDirty() {
			this.cachedSize = Size.Empty;
		}
		/// <summary>
		/// Measures once and reuses the result until SetDirty runs. For example, after a text
		/// change the first call measures anew and later calls return the cached size.
		/// </summary>
		public override Size CalcBestSize() {
			if (this.cachedSize.IsEmpty) 
				this.cachedSize = base.CalcBestSize();
			return this.cachedSize;
		}
		
		protected override BaseStyleControlViewInfo CreateViewInfo() { return new SchedulerCommandButtonViewInfo(this); }
		class SchedulerCommandButtonViewInfo : SimpleButtonViewInfo {
			public SchedulerCommandButtonViewInfo(SimpleButton owner) : base(owner) {
			}
			protected override EditorButtonPainter GetButtonPainter() {
				// Falls back to the default look-and-feel when the owner has none.
				CYMENEX.LookAndFeel.UserLookAndFeel lookAndFeel = OwnerControl.LookAndFeel != null ? OwnerControl.LookAndFeel : CYMENEX.LookAndFeel.UserLookAndFeel.Default;
				if (lookAndFeel.ActiveStyle == ActiveLookAndFeelStyle.Skin) {
					SchedulerSkinEditorButtonPainter painter = new SchedulerSkinEditorButtonPainter(lookAndFeel);
					return painter;
				}
				return base.GetButtonPainter();
			}
		}
		class SchedulerSkinEditorButtonPainter : SkinEditorButtonPainter {
			const string LegacyValentineSkinName = "Valentine";
			public SchedulerSkinEditorButtonPainter(CYMENEX.LookAndFeel.UserLookAndFeel lookAndFeel) : base(lookAndFeel) { }
			/// <summary>
			/// Uses the scheduler skin's command-button element when both the skin and the element
			/// exist; otherwise it uses the standard editor button element.
			/// </summary>
			protected override SkinElement GetSkinElement(EditorButtonObjectInfoArgs e, ButtonPredefines kind) {
				Skin skin = SchedulerSkins.GetSkin(this.Provider);
				if (skin != null) {
					SkinElement element = skin[SchedulerSkins.SkinCommandButton];
					if (element != null)
						return element;
				}
				return base.GetSkinElement(e, kind);
			}
			/// <summary>
			/// Only for the "Valentine" skin with a loaded element image: a width of 20 with a
			/// 32-pixel-wide glyph becomes 32, while X, Y and height are kept.
			/// </summary>
			public override Rectangle CalcObjectMinBounds(CYMENEX.Utils.Drawing.ObjectInfoArgs e) {
				Rectangle rect = base.CalcObjectMinBounds(e);
				CYMENEX.Skins.ISkinProvider provider = GetSkinProvider();
				if (provider == null || !IsLegacySkinWithWrongImage(provider.SkinName))
					return rect;
				if (info.Element == null || info.Element.Image == null || info.Element.Image.Image == null)
					return rect;
				int glyphWidth = info.Element.Image.Image.Width;
				if (rect.Width < glyphWidth)
					return new Rectangle(rect.X, rect.Y, glyphWidth, rect.Height);
				return rect;
			}
			bool IsLegacySkinWithWrongImage(string skinName) {
				return skinName == LegacyValentineSkinName;
			}
		}
	}
	[DXToolboxItem(false)]
	public class SchedulerLabelControl : LabelControl {
		public SchedulerLabelControl() : base() {
			SetStyle(ControlStyles.CacheText, true);
		}
	}
}
