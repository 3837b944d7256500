/*
 * Wraps one Ninject kernel with extensions off; Init must run before Get, which fails while the
 * kernel is null, and a later Init replaces the kernel.
 */
using Ninject;
using Ninject.Modules;

namespace Norvetor.ModelCreator.Core.DependencyInjection
{
    /// <summary>
    ///     The program's dependency injection container.
    /// </summary>
    public static class IoC
    {
        private static IKernel kernel;

        public static void Init(params INinjectModule[] modules)
        {
            kernel = new StandardKernel(new NinjectSettings { LoadExtensions = false }, modules);
        }

        public static T Get<T>() => kernel.Get<T>();
    }
}
