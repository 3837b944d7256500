using System.IO;

namespace Norvetor.ModelCreator.Properties
{
    /// <summary>
    ///     The images the program ships.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        ///     The sign shown over the chart while a model run is paused (a blank placeholder image).
        /// </summary>
        public static Stream PauseSign => typeof(Resources).Assembly.GetManifestResourceStream("PauseSign.png");
    }
}
