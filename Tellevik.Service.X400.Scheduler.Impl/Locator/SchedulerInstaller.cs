/*
 * Registers the scheduler and its logger with a Windsor container: each resolve of IScheduler
 * yields a new Scheduler, while all of them get the one SchedulerLogger instance the container
 * holds.
 */
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using Tellevik.Service.X400.Scheduler.Shared;
using Tellevik.Service.X400.Scheduler.Impl;

namespace Tellevik.Service.X400.Scheduler.Impl.Locator {
    public class SchedulerInstaller : IWindsorInstaller {
        public void Install(IWindsorContainer container, Castle.MicroKernel.SubSystems.Configuration.IConfigurationStore store) {
            container.Register(
                Component.For<IScheduler>().ImplementedBy<Scheduler>().LifestyleTransient()
            );
            container.Register(
                Component.For<ISchedulerLogger>().ImplementedBy<SchedulerLogger>().LifestyleSingleton()
            );
        }
    }
}
