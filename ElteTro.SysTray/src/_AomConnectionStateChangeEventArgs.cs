/*
 * Carries one connection-state change from a live connection manager to event handlers. It holds
 * the manager that raised the change, the state it reached, a well-known error code and any
 * exception. All four are set once by the constructor and exposed read-only.
 */
using System;
using ValroTro.Aom.BranchManagement;

namespace ElteTro.SysTray
{
    public class _AomConnectionStateChangeEventArgs : EventArgs
    {
        private ILiveConnectionManager _mgr;
        private ConnectionManagerState _state;
        private ConnectionManagerWellKnownError _wellKnownError;
        private Exception _exception;

        /// <summary>
        /// Stores the arguments as given with no null checks, so Manager and Exception are null
        /// whenever the caller passes null.
        /// </summary>
        public _AomConnectionStateChangeEventArgs(ILiveConnectionManager mgr, ConnectionManagerState state, ConnectionManagerWellKnownError wellKnownError, Exception exception)
        {
            _mgr = mgr;
            _state = state;
            _wellKnownError = wellKnownError;
            _exception = exception;
        }

        public ILiveConnectionManager Manager
        {
            get
            {
                return this._mgr;
            }
        }
        public ConnectionManagerState State
        {
            get
            {
                return this._state;
            }
        }
        public ConnectionManagerWellKnownError WellKnownError
        {
            get
            {
                return this._wellKnownError;
            }
        }
        public Exception Exception
        {
            get
            {
                return this._exception;
            }
        }
    }
}
