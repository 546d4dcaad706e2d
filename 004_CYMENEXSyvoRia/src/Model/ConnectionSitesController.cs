/*
 * Tracks a drawing object's connection sites by site id. Each site holds the connectors attached
 * to it and gets its point and angle through the shared provider. A site is created on demand when
 * a connector registers or the site is queried, and it is removed when its last connector
 * unregisters. A move is first limited by the attached connectors and then applied to every site.
 * Invalidations and container notifications go to each site.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Model {
	#region ConnectionSiteTable
	/// <summary>
	/// Maps site id to site value; copying clones each value, so a copy never shares site objects
	/// with its source.
	/// </summary>
	internal class ConnectionSiteTable : Dictionary<int, ConnectionSiteValue>, ICloneable<ConnectionSiteTable>, ISupportsCopyFrom<ConnectionSiteTable> {
		public ConnectionSiteTable Clone() {
			ConnectionSiteTable result = new ConnectionSiteTable();
			result.CopyFrom(this);
			return result;
		}
		/// <summary>
		/// Clears first, so entries that exist here but not in the source do not survive the copy.
		/// </summary>
		public void CopyFrom(ConnectionSiteTable value) {
			Clear();
			foreach(var pair in value)
				Add(pair.Key, pair.Value.Clone());
		}
	}
	#endregion
	#region ConnectionSitesController
	internal class ConnectionSitesController : ICloneable<ConnectionSitesController>, ISupportsCopyFrom<ConnectionSitesController>, ISupportsInvalidate, ISupportsFloatingContainerNotifications {
		/// <summary>
		/// Site id to site: filled lazily by lookups and registrations, and shrunk only by
		/// UnregisterConnector.
		/// </summary>
		readonly ConnectionSiteTable connectionSites;
		readonly IConnectionSiteProvider connectionSiteProvider;
		public ConnectionSitesController(IConnectionSiteProvider connectionSiteProvider) {
			Guard.ArgumentNotNull(connectionSiteProvider, "connectionSiteProvider");
			this.connectionSiteProvider = connectionSiteProvider;
			this.connectionSites = new ConnectionSiteTable();
		}
		public PointF GetConnectionSitePoint(int connectionSiteId) {
			ConnectionSiteValue connectionSite = GetConnectionSiteById(connectionSiteId);
			return connectionSite.Point;
		}
		public int GetConnectionSiteAngle(int connectionSiteId) {
			ConnectionSiteValue connectionSite = GetConnectionSiteById(connectionSiteId);
			return connectionSite.Angle;
		}
		/// <summary>
		/// Returns the stored site or creates and stores one, so reading the point or angle of an
		/// unknown id leaves a new entry with no connectors in the table.
		/// </summary>
		ConnectionSiteValue GetConnectionSiteById(int connectionSiteId) {
			ConnectionSiteValue connectionSite;
			if(!connectionSites.TryGetValue(connectionSiteId, out connectionSite)) {
				connectionSite = new ConnectionSiteValue(connectionSiteId, connectionSiteProvider);
				connectionSites.Add(connectionSiteId, connectionSite);
			}
			return connectionSite;
		}
		/// <summary>
		/// For each axis, keeps whichever has the smallest absolute value: the request or any
		/// single-connected connector's limit. Each connector is asked with the original request,
		/// not the running minimum. Example: request Y -10, X 5 with one connector allowing Y -4, X
		/// 5 gives Y -4, X 5.
		/// </summary>
		public MoveFloatingObjectResult GetAllowedOffset(float offsetY, float offsetX) {
			MoveFloatingObjectResult result = new MoveFloatingObjectResult();
			float allowedOffsetY = offsetY;
			float allowedOffsetX = offsetX;
			foreach(ConnectionSiteValue connectionSite in connectionSites.Values) {
				foreach(IConnector connector in connectionSite.Connectors) {
					// Connectors attached at both ends are skipped and put no limit on the move.
					if(connector.HasTwoConnections)
						continue;
					float connectorOffsetY = connector.GetAllowedOffsetY(offsetY);
					float connectorOffsetX = connector.GetAllowedOffsetX(offsetX);
					if(Math.Abs(connectorOffsetY) < Math.Abs(allowedOffsetY))
						allowedOffsetY = connectorOffsetY;
					if(Math.Abs(connectorOffsetX) < Math.Abs(allowedOffsetX))
						allowedOffsetX = connectorOffsetX;
				}
			}
			result.RealOffsetY = allowedOffsetY;
			result.RealOffsetX = allowedOffsetX;
			return result;
		}
		public void ForceMoveConnectors(float offsetY, float offsetX) {
			foreach(ConnectionSiteValue connectionSite in connectionSites.Values)
				connectionSite.ForceMove(offsetY, offsetX);
		}
		/// <summary>
		/// Works on an array snapshot of the sites, walked from last to first, so the dictionary
		/// itself is not enumerated while each site disconnects.
		/// </summary>
		public void ForceDisconnect(int drawingId) {
			ConnectionSiteValue[] connectionSiteValues = connectionSites.Values.ToArray();
			for(int i = connectionSiteValues.Length - 1; i >= 0; i--) {
				connectionSiteValues[i].ForceDisconnect(drawingId);
			}
		}
		public void RegisterConnector(int connectionSiteId, IConnector connector) {
			ConnectionSiteValue connectionSite;
			if(!connectionSites.TryGetValue(connectionSiteId, out connectionSite)) {
				connectionSite = new ConnectionSiteValue(connectionSiteId, connectionSiteProvider);
				connectionSites.Add(connectionSiteId, connectionSite);
			}
			connectionSite.Connectors.Add(connector);
		}
		/// <summary>
		/// Unknown ids are ignored, and a site is dropped once its connector list becomes empty.
		/// </summary>
		public void UnregisterConnector(int connectionSiteId, IConnector connector) {
			ConnectionSiteValue connectionSite;
			if(!connectionSites.TryGetValue(connectionSiteId, out connectionSite))
				return;
			connectionSite.Connectors.Remove(connector);
			if(connectionSite.Connectors.Count == 0)
				connectionSites.Remove(connectionSiteId);
		}
		/// <summary>
		/// Only a move with both offsets positive passes unchanged. If either offset is zero or
		/// negative, the connector limits from GetAllowedOffset apply to both axes. Example: (3, 2)
		/// returns (3, 2), while (3, -2) is checked.
		/// </summary>
		public MoveFloatingObjectResult CalculateAllowedOffset(float offsetY, float offsetX) {
			MoveFloatingObjectResult result = new MoveFloatingObjectResult();
			if(offsetY > 0 && offsetX > 0) {
				result.RealOffsetY = offsetY;
				result.RealOffsetX = offsetX;
			}
			else {
				MoveFloatingObjectResult allowedOffset = GetAllowedOffset(offsetY, offsetX);
				result.RealOffsetY = allowedOffset.RealOffsetY;
				result.RealOffsetX = allowedOffset.RealOffsetX;
			}
			return result;
		}
		#region ICloneable<ConnectionSitesController> Members
		public ConnectionSitesController Clone() {
			ConnectionSitesController result = new ConnectionSitesController(connectionSiteProvider);
			result.CopyFrom(this);
			return result;
		}
		#endregion
		#region ISupportsCopyFrom<ConnectionSitesController> Members
		public void CopyFrom(ConnectionSitesController value) {
		}
		#endregion
		#region ISupportsInvalidate Members
		/// <summary>
		/// Invalidates every site's connectors with no notification actions, unlike Notify, which
		/// passes on the actions it receives.
		/// </summary>
		public void Invalidate() {
			foreach(ConnectionSiteValue connectionSite in connectionSites.Values)
				connectionSite.InvalidateConnectors(FloatingContainerNotificationActions.None);
		}
		#endregion
		#region ISupportsFloatingContainerNotifications Members
		public void Notify(FloatingContainerNotificationActions actions) {
			foreach(ConnectionSiteValue connectionSite in connectionSites.Values)
				connectionSite.InvalidateConnectors(actions);
		}
		#endregion
	}
	#endregion
}
