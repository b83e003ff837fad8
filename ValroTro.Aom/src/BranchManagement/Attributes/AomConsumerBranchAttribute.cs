/*
 * Attribute carrying a branch name for the agent and an AOM schema class name as public fields; it
 * has no behaviour.
 */
using System;

namespace ValroTro.Aom.BranchManagement.Attributes
{
    /// <summary>
    /// Use this attribute to communicate what the branch name should be on the agent
    /// </summary>
    public class AomConsumerBranchAttribute : Attribute
    {
        public string BranchNameOnAgent;
        public string AomSchemaClassName;
    }
}
