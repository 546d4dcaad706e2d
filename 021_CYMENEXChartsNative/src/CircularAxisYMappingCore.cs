namespace CYMENEX.Charts.Native
{
    /// <summary>
    /// Class provides mapping methods for circular chart value coordinates (value) into local coordinates (scaled and positioned to screen)
    /// </summary>
    public class CircularAxisYMappingCore : SingleIntervalMappingCore
    {
        /// <summary>
        /// Mapping of values for the value axis of circular charts over the given length;
        /// everything is handled by the base class.
        /// </summary>
        public CircularAxisYMappingCore(IAxisData axis, double length)
          : base(axis, length)
        { }
    }
}
