/*
 * Drawing object contract that connectors attach to: an id, bounds, connection-site geometry by
 * site id, connector registration, and forced moves or disconnects.
 */
using CYMENEX.Office;
using System.Drawing;

namespace CYMENEX.SyvoRia.Model {
    #region ISupportsConnections
    public interface ISupportsConnections : ISupportsCopyFrom<ISupportsConnections>, ISupportsAllowedOffsetCalculation, IDrawingRemovedNotifier {
        // Identification
        int Id { get; }

        // Binding information
        PointF GetConnectionSitePoint(int connectionSiteId);
        RectangleL GetBounds();
        int GetConnectionSiteAngle(int connectionSiteId);

        /// <summary>
        /// Register and unregister take the same site id and connector, so they are meant to be
        /// used as a pair.
        /// </summary>
        void RegisterConnector(int connectionSiteId, IConnector connector);
        void UnregisterConnector(int connectionSiteId, IConnector connector);
        /// <summary>
        /// Offsets are passed Y first, then X, matching CalculateAllowedOffset.
        /// </summary>
        void ForceMoveConnectors(float offsetY, float offsetX);
        void ForceDisconnect(int drawingId);
        void InvalidateConnectors();
    }
    #endregion  
}
