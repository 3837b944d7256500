/*
 * Enumerates modelling options; each carries a Description attribute whose text equals its member
 * name.
 */
using System.ComponentModel;

namespace Norvetor.ModelCreator.CommandLine
{
	internal enum CommandLineModellingOptions
	{
		[Description("ClearExisting")]
		ClearExisting,
		[Description("IncludeBase")]
		IncludeBase,
		[Description("IncludeRefinement")]
		IncludeRefinement,
		[Description("ExcludeSuccessful")]
		ExcludeSuccessful
	}
}
