/*
 * Holds an Initialize method and constructors whose bodies are all empty.
 */
namespace ModelCreator.Runtime
{
	internal partial class ModuleInitializer
	{
		internal static void Initialize()
		{
		}

		public ModuleInitializer()
		{
		}

		static ModuleInitializer()
		{
		}

		private static bool initialized;
	}
}
