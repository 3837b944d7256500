/*
 * Holds the default point colours as hex strings and the default log colours as System.Drawing
 * colours, with WPF Media copies for the interface.
 */
namespace Norvetor.ModelCreator
{
    /// <summary>
    ///     The default log and point colours, as the settings start with them.
    /// </summary>
    internal static class ApplicationDefaults
    {
        /// <summary>
        /// These equal the first colour strings in the OxyPlotPointSeries attributes for base and
        /// refinement points, and the second strings for the Next, failed and successful states.
        /// </summary>
        public const string DefaultBasePointColor = "#FF1E90FF";
        public const string DefaultRefinementPointColor = "#FFFFA500";
        public const string DefaultNextPointColor = "#FFFFFF00";
        public const string DefaultSolveFailedColor = "#FFFF0000";
        public const string DefaultSolveSuccessfulColor = "#FF00FF00";

        public static readonly System.Drawing.Color DefaultLogInfoSystemColor = System.Drawing.Color.Black;
        public static readonly System.Drawing.Color DefaultLogWarningSystemColor = System.Drawing.Color.DarkOrange;
        public static readonly System.Drawing.Color DefaultLogErrorSystemColor = System.Drawing.Color.Red;

        /// <summary>
        /// Each read builds a new Media colour from the System.Drawing one, copying the alpha and
        /// the three channels unchanged.
        /// </summary>
        public static System.Windows.Media.Color DefaultLogInfoMediaColor => ToMediaColor(DefaultLogInfoSystemColor);

        public static System.Windows.Media.Color DefaultLogWarningMediaColor => ToMediaColor(DefaultLogWarningSystemColor);

        public static System.Windows.Media.Color DefaultLogErrorMediaColor => ToMediaColor(DefaultLogErrorSystemColor);

        private static System.Windows.Media.Color ToMediaColor(System.Drawing.Color color) =>
            System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B);
    }
}
