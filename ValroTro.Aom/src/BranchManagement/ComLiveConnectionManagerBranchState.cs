/*
 * Holds the state of one branch: its object, a cookie, its name on the agent and its BranchType.
 */

namespace ValroTro.Aom.BranchManagement
{
    public class ComLiveConnectionManagerBranchState
    {
        public AomObjectBase BranchObject;
        public string BranchCookie;
        public string BranchNameOnAgent;
        public ValroTro.Aom.BranchManagement.BranchType BranchType;
        /// <summary>
        /// A new state starts with cookie "0" and BranchType None, while the object and the agent
        /// name stay null until they are assigned.
        /// </summary>
        public ComLiveConnectionManagerBranchState()
        {
            BranchCookie = "0";
            BranchType = BranchType.None;
        }
    }
}
