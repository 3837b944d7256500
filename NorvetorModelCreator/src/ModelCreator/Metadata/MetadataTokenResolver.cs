/*
 * Resolves metadata tokens to runtime type and field handles within the first module of the
 * assembly that holds this class. The static constructor stores that module's handle once, before
 * any resolve call, and both resolvers read it from the shared static field.
 */
using System;
using System.Reflection;

namespace ModelCreator.Metadata
{
	internal partial class MetadataTokenResolver
	{
		internal static RuntimeTypeHandle ResolveTypeHandle(int token)
		{
			return MetadataTokenResolver.moduleHandle.GetRuntimeTypeHandleFromMetadataToken(token);
		}

		internal static RuntimeFieldHandle ResolveFieldHandle(int token)
		{
			return MetadataTokenResolver.moduleHandle.GetRuntimeFieldHandleFromMetadataToken(token);
		}

		public MetadataTokenResolver()
		{
		}

		static MetadataTokenResolver()
		{
			MetadataTokenResolver.moduleHandle = MetadataTokenResolver.GetModuleHandle(((object[])MetadataTokenResolver.GetModules(MetadataTokenResolver.GetTypeFromHandle(typeof(MetadataTokenResolver).TypeHandle).Assembly))[0]);
		}

		/// <summary>
		/// Return fixed results and take no input.
		/// </summary>
		internal static bool ReturnTrue()
		{
			return true;
		}

		internal static bool ReturnFalse()
		{
			return false;
		}

		internal static Type GetTypeFromHandle(RuntimeTypeHandle handle)
		{
			return Type.GetTypeFromHandle(handle);
		}

		internal static object GetModules(object assembly)
		{
			return ((Assembly)assembly).GetModules();
		}

		internal static ModuleHandle GetModuleHandle(object module)
		{
			return ((Module)module).ModuleHandle;
		}

		internal static ModuleHandle moduleHandle;
	}
}
