/*
 * Caches appointment-status brushes keyed by color and status type, creating each with
 * SchedulerBrushHelper on first request and returning the same instance afterward. Texture brushes
 * are translated by the offset that is current when they are first cached. Dispose disposes every
 * cached brush and empties the cache, so brushes handed out earlier must not be used after it.
 */
using CYMENEX.Properties;
using CYMENEX.Utils;
using CYMENEX.XtraScheduler.Extensions;
using CYMENEX.XtraScheduler.Internal;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace CYMENEX.XtraScheduler.Drawing {

	public class SchedulerBrushCache : IDisposable {
		readonly Dictionary<SchedulerBrushKey, Brush> cache;
		/// <summary>
		/// Read only in CacheBrush, so a later SetBrushOffset call does not move brushes already
		/// cached.
		/// </summary>
		Point brushOffset = Point.Empty;
		public SchedulerBrushCache() {
			this.cache = new Dictionary<SchedulerBrushKey, Brush>();
		}
		public void Dispose() {
			this.Dispose(true);
		}
		protected virtual void Dispose(bool isDisposing) {
			if(isDisposing) {
				foreach(KeyValuePair<SchedulerBrushKey, Brush> pair in cache) {
					pair.Value.Dispose();
				}
				cache.Clear();
			}
		}
		private void CacheBrush(SchedulerBrushKey key, Brush brush) {
			TextureBrush textureBrush = brush as TextureBrush;
			if(textureBrush != null) {
				// to preserve brush.Image stretching
				textureBrush.TranslateTransform(brushOffset.X, brushOffset.Y);
			}
			cache.Add(key, brush);
		}
		/// <summary>
		/// Colors compare with System.Drawing equality, which also checks how a color was named, so
		/// a known color and an ARGB color of the same value produce two separate cache entries.
		/// </summary>
		public Brush GetBrush(Color color, AppointmentStatusType type) {
			SchedulerBrushKey key = new SchedulerBrushKey(color, type);
			if(cache.ContainsKey(key)) {
				return cache[key];
			} else {
				Brush result = SchedulerBrushHelper.GetCellBrushByStatusType(type, color);
				CacheBrush(key, result);
				return result;
			}
		}
		/// <summary>
		/// Timeline brushes are keyed with Color.Empty, so they share keys with GetBrush;
		/// GetBrush(Color.Empty, type) returns whichever brush was cached first for that type.
		/// </summary>
		public Brush GetTimelineBrush(AppointmentStatusType type) {
			SchedulerBrushKey key = new SchedulerBrushKey(Color.Empty, type);
			if(cache.ContainsKey(key)) {
				return cache[key];
			} else {
				Brush result = SchedulerBrushHelper.GetTimelineBrushByStatusType(type);
				CacheBrush(key, result);
				return result;
			}
		}
		public void SetBrushOffset(Point brushOffset) {
			this.brushOffset = brushOffset;
		}

		/// <summary>
		/// Color and Type are set only in the constructor, so the hash computed there stays valid
		/// for use as a dictionary key.
		/// </summary>
		class SchedulerBrushKey {
			public SchedulerBrushKey(Color color, AppointmentStatusType type) {
				this.Color = color;
				this.Type = type;
				this.hashCode = HashCodeHelper.CalculateGeneric(Color, Type);
			}
			private Color Color { get; set; }
			private AppointmentStatusType Type { get; set; }
			public override bool Equals(object obj) {
				SchedulerBrushKey key = obj as SchedulerBrushKey;
				if(key == null) return false;
				return key.Color == Color && key.Type == Type;					
			}
			private readonly int hashCode;
			public override int GetHashCode() {
				return hashCode;
			}
		}

	}
}
