/*
 * Runs jobs at most once per clock minute. Run polls the local clock every second and hands the
 * time to Step. Step ignores repeat calls within the same hour and minute, then executes each
 * enabled job whose Match accepts that time. A job that returns a positive code is disabled, and a
 * negative code is only logged.
 */
using Tellevik.Service.X400.Scheduler.Shared;
using System;
using System.Collections.Generic;
using System.Threading;

namespace Tellevik.Service.X400.Scheduler.Impl {
    public class Scheduler: IScheduler {
        ISchedulerLogger Logger;

        private IList<IJob> _jobs = new List<IJob>();

        public Scheduler(ISchedulerLogger logger) {
            Logger = logger;
            ShouldRun = true;
        }

        public bool ShouldRun { get; set; }

        public IList<IJob> Jobs {
            get {
                return _jobs;
            }
        }
        /// <summary>
        /// Starting at -1 guarantees the first Step runs jobs, since Hour and Minute are never
        /// negative.
        /// </summary>
        private int lastHour = -1;
        private int lastMinute = -1;

        void IScheduler.Run() {
            while (ShouldRun) {
                Step(DateTime.Now);

                Thread.Sleep(TimeSpan.FromSeconds(1));
            }
        }

        public void Step(DateTime current) {
            // The default DateTime value is rejected as an unset time.
            if (current == new DateTime()) {
                throw new ArgumentOutOfRangeException("current");
            }

            var h = current.Hour;
            var m = current.Minute;
            // Only hour and minute are compared, so steps at 10:15:00 and 10:15:59 run jobs once,
            // and 10:16:00 runs them again.
            if (lastHour == h && lastMinute == m) {
                return;
            }
            lastHour = h;
            lastMinute = m;

            foreach (var job in Jobs) {
                if (job.Disabled) {
                    continue;
                }

                if (!job.Match(h, m)) {
                    continue;
                }

                Logger.Info("Starting job {0}", job.Name);
                int result = job.Exec();
                if (result > 0) {
                    Logger.Error("Disabling job {0}, return code was {1}", job.Name, result);
                    // The flag stays set, so later minutes skip the job at the Disabled check
                    // above.
                    job.Disabled = true;
                }

                if (result < 0) {
                    Logger.Error("Job {0} returned {1}", job.Name, result);
                }
            }
        }
    }
}
