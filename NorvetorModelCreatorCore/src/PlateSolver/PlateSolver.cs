using System.Diagnostics;
using System.Globalization;
using System.IO;
using Norvetor.ModelCreator.Core.EquipmentProfiles;
using Norvetor.ModelCreator.Core.Logging;
using Norvetor.ModelCreator.Core.PlateSolveParameterHelper;
using Norvetor.ModelCreator.Core.SupportedSoftware;
using Norvetor.ModelCreator.Core.Utilities;

namespace Norvetor.ModelCreator.Core.PlateSolver
{
    /// <summary>
    ///     Solves an image with the profile's solver program: it is given the expected azimuth and elevation,
    ///     the regions to search, the catalog, the image and the focal length, and writes the solved position, or a failure,
    ///     beside the image in a .apm file ("az,el,1" when solved).
    /// </summary>
    public sealed class ExternalPlateSolver(ISoftwareRegistry softwareRegistry, ILogger logger)
    {
        public static UtilitiesSupported GetUtility(PlateSolverEnum solver) => solver switch
        {
            PlateSolverEnum.PinPoint => UtilitiesSupported.PinPoint,
            PlateSolverEnum.AllSky => UtilitiesSupported.AllSky,
            _ => UtilitiesSupported.PlateSolve2
        };

        public bool TrySolve(IProfile profile, string imagePath, double az, double el, out double solvedAz, out double solvedEl)
        {
            solvedAz = solvedEl = double.NaN;
            var details = softwareRegistry.GetUtilityDetails(GetUtility(profile.PlateSolver));
            if (details == null)
            {
                logger.LogError($"{profile.PlateSolver.GetDescriptionFromEnum()} is not installed", LogCategory.ModelRun);
                return false;
            }

            var arguments = string.Format(CultureInfo.InvariantCulture, "{0},{1},{2},{3},{4},1,{5}", az, el, (int)profile.PlateSolve2Regions,
                profile.PinPointCatalog, imagePath, profile.FocalLength);
            using (var process = Process.Start(new ProcessStartInfo(details.Path) { ArgumentList = { arguments } }))
            {
                process.WaitForExit();
            }

            var result = Path.ChangeExtension(imagePath, ".apm");
            var values = File.Exists(result) ? File.ReadAllText(result).Trim().Split(',') : new[] { "0", "0", "-1" };
            if (values.Length < 3 || values[2] != "1")
            {
                return false;
            }

            solvedAz = double.Parse(values[0], CultureInfo.InvariantCulture);
            solvedEl = double.Parse(values[1], CultureInfo.InvariantCulture);
            return true;
        }
    }

    /// <summary>
    ///     The All Sky plate solver; its index wizard downloads the star indexes it solves with.
    /// </summary>
    public sealed class AllSkySolver(ISoftwareRegistry softwareRegistry, ILogger logger)
        : AbstractUtility(softwareRegistry, logger, UtilitiesSupported.AllSkyIndexWizard)
    {
        public void IndexWizard() => Start(string.Empty);
    }
}
