/*
 * Holds the chart context menu's name as a shared constant.
 */
namespace Norvetor.ModelCreator.Core
{
    public static class ChartNames
    {
        public const string CHART_CONTEXT_MENU_NAME = "OPEN CONTEXT MENU";
    }
}
