/*
 * Exercises the data-access layer, the retention decorator, repository setup and the retention
 * cleanup loop where no database answers. Each test checks one of two things: validation that
 * rejects input before any connection, or how a connection failure is reported to the caller. The
 * cleanup test wires the service through the shared background DAL factory and its global settings
 * before starting the loop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using VideoOS.IM.Common.Dto.DtoModels.Implementations.Incident;
using VideoOS.IM.Common.Dto.DtoModels.Implementations.IncidentSequence;
using VideoOS.IM.Common.Service.Abstractions;
using VideoOS.IM.Server.Logger;
using VideoOS.IM.Server.Service;
using VideoOS.IM.Server.Repository.EntityFramework.Setup;
using VideoOS.IM.Server.Service.DALImplementation;
using VideoOS.IM.Server.Service.RetentionTimes;
using VideoOS.IM.Server.Service.RetentionTimes.Decorators;
using VideoOS.IM.Server.Service.Time;
using Xunit;

// SQL Server does not run here: the data-access jobs run to the connection, to 127.0.0.1.
public class ServiceTests
{
    /// <summary>
    /// Port 1 and a two-second connect timeout keep each failed database attempt short.
    /// </summary>
    private const string ConnectionString = "Server=127.0.0.1,1;Database=IncidentManager;User Id=sa;Password=x;Connect Timeout=2";

    /// <summary>
    /// Runs once before any test in the class, so the shared logger is ready before any DAL writes
    /// to it.
    /// </summary>
    static ServiceTests() => LoggerProvider.Instance.InitLogger(Path.Combine(Path.GetTempPath(), "im-service-test"));

    [Fact]
    public async Task CreateIncident_StagesItThenReportsTheFailedSave()
    {
        var dal = new DtoLocalServiceDAL(ConnectionString);

        // The staged incident comes back with Start filled in even though the failed save leaves
        // Success false.
        var response = await dal.GetIncidentDAL().CreateAsync(new DtoIncident { Description = "Break-in" });

        Assert.False(response.Success);
        Assert.Equal("Break-in", response.Value.Description);
        Assert.NotNull(response.Value.Start);
    }

    [Fact]
    public async Task RefusedInputs_AreRejectedBeforeTheDatabase()
    {
        var dal = new DtoLocalServiceDAL(ConnectionString);

        // An empty id set, a sequence with only StartTime set and a negative day count are each
        // refused with an argument exception.
        await Assert.ThrowsAsync<ArgumentException>(() => dal.GetIncidentDAL().DeleteRangeAsync(new HashSet<long>()));
        await Assert.ThrowsAsync<ArgumentNullException>(() => dal.GetIncidentSequenceDAL().CreateAsync(new DtoIncidentSequence { StartTime = DateTime.UtcNow }));
        Assert.Throws<ArgumentException>(() => new RetentionTimeIncidentDecorator().Decorate(new List<DtoIncident>(), -1));
    }

    [Fact]
    public void RetentionDecorator_MovesCreationTimeByTheKeptDays()
    {
        var incident = new DtoIncident { TimeCreated = new DateTime(2024, 1, 1) };
        new RetentionTimeIncidentDecorator().Decorate(new[] { incident }, 30);
        // Thirty kept days move TimeCreated forward by thirty days.
        Assert.Equal(new DateTime(2024, 1, 31), incident.TimeCreated);
    }

    [Fact]
    public void InitializeRepository_RunsToTheConnection()
    {
        // Initialize is expected to throw once it tries to connect.
        var error = Record.Exception(() => new InitializeRepository().Initialize(ConnectionString));
        Assert.NotNull(error);
    }

    [Fact]
    public async Task RetentionCleanup_KeepsRunningPastAFailedPassUntilStopped()
    {
        // The shared background factory is pointed at the unreachable connection before the DAL
        // for the service is taken from it.
        GlobalWebApiAppDALInstanceSelector.GetDtoDALImplementationForBackground = () => new DtoLocalServiceDAL(ConnectionString);
        var dal = (ADtoDAL)GlobalWebApiAppDALInstanceSelector.GetDtoDALImplementationForBackground();
        // Loads global settings so dal.GlobalSettingsManager is ready to hand to the service.
        dal.RefreshGlobalSettingsManager();
        var service = (IncidentRetentionTimeCleanupService)IncidentRetentionTimeCleanupService.Instance;
        service.InitApplyIncidentRetentionAfter(new RetentionTimeIncidentDecorator(), new UtcLocalTimeProvider(), dal.GlobalSettingsManager);

        // Every pass fails at the database; the loop goes on until it is stopped.
        var run = service.StartApplyingRetentionTimeCleanupAsync(TimeSpan.FromMilliseconds(50));
        // One second at a 50 ms interval allows many failing passes before the stop.
        await Task.Delay(1000);
        service.StopApplyingRetentionTimeCleanup();
        // Awaiting the task shows the loop ends after Stop without throwing.
        await run;

        Assert.False(service.IsIncidentRetentionTimeRunning);
    }
}
