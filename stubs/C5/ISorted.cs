// Stands in for the C5 collections library (not served here): the sorted-collection interface that
// part 088 looks up neighbours through. Collections implementing it are handed in by the library's callers.
using System.Collections.Generic;

namespace C5
{
    public interface ISorted<T> : IEnumerable<T>
    {
        /// <summary>The greatest item less than or equal to item.</summary>
        bool TryWeakPredecessor(T item, out T res);

        /// <summary>The least item greater than item.</summary>
        bool TrySuccessor(T item, out T res);
    }
}
