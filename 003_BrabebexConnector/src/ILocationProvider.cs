using System;

namespace Brabebex.Connector {
    /// <summary>
    /// Describes GPS data received from native platform
    /// </summary>
#pragma warning disable RECS0062
    public interface ILocationProvider {
        /// <summary>
        /// Fired, when coordinate have been changed on a significant value
        /// </summary>
        event Action<Location> OnSignificantLocationChange;

        /// <summary>
        /// Current GPS coordinates
        /// </summary>
        Location CurrentLocation { get; }

        /// <summary>
        /// Last known GPS coordinates
        /// </summary>
        Location LastKnownLocation { get; }
    }
#pragma warning restore
}
