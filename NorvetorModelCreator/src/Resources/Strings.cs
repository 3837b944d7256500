namespace Norvetor.ModelCreator.Properties
{
    /// <summary>
    ///     The texts the program shows and the messages its charts wait for.
    /// </summary>
    internal static class Strings
    {
        public static string ShowLabels => "Show labels";

        public static string HideLabels => "Hide labels";

        public static string RunModelPauseCaption => "Paused";

        public static string MessageBoxCaption => "Model Creator";

        public static string ProblemAscomNotFound => "The ASCOM Platform 6.2 or later was not found. Please install it and start the program again.";

        public static string ProblemFrameworkVersionTooSmall => "The .NET Framework 4.8 or later was not found. Please install it and start the program again.";
    }
}
