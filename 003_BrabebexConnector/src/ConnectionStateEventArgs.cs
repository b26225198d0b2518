using System;

namespace Brabebex.Connector {
    /// <summary>
    /// Describe possible values for event, when user connection status has been changed
    /// </summary>
    public enum ConnectionState {
        /// <summary>
        /// Value 0, also the default for an uninitialised ConnectionState.
        /// </summary>
        Online,
        /// <summary>
        /// Paired with a non-null Error in ConnectionStateEventArgs when the failure cause is
        /// known.
        /// </summary>
        Error,
        Offline
    }

#pragma warning disable RECS0062
    /// <summary>
    /// Immutable once constructed, so every handler of one event sees the same values.
    /// </summary>
    public class ConnectionStateEventArgs : EventArgs {
        private readonly ConnectionState _connectionState;
        private readonly Exception _error;

        /// <summary>
        /// Pass null for error when the state change was not caused by a failure.
        /// </summary>
        public ConnectionStateEventArgs(ConnectionState connectionState, Exception error) {
            _connectionState = connectionState;
            _error = error;
        }

        /// <summary>
        /// New user's state: Online, Error, Offline
        /// </summary>
        public ConnectionState ConnectionState {
            get { return _connectionState; }
        }

        /// <summary>
        /// If connection state has been changed wit error in result
        /// </summary>
        public Exception Error {
            // May be null, in particular for Online and Offline changes.
            get { return _error; }
        }
    }
#pragma warning restore
}
