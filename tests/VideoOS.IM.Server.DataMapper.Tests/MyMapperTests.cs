/*
 * Maps a repository response holding a list of incidents into its client form, then maps one
 * converted item back. Null entries are dropped. Type and sequence count carry over, status texts
 * are derived from the sequence count, and a paging object is set. On the way back only the Id
 * survives, with Type left null.
 */
using System.Collections.Generic;
using System.Linq;
using VideoOS.IM.Server.DataMapper.CustomMapperFramework;
using VideoOS.IM.Server.RepositoryModel.Model.Implementations.DynamicalDataTypesAndOptions;
using VideoOS.IM.Server.RepositoryModel.Model.Implementations.Incident;
using VideoOS.IM.Server.RepositoryModel.Model.Implementations.IncidentSequence;
using VideoOS.IM.Server.RepositoryModel.ResponseObjectModels.Common;
using Xunit;

public class MyMapperTests
{
    [Fact]
    public void IncidentListResponse_ConvertsValuesStatusTextAndPaging()
    {
        var incident = new RepoIncident { Id = 7, Description = "Break-in", Type = new RepoDynamicalDataTypesAndOptions { Id = 3, Title = "Theft" }, SequencesList = new List<RepoIncidentSequence> { new RepoIncidentSequence(), new RepoIncidentSequence() } };
        // The source holds three entries, one of them null, and the converted list is expected to
        // hold two, so nulls are skipped rather than mapped.
        var response = new RepositoryResponseBase<IEnumerable<RepoIncident>> { Success = true, Value = new[] { incident, null, new RepoIncident { Id = 8 } } }.Convert();

        Assert.True(response.Success);
        Assert.Equal(2, response.Value.Count);
        Assert.Equal("Theft", response.Value[0].Type.Title);
        Assert.Equal(2, response.Value[0].SequencesCount);
        // Two sequences give a count-based text, while the second incident has no sequences and
        // gets the fixed no-videos text.
        Assert.Equal("2 Videos in Incident", response.Value[0].DynamicLockerStatusStrDb1);
        Assert.Equal("No Videos", response.Value[1].DynamicLockerStatusStrDb2);
        Assert.NotNull(response.PagingObject);

        var back = response.Value[0].Convert();
        Assert.Equal(7, back.Id);
        Assert.Null(back.Type);
    }
}
