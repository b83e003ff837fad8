/*
 * Record of one branch: its name, type, value object, managing IBranchManager and its name on the
 * agent.
 */
namespace ValroTro.Aom.BranchManagement
{
	public class BranchRecord
	{
        public string BranchName;
		public AomObjectBase BranchValue;
        public IBranchManager BranchManager;
        public BranchType BranchType;
        public string BranchNameOnAgent;
                
		public BranchRecord()
		{
		}

		/// <summary>
		/// Leaves BranchValue and BranchManager null; no constructor sets BranchNameOnAgent, so it
		/// is assigned directly.
		/// </summary>
		public BranchRecord(string branchName, BranchType branchType)
		{			
			this.BranchName = branchName;
			this.BranchType = branchType;
		}

		public BranchRecord(string branchName, BranchType branchType, AomObjectBase branchValue, IBranchManager branchManager)
		{
			this.BranchName = branchName;
			this.BranchType = branchType;
			this.BranchValue = branchValue;
			this.BranchManager = branchManager;
		}
	}
}
