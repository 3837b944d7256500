/*
 * Names the chart context menu's captions and item names as constants, so the menu items and any
 * code that looks an item up share one spelling.
 */
namespace Norvetor.ModelCreator.Chart
{
    /// <summary>
    ///     The captions of the chart's context menu; a caption without its spaces is the item's name.
    /// </summary>
    internal static class ChartResources
    {
        /// <summary>
        /// The space a caption drops to form its item name, as "Model points" becomes
        /// ModelPointsName.
        /// </summary>
        public const string NameSeparator = " ";
        public const string ModelPoints = "Model points";
        public const string ModelPointsName = "ModelPoints";
        public const string MaskPoints = "Mask points";
        public const string MaskPointsName = "MaskPoints";
        public const string LoadModelPoints = "Load model points";
        public const string SaveModelPoints = "Save model points";
        public const string ClearModelPoints = "Clear model points";
        public const string LoadMaskPoints = "Load mask points";
        public const string SaveMaskPoints = "Save mask points";
        public const string ClearMaskPoints = "Clear mask points";
        public const string ShowHidePolarChart = "Show or hide polar chart";
        public const string Customization = "Customization";
    }
}
