namespace CYMENEX.SyvoRia.Model {
    #region ISeriesWithMarker
    /// <summary>
    /// A chart series that has markers.
    /// </summary>
    public interface ISeriesWithMarker  {
        Marker Marker { get; }
    }
    #endregion
}
