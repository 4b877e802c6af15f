/*
 * Covers three repository-model behaviours. Client filter, filter-type and order dictionaries are
 * turned into repository filter entries. Change-logging parameters are built for comments, and
 * child log entries for incidents.
 */
using System.Collections.Generic;
using System.Linq;
using VideoOS.IM.Common.GlobalDefinitions.Enums.Filtering;
using VideoOS.IM.Common.GlobalDefinitions.Enums.Sorting;
using VideoOS.IM.Server.RepositoryModel.CommonCode;
using VideoOS.IM.Server.RepositoryModel.Model.Implementations.Incident;
using VideoOS.IM.Server.RepositoryModel.Model.Implementations.IncidentComment;
using VideoOS.IM.Server.RepositoryModel.RepoRequestObjectModels.Paging;
using Xunit;

public class RepositoryModelTests
{
    [Fact]
    public void Paging_BuildsRepositoryFiltersFromClientDictionaries()
    {
        var paging = new RepositoryPaging
        {
            Filters = new Dictionary<string, string> { { "TimeCreated", "2024-01-01" } },
            FiltersType = new Dictionary<string, string> { { "TimeCreated", EFilterTypes.GreaterOrEqual.ToString() } },
            Orders = new Dictionary<string, string> { { "Id", "DESC" } },
        };

        // A key present in Filters with a type in FiltersType becomes a filtering entry, and the
        // type's name maps to the repository filter enum.
        var filter = paging.RepositoryFilters.Single(f => f.PropName == "TimeCreated");
        Assert.True(filter.ApplyFilter);
        Assert.Equal(EFilterTypes.GREATER_THEN_OR_EQUAL, filter.FilterType);
        // A key found only in Orders becomes a sort-only entry, and "DESC" maps to descending.
        var order = paging.RepositoryFilters.Single(f => f.PropName == "Id");
        Assert.True(order.ApplySort && !order.ApplyFilter);
        Assert.Equal(ESortTypes.DESCENDING, order.SortType);
        // With no dictionaries set, RepositoryFilters is null rather than empty.
        Assert.Null(new RepositoryPaging().RepositoryFilters);
    }

    [Fact]
    public void CommentLogging_ListsOnlyChangedFieldsAndTruncates()
    {
        var old = new RepoIncidentComment { Id = 1, Comment = "a" };
        var changed = new RepoIncidentComment { Id = 1, Comment = new string('x', 150) };

        var parameters = changed.GetLoggingParameters(old).ToList();
        Assert.Single(parameters);
        // Only Comment differs from the old value; its 150 characters are logged as 103, so long
        // values are cut.
        Assert.Equal(103, parameters[0].Value.Length);
        Assert.Empty(old.GetLoggingParameters(old));
        // Against null every logged field counts as changed, giving two parameters here.
        Assert.Equal(2, changed.GetLoggingParameters(null).Count());
        Assert.Equal("Incident Comment", GlobalFunctionsScopeOfAccess.GetClassTitleFromClassName(typeof(RepoIncidentComment).ToString()));
        // Only the fully qualified type name maps to a title; the short name gets the fallback
        // text.
        Assert.Equal("Unknown type", GlobalFunctionsScopeOfAccess.GetClassTitleFromClassName("RepoIncidentComment"));
    }

    [Fact]
    public void IncidentLogging_AnIncidentWithoutDescriptionIsLogged()
    {
        var incident = new RepoIncident { Id = 1 };

        var entries = incident.GetChildEntries().ToList();
        Assert.Single(entries);
        // An incident with no description still yields one child entry, for Description.
        Assert.Equal("Description", entries[0].Parameters[0].Name);

        var described = new RepoIncident { Id = 1, Description = "Door forced open" };
        // Comparing incidents whose descriptions differ yields one entry carrying the newer value.
        Assert.Single(incident.GetChildEntries(described));
        Assert.Equal("Door forced open", described.GetChildEntries(incident).Single().Parameters[0].Value);
    }
}
