/*
 * Static locator over one Castle Windsor container, built lazily and filled by the installers
 * found in the scheduler implementation assembly. GetScheduler and GetSchedulerLogger resolve from
 * that container, so they only succeed if those installers register IScheduler and
 * ISchedulerLogger.
 */
namespace Tellevik.Service.X400.Scheduler.Shared.Locator
{
    using Castle.Windsor;
    using System;
    using Castle.Windsor.Installer;
    using Castle.MicroKernel.Registration;

    public class SchedulerLocator
    {
        /// <summary>
        /// Built on first use and kept for the process; Reset disposes and drops it so the next
        /// access builds a fresh container and reinstalls.
        /// </summary>
        private static WindsorContainer _container = null;
        private static WindsorContainer Container
        {
            get
            {
                if (_container == null)
                {
                    _container = new WindsorContainer();
                    // The assembly is loaded by its full strong name, so the version and key token
                    // here must match the deployed implementation assembly.
                    _container.Install(FromAssembly.Named("Tellevik.Service.X400.Scheduler.Impl, Version=1.0.0.0, Culture=neutral, PublicKeyToken=0c657262f77b6bfb"));
                }
                return _container;
            }
        }
        public static void Reset()
        {
            _container?.Dispose();
            _container = null;
        }
        public static void Register<T>(T instance) where T : class
        {
            // IsDefault makes this instance take precedence over any component the installers
            // registered for T.
            Container.Register(Component.For<T>().Instance(instance).IsDefault());
        }
        public static IScheduler GetScheduler()
        {
            return Container.Resolve<IScheduler>();
        }
        public static ISchedulerLogger GetSchedulerLogger()
        {
            return Container.Resolve<ISchedulerLogger>();
        }
    }
}
