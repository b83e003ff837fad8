/*
 * Carries one connection-manager state change as event data: the manager that changed, its new
 * state, a well-known error code and any exception. The constructor fixes all four values, and
 * afterwards they can only be read, so a handler sees exactly what the raiser passed.
 */
using System;
using ValroTro.Aom.BranchManagement;

namespace ElteTro.Frontend
{
    public class _AomConnectionStateChangeEventArgs : EventArgs
    {
        ILiveConnectionManager _mgr;
        ConnectionManagerState _state;
        ConnectionManagerWellKnownError _wellKnownError;
        Exception _exception;

        /// <summary>
        /// Each argument is stored exactly as given and none is checked, so the manager or the
        /// exception may be null.
        /// </summary>
        public _AomConnectionStateChangeEventArgs(
            ILiveConnectionManager mgr, 
            ConnectionManagerState state, 
            ConnectionManagerWellKnownError wellKnownError, 
            Exception exception)
        {
            _mgr = mgr;
            _state = state;
            _wellKnownError = wellKnownError;
            _exception = exception;
        }
        
        public ILiveConnectionManager Manager
        {
            get { return _mgr; }
        }
        public ConnectionManagerState State
        {
            get { return _state; }
        }
        public ConnectionManagerWellKnownError WellKnownError
        {
            get { return _wellKnownError; }
        }
        public Exception Exception
        {
            get { return _exception; }
        }
    }



    
}
