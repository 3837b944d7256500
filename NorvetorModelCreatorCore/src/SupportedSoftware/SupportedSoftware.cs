/*
 * Enums the settings choose from. Their Description attributes give the display text, and their
 * marker attributes set flags that EnumUtil reads back. The plate-solver and catalog enums sit in
 * their own namespaces beside the software enums.
 */
using System.ComponentModel;
using Norvetor.ModelCreator.Core.Utilities;

namespace Norvetor.ModelCreator.Core.SupportedSoftware
{
    public enum CameraSoftwareSupported
    {
        /// <summary>
        /// The CameraChooserEnabled marker makes GetCameraChooserEnabled return true for this
        /// value.
        /// </summary>
        [Description("ASCOM"), CameraChooserEnabled]
        ASCOM,
        [Description("SGP"), CameraChooserEnabled]
        SGP,
        [Description("NINA"), CameraChooserEnabled]
        NINA,
        /// <summary>
        /// This member has no chooser marker, so GetCameraChooserEnabled returns false for it.
        /// </summary>
        [Description("Camera software")]
        CameraSoftwareSupported
    }

    public enum CameraEnum
    {
        [Description("Astronomy camera")]
        AstronomyCamera,
        /// <summary>
        /// Only this camera type carries the DSLR port marker.
        /// </summary>
        [Description("DSLR camera"), HasDSLRPortSetting]
        DslrCamera
    }

    public enum EvoKit
    {
        [Description("EvoKit"), IsDSLRCamera]
        EvoKit
    }

    /// <summary>
    ///     The outside programs the program works with.
    /// </summary>
    public enum UtilitiesSupported
    {
        /// <summary>
        /// Each value is a key in SoftwareRegistry's table of install paths.
        /// </summary>
        VirtualKeypad,
        QCIUpdater,
        PlateSolve2,
        PinPoint,
        AllSky,
        AllSkyIndexWizard,
        SGP,
        NINA
    }
}

namespace Norvetor.ModelCreator.Core.PlateSolveParameterHelper
{
    public enum PlateSolverEnum
    {
        [Description("PlateSolve2")]
        PlateSolve2,
        [Description("PinPoint")]
        PinPoint,
        [Description("All Sky")]
        AllSky
    }

    /// <summary>
    /// The numeric values equal the region counts, so casting a value to int gives the count
    /// itself, 100, 500 or 1000.
    /// </summary>
    public enum PlateSolve2RegionsEnum
    {
        [Description("100")]
        Regions100 = 100,
        [Description("500")]
        Regions500 = 500,
        [Description("1000")]
        Regions1000 = 1000
    }
}

namespace Norvetor.ModelCreator.Core.PinPointCatalogHelper
{
    /// <summary>
    /// The descriptions are the catalogs' display names, which EnumUtil can map back to values.
    /// </summary>
    public enum PinPointCatalogEnum
    {
        [Description("GSC 1.1")]
        Gsc,
        [Description("USNO A2.0")]
        UsnoA2,
        [Description("UCAC4")]
        Ucac4
    }
}
