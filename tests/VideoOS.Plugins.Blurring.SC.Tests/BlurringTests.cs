using System;
using System.Linq;
using VideoOS.Platform;
using VideoOS.Plugins.Blurring.Common.Domain;
using VideoOS.Plugins.Blurring.Common.Infrastructure.Interfaces;
using VideoOS.Plugins.Blurring.MC.Infrastructure;
using VideoOS.Plugins.Blurring.MC.Presentation.ViewModels;
using VideoOS.Plugins.Blurring.SC.Application;
using VideoOS.Plugins.Blurring.SC.Domain.Interfaces;
using VideoOS.Plugins.Blurring.SC.Infrastructure;
using VideoOS.Plugins.Blurring.SC.Infrastructure.Providers;
using VideoOS.Plugins.Blurring.SC.Presentation.ViewModels;
using Xunit;

namespace VideoOS.Plugins.Blurring.SC.Tests
{
    // The tests share the host stand-in's singletons (configuration, licences, roles), so they run one at a time.
    [CollectionDefinition("host", DisableParallelization = true)]
    public class HostCollection { }

    [Collection("host")]
    public class BlurringTests
    {
        /// <summary>
        /// One bundle id serves the whole class; tests stay apart because each replaces the host
        /// configuration before using the repository.
        /// </summary>
        private static readonly Guid BundleId = Guid.NewGuid();

        [Fact]
        public void AdminSetsTheTimeoutInRangeAndStoresItPerBundle()
        {
            Configuration.Instance = new Configuration();
            var repository = new BlurringConfigurationRepository(BundleId);
            var configuration = (BlurringConfiguration)repository.Get();
            Assert.Equal(TimeSpan.FromMinutes(BlurringConfiguration.DefaultTimeoutMinutes), configuration.Timeout);
            var viewModel = new BlurringConfigurationViewModel(configuration, repository, new NoAuditLog());

            viewModel.TimeoutMinutes = 0; // out of range: ignored
            // The rejected write left the loaded default in place, 5 minutes here.
            Assert.Equal(5, viewModel.TimeoutMinutes);
            viewModel.TimeoutMinutes = 10;
            // One step up from 10, so Save should store 11 minutes.
            viewModel.IncrementTimeout.Execute(null);
            Assert.True(viewModel.Save());

            // A new repository instance reads the value back from the host configuration, not from
            // the instance that saved it.
            var stored = (BlurringConfiguration)new BlurringConfigurationRepository(BundleId).Get();
            Assert.Equal(TimeSpan.FromMinutes(11), stored.Timeout);
            Assert.Equal("11 minutes", stored.ReportProperties.Single().Value);
        }

        [Fact]
        public void OpeningTheControlBlursTheCameraUntilItIsDisabled()
        {
            Configuration.Instance = new Configuration();
            var configuration = (BlurringConfiguration)new BlurringConfigurationRepository(BundleId).Get();
            // The two-minute timeout is stored before BlurEffectRepository is built, because that
            // repository takes its default timeout from the stored configuration.
            configuration.Timeout = TimeSpan.FromMinutes(2);
            new BlurringConfigurationRepository(BundleId).Save(configuration);

            var camera = Guid.NewGuid();
            var repository = new BlurEffectRepository(new BlurDefaultTimeoutProvider(new BlurringConfigurationProvider()));
            // Constructing the view model already blurs the camera at DefaultBlurringLevel.
            var viewModel = new BlurringViewModel(repository, camera);
            Assert.Equal(BlurringViewModel.DefaultBlurringLevel, repository.Get(camera).Level);
            // Expiry should lie about two minutes ahead; the ten-second margin allows for time
            // spent since the blur was created.
            Assert.InRange(viewModel.BlurringExpiringTime - DateTime.UtcNow, TimeSpan.FromSeconds(110), TimeSpan.FromMinutes(2));

            // A slider value of 1.0 becomes level 100 in the repository, and at that level full
            // blurring is no longer offered.
            viewModel.BlurSliderLevel = 1.0;
            Assert.Equal(100, repository.Get(camera).Level);
            Assert.False(viewModel.ApplyFullBlurring.CanExecute(null));

            viewModel.DisableBlurring.Execute(null);
            Assert.Null(repository.Get(camera));
            // With no blur left, a slider value far out of range still surfaces as an
            // OverflowException.
            Assert.Throws<OverflowException>(() => viewModel.BlurSliderLevel = 1e10);
        }

        [Fact]
        public void ExpiredBlurIsRemovedWhenTheTimerFires()
        {
            Configuration.Instance = new Configuration();
            var configuration = (BlurringConfiguration)new BlurringConfigurationRepository(BundleId).Get();
            // With a zero timeout the blur created below is due by the time the timer fires.
            configuration.Timeout = TimeSpan.Zero;
            new BlurringConfigurationRepository(BundleId).Save(configuration);
            var repository = new BlurEffectRepository(new BlurDefaultTimeoutProvider(new BlurringConfigurationProvider()));
            var timer = new ManualTimer();
            var handler = new BlurTimeoutHandler(repository, timer);
            // Initialized while no blur exists; the timer is expected to start only once one is
            // created.
            handler.Initialize();

            var camera = Guid.NewGuid();
            repository.CreateOrUpdate(30, camera);
            Assert.True(timer.IsRunning);
            timer.Fire();
            Assert.Null(repository.Get(camera));
            Assert.False(timer.IsRunning);
            handler.Close();
        }

        /// <summary>
        /// Timer driven by the test: Start only records the request, and Fire clears IsRunning
        /// before raising OnTimeout, so a running timer afterwards means the handler restarted it.
        /// </summary>
        private sealed class ManualTimer : ITimer
        {
            public event EventHandler OnTimeout;
            public DateTime StartedTime { get; private set; }
            public TimeSpan TimeLeft => TimeSpan.Zero;
            public TimeSpan Interval { get; private set; }
            public bool IsRunning { get; private set; }
            public void Start(TimeSpan timeout) { Interval = timeout; IsRunning = true; StartedTime = DateTime.UtcNow; }
            public void Stop() { IsRunning = false; }
            public void Fire() { IsRunning = false; OnTimeout?.Invoke(this, EventArgs.Empty); }
        }

        /// <summary>
        /// Logs nothing and completes at once, so Save does not wait on logging.
        /// </summary>
        private sealed class NoAuditLog : IBlurringAuditLogger
        {
            public System.Threading.Tasks.Task TimerSettingModifiedAsync(int minutes) => System.Threading.Tasks.Task.CompletedTask;
        }
    }
}
