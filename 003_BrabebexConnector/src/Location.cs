namespace Brabebex.Connector
{
    /// <summary>
    /// GPS location, part of Connector API
    /// </summary>
#pragma warning disable RECS0062
    public class Location
    {
        public double LatitudeDegrees;
        public double LongitudeDegrees;
        /// <summary>
        /// Negative infinity marks an accuracy that is unknown or not measured.
        /// </summary>
        public double AccuracyMeters = double.NegativeInfinity;

        /// <summary>
        /// Never assigned, so it is always null.
        /// </summary>
        public static readonly Location None;
    }

#pragma warning restore
}
