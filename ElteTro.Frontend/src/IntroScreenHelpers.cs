/*
 * Reads and writes the per-user "ShowIntro" flag under one registry key in the current user's
 * hive. A missing key or value reads as "show the intro", and a write stores 1 or 0.
 */
using System;
using Microsoft.Win32;

namespace ElteTro.Frontend
{
    public class IntroScreenHelpers
    {
        static public bool ShouldShowIntro()
        {
            RegistryKey regView = Registry.CurrentUser.OpenSubKey("Software\\Artificial Dynamics\\ElteTro");
            if (regView == null)
            {
                return true;
            }

            object val = regView.GetValue("ShowIntro");
            // The key is closed before its value is read, so none of the returns below needs any
            // cleanup.
            regView.Close();

            if (val == null)
            {
                return true;
            }

            int iShow = Convert.ToInt32(val);
            // Only a stored 1 means show; a stored 0 or 2, for example, returns false.
            if (iShow == 1)
            {
                return true;
            }

            return false;
        }

        static public void SetShouldShowIntro(bool bShow)
        {
            RegistryKey regEdit = Registry.CurrentUser.CreateSubKey("Software\\Artificial Dynamics\\ElteTro");
            if (regEdit != null)
            {
                regEdit.SetValue("ShowIntro", bShow ? 1 : 0);
                regEdit.Close();
            }
        }
    }
}
