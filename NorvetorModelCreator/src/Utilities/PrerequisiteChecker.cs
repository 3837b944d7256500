/*
 * Checks the local machine registry for an ASCOM Platform of version 6.2 or later and for a .NET
 * Framework 4 release number at or above a fixed threshold. A message box is shown for each check
 * that fails. CheckPrerequisites runs both checks in turn and records the combined outcome in
 * HadErrors, so HadErrors means nothing until CheckPrerequisites has run. Both checks read the
 * 32-bit view of HKLM.
 */
using Microsoft.Win32;
using Norvetor.ModelCreator.Properties;
using System;
using System.Windows;

namespace Norvetor.ModelCreator.Utilities
{
    internal sealed class PrerequisiteChecker
    {
        /// <summary>
        /// Stays false until CheckPrerequisites runs, then is true if either check failed.
        /// </summary>
        public bool HadErrors
        {
            get;
            private set;
        }

        /// <summary>
        /// Both checks always run, so both messages can appear one after the other, each blocking
        /// until dismissed.
        /// </summary>
        public void CheckPrerequisites()
        {
            bool hasAscom = CheckAscomPresent();

            // if missing ASCOM then show the relevant message 
            if (!hasAscom)
            {
                MessageBox.Show(Strings.ProblemAscomNotFound, Strings.MessageBoxCaption, MessageBoxButton.OK);
            }

            bool hasDotNetversion = CheckDotNetVersion();

            if (!hasDotNetversion)
            {
                MessageBox.Show(Strings.ProblemFrameworkVersionTooSmall, Strings.MessageBoxCaption, MessageBoxButton.OK);
            }

            HadErrors = !hasAscom || !hasDotNetversion;
        }

        /// <summary>
        /// Returns true at the first subkey that passes all three filters below; returns false if
        /// the parent key is absent or no subkey passes.
        /// </summary>
        private static bool CheckAscomPresent()
        {
            // Pick the key to search depending on whether the OS is 32bit or 64bit
            string keyPath = Environment.Is64BitOperatingSystem
                ? @"Software\WOW6432Node\ASCOM"
                : @"Software\ASCOM";

            using RegistryKey baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
            using RegistryKey parentKey = baseKey.OpenSubKey(keyPath);

            if (parentKey == null)
                return false;

            string[] subKeyNames = parentKey.GetSubKeyNames();

            // Check each entry for an ASCOM Platform of version 6.2 or later
            for (int index = 0; index < subKeyNames.Length; index++)
            {
                using RegistryKey subKey = parentKey.OpenSubKey(subKeyNames[index]);

                if (subKey == null)
                    continue;

                // Convert.ToString gives an empty string for a missing value, so IndexOf returns
                // -1 and the entry is skipped instead of throwing.
                if (Convert.ToString(subKey.GetValue("Platform")).IndexOf("ASCOM", StringComparison.CurrentCultureIgnoreCase) < 0)
                    continue;

                Version version;
                if (!Version.TryParse(Convert.ToString(subKey.GetValue("Version")), out version))
                    continue;

                // For example, "6.1" is skipped while "6.2" and "7.0" pass; "6" never gets here
                // because Version.TryParse needs at least two components.
                if (version.Major < 6 || (version.Major == 6 && version.Minor < 2))
                    continue;

                return true;
            }

            return false;
        }

        private static bool CheckDotNetVersion()
        {
            bool isInstalled = true;
            using RegistryKey baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
            using (RegistryKey ndpKey = baseKey.OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full\"))
            {
                if (ndpKey != null && ndpKey.GetValue(@"Release") != null)
                {
                    // Release is read as an integer; any value below the threshold marks the
                    // framework as too old.
                    if ((int)ndpKey.GetValue(@"Release") < 528040)
                        isInstalled = false;
                    else
                        isInstalled = true;
                }
                else
                    Console.WriteLine(@".NET Framework Version 4.5 of higher not detected.");
            }

            return isInstalled;
        }
    }
}
