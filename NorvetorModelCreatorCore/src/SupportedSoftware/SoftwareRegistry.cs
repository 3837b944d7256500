/*
 * Finds the supported outside programs by checking fixed install paths under the ProgramFiles(x86)
 * folder, and remembers the ones that exist. FindSoftware rebuilds that set from scratch each
 * time. GetUtilityDetails returns null for any program that was not found, including before
 * FindSoftware has run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Norvetor.ModelCreator.Core.Logging;

namespace Norvetor.ModelCreator.Core.SupportedSoftware
{
    public sealed record SoftwareDetails(UtilitiesSupported Utility, string Path);

    public interface ISoftwareRegistry
    {
        void FindSoftware();

        SoftwareDetails GetUtilityDetails(UtilitiesSupported utility);
    }

    /// <summary>
    ///     Finds the supported programs where their installers put them, under the programs folder
    ///     that the ProgramFiles(x86) environment setting names.
    /// </summary>
    public sealed class SoftwareRegistry : ISoftwareRegistry
    {
        /// <summary>
        /// Paths relative to the programs folder, written with backslashes.
        /// </summary>
        private static readonly Dictionary<UtilitiesSupported, string> Locations = new()
        {
            [UtilitiesSupported.VirtualKeypad] = @"10micron\VirtualKeypad\VirtualKeypad.exe",
            [UtilitiesSupported.QCIUpdater] = @"10micron\UpdaterQCI\UpdaterQCI.exe",
            [UtilitiesSupported.PlateSolve2] = @"PlaneWave Instruments\PlateSolve2\PlateSolve2.exe",
            [UtilitiesSupported.PinPoint] = @"PinPoint\PinPoint.exe",
            [UtilitiesSupported.AllSky] = @"AllSkyPlateSolver\AllSkyPlateSolver.exe",
            [UtilitiesSupported.AllSkyIndexWizard] = @"AllSkyPlateSolver\IndexWizard.exe",
            [UtilitiesSupported.SGP] = @"Sequence Generator\Sequence Generator.exe",
            [UtilitiesSupported.NINA] = @"NINA\NINA.exe"
        };

        /// <summary>
        /// Holds only the programs whose file existed at the last FindSoftware call.
        /// </summary>
        private readonly Dictionary<UtilitiesSupported, SoftwareDetails> found = new();
        private readonly ILogger logger;

        public SoftwareRegistry(ILogger logger)
        {
            this.logger = logger;
        }

        public void FindSoftware()
        {
            // Clearing first means a program removed since the last search is no longer reported.
            found.Clear();
            // If the variable is missing, the relative paths resolve against the current directory
            // instead.
            var programs = Environment.GetEnvironmentVariable("ProgramFiles(x86)") ?? string.Empty;
            foreach (var (utility, location) in Locations)
            {
                // The separator is swapped so the relative path matches the platform's, and
                // Path.Combine joins it to the programs folder.
                var path = Path.Combine(programs, location.Replace('\\', Path.DirectorySeparatorChar));
                if (File.Exists(path))
                {
                    found[utility] = new SoftwareDetails(utility, path);
                    logger.LogInfo($"Found {utility} at {path}", LogCategory.Application);
                }
            }
        }

        /// <summary>
        /// Returns null rather than throwing for a program not found.
        /// </summary>
        public SoftwareDetails GetUtilityDetails(UtilitiesSupported utility) => found.GetValueOrDefault(utility);
    }
}
