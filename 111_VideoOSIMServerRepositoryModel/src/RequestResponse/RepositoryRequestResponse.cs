// The repository's request (paging, filters) and response objects and its validation helpers,
// written from their callers in 006, 016, 053 and 093.
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using VideoOS.IM.Common.GlobalDefinitions.Enums.Filtering;
using VideoOS.IM.Common.GlobalDefinitions.Enums.Sorting;

namespace VideoOS.IM.Server.RepositoryModel.RepoRequestObjectModels.Filters
{
    /// <summary>One filter and/or sort on a property of the listed records.</summary>
    public class RepositoryFilter
    {
        public string PropName { get; set; }
        public bool ApplyFilter { get; set; }
        public EFilterTypes FilterType { get; set; }
        public string FilterValue { get; set; }
        public bool ApplySort { get; set; }
        public ESortTypes SortType { get; set; }
    }
}

namespace VideoOS.IM.Server.RepositoryModel.RepoRequestObjectModels.Paging
{
    using Filters;

    /// <summary>
    /// Page request and, after the query, its totals. Filters, FiltersType and Orders come from the
    /// client (property name to filter text, filter type name and sort type name); RepositoryFilters
    /// is built from them when it is first read, unless it was set.
    /// </summary>
    public class RepositoryPaging
    {
        public static int GlobalPageCountSize { get; set; } = 20;

        private List<RepositoryFilter> _repositoryFilters;

        public int CountPerPage { get; set; }
        public int Page { get; set; }
        public int TotalCount { get; set; }
        public int TotalPages { get; set; }
        public Dictionary<string, string> Filters { get; set; }
        public Dictionary<string, string> FiltersType { get; set; }
        public Dictionary<string, string> Orders { get; set; }

        public List<RepositoryFilter> RepositoryFilters
        {
            get
            {
                if (_repositoryFilters == null && (Filters?.Count > 0 || Orders?.Count > 0))
                {
                    _repositoryFilters = BuildRepositoryFilters();
                }
                return _repositoryFilters;
            }
            set { _repositoryFilters = value; }
        }

        private List<RepositoryFilter> BuildRepositoryFilters()
        {
            var names = (Filters?.Keys ?? Enumerable.Empty<string>()).Union(Orders?.Keys ?? Enumerable.Empty<string>());
            var filters = new List<RepositoryFilter>();
            foreach (var name in names)
            {
                var filter = new RepositoryFilter { PropName = name };
                if (Filters != null && Filters.TryGetValue(name, out var value))
                {
                    filter.ApplyFilter = true;
                    filter.FilterValue = value;
                    filter.FilterType = FiltersType != null && FiltersType.TryGetValue(name, out var type) && !string.IsNullOrWhiteSpace(type)
                        ? (EFilterTypes)Enum.Parse(typeof(EFilterTypes), type, true)
                        : EFilterTypes.EQUAL;
                }
                if (Orders != null && Orders.TryGetValue(name, out var order))
                {
                    filter.ApplySort = true;
                    filter.SortType = (ESortTypes)Enum.Parse(typeof(ESortTypes), order, true);
                }
                filters.Add(filter);
            }
            return filters;
        }
    }
}

namespace VideoOS.IM.Server.RepositoryModel.ResponseObjectModels.Common
{
    using RepoRequestObjectModels.Paging;

    /// <summary>Outcome of a repository call: Success, messages, the value and, for lists, the paging.</summary>
    public class RepositoryResponseBase<T>
    {
        public bool Success { get; set; }
        public string Message { get; set; }
        public string MessageDescription { get; set; }
        public T Value { get; set; }
        public RepositoryPaging PagingObject { get; set; }
    }
}

namespace VideoOS.IM.Server.RepositoryModel.ResponseObjectModels.Validations
{
    /// <summary>Checks an object's data annotations, all properties included.</summary>
    public static class GenericValidator
    {
        public static bool Validate(object obj, ICollection<ValidationResult> results)
        {
            if (obj == null)
            {
                results.Add(new ValidationResult("The object is missing."));
                return false;
            }
            return Validator.TryValidateObject(obj, new ValidationContext(obj), results, true);
        }
    }
}

namespace VideoOS.IM.Server.RepositoryModel.ResponseObjectModels.Validations.Helpers
{
    public static class ValidationResultConverter
    {
        /// <summary>One line per failed rule: "Member1, Member2: message".</summary>
        public static string GetMessageDescription(IEnumerable<ValidationResult> results)
        {
            return string.Join(Environment.NewLine, (results ?? Enumerable.Empty<ValidationResult>())
                .Select(r => r.MemberNames.Any() ? $"{string.Join(", ", r.MemberNames)}: {r.ErrorMessage}" : r.ErrorMessage));
        }
    }
}
