/*
 * Shows fixed modal notices through TaskDialogWrapper, each titled with the full application title
 * and offering only an OK button. The two connection notices mean different things: the error says
 * an operation failed, while the warning says editing can go on but takes effect only once the
 * agent next starts.
 */
using System;
using System.Windows.Forms;

using ElteTro.Frontend.Properties;
using ElteTro.Frontend.Common;

namespace ElteTro.Frontend
{
	/// <summary>
	/// Summary description for Messages.
	/// </summary>
	internal static class Messages
	{
		public static void ShowNoAlphaFeature(Form owner)
		{
            String sTitle = Resources.ApplicationTitleFull;
			// Unlike the two connection notices, this call passes no icon argument.
			TaskDialogWrapper.Show(owner, 
				"Sorry this feature is not implemented in the Beta version",
				"Feature not implemented",
				sTitle, 
				TaskDialogWrapper.TaskDialogButtons.OK);				
		}

        public static void ShowNoConnectionError(Form owner)
        {
            String sTitle = Resources.ApplicationTitleFull;
            // For cases where an operation needed the agent and could not finish.
            TaskDialogWrapper.Show(owner,
                "The connection to the ElteTro Agent is down, could not complete the operation.",
                "Connection not available",
                sTitle,
                TaskDialogWrapper.TaskDialogButtons.OK,
                TaskDialogWrapper.TaskDialogIcon.Custom);
        }

        /// <summary>
        /// For cases where the agent is down but editing can still continue.
        /// </summary>
        public static void ShowNoConnectionWarning(Form owner)
        {
            String sTitle = Resources.ApplicationTitleFull;
            TaskDialogWrapper.Show(owner,
                "The connection to the ElteTro Agent is down.\n\nYou can still edit your ElteTro configuration but your changes will have no effect until the ElteTro Agent is next started.",
                "Connection not available",
                sTitle,
                TaskDialogWrapper.TaskDialogButtons.OK,
                TaskDialogWrapper.TaskDialogIcon.Custom);
        }
	}
}
