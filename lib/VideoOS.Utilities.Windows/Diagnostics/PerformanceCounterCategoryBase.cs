/*
 * Installs and removes one Windows performance counter category that a subclass describes: the
 * subclass supplies the name and the counters, while help text and category type have defaults.
 * Both operations check for the category first, so either can be called again without failing. Any
 * failure other than OutOfMemoryException is wrapped in PerformanceCounterCategoryException.
 */
using System;
using System.Diagnostics;

namespace VideoOS.Utilities.Diagnostics
{
    /// <summary>
    /// One Windows performance counter category: a subclass names it and lists its counters;
    /// CreateCategory installs it and DeleteCategory removes it (nothing when it is not there).
    /// </summary>
    public abstract class PerformanceCounterCategoryBase
    {
        public abstract string CategoryName { get; }

        public virtual string CategoryHelp => CategoryName;

        public virtual PerformanceCounterCategoryType CategoryType => PerformanceCounterCategoryType.MultiInstance;

        /// <summary>
        /// This is called only when the category is missing, so counters added here later won't
        /// reach a category that is already installed until it is deleted and created again.
        /// </summary>
        protected abstract CounterCreationDataCollection CreateCounters();

        public void CreateCategory()
        {
            try
            {
                if (!PerformanceCounterCategory.Exists(CategoryName))
                    PerformanceCounterCategory.Create(CategoryName, CategoryHelp, CategoryType, CreateCounters());
            }
            catch (Exception e) when (!(e is OutOfMemoryException))
            {
                // The original failure, such as an access error, is kept as the inner exception.
                throw new PerformanceCounterCategoryException("Cannot create performance counter category " + CategoryName, e);
            }
        }

        public void DeleteCategory()
        {
            try
            {
                if (PerformanceCounterCategory.Exists(CategoryName))
                    PerformanceCounterCategory.Delete(CategoryName);
            }
            catch (Exception e) when (!(e is OutOfMemoryException))
            {
                throw new PerformanceCounterCategoryException("Cannot delete performance counter category " + CategoryName, e);
            }
        }
    }

    public class PerformanceCounterCategoryException : Exception
    {
        public PerformanceCounterCategoryException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
