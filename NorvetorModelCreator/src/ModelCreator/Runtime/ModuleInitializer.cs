using System.Runtime.CompilerServices;

namespace ModelCreator.Runtime
{
	internal partial class ModuleInitializer
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void Initialize()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ModuleInitializer()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static ModuleInitializer()
		{
		}

		private static bool initialized;
	}
}
