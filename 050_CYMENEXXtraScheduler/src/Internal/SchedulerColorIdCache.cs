/*
 * Loads, once at construction, the skin primary color for every SchedulerColorId value that has
 * one, keeping both the color and a SolidBrush made from it. Lookups for ids with no skin color
 * return Color.Empty or null.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.XtraScheduler;
using CYMENEX.Skins;
using CYMENEX.LookAndFeel;

namespace CYMENEX.XtraScheduler.Internal
{
	internal class SchedulerColorIdCache : IDisposable
	{
		public SchedulerColorIdCache(UserLookAndFeel lookAndFeel) {
			LookAndFeel = lookAndFeel;
			BrushCache = new Dictionary<SchedulerColorId, Brush>();
			ColorCache = new Dictionary<SchedulerColorId, Color>();
			Init();
		}
		#region Properties
		public UserLookAndFeel LookAndFeel { get; }
		private Dictionary<SchedulerColorId, Brush> BrushCache { get; }
		private Dictionary<SchedulerColorId, Color> ColorCache { get; }
		#endregion
		public Brush GetBrush(SchedulerColorId colorId) {
			Brush result = null;
			if(BrushCache.TryGetValue(colorId, out result))
				return result;
			return null;
		}
		public Color GetColor(SchedulerColorId colorId) {
			Color result = Color.Empty;
			if(ColorCache.TryGetValue(colorId, out result))
				return result;
			return Color.Empty;
		}
		/// <summary>
		/// Brushes handed out by GetBrush are owned here and become unusable after this; the color
		/// cache stays filled.
		/// </summary>
		public void Dispose() {
			foreach(Brush item in BrushCache.Values) {
				item.Dispose();
			}
			BrushCache.Clear();
		}
		void Init() {
			foreach(SchedulerColorId item in Enum.GetValues(typeof(SchedulerColorId))) {
				string skinName = AppointmentLabel.GetSkinElementName(item);
				Color color = SchedulerSkinManager.GetOrLoadSkinValue(LookAndFeel, skinName, (Skin skin) => {
					return skin.Colors.GetPrimaryColor((object)skinName, Color.Empty);
				});
				// Ids without a skin color get no entry, which is why the getters fall back to
				// empty values.
				if(color == Color.Empty) continue;
				ColorCache.Add(item, color);
				BrushCache.Add(item, new SolidBrush(color));
			}
		}
	}
}
