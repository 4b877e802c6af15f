using Teigha.TD;

namespace QualenixLib.Extensions
{
    public static partial class QualenixExtensions
    {
        /// <summary>
        ///     Opens the object behind <paramref name="id" /> as <typeparamref name="T" />; null when it cannot be
        ///     opened or is of another type (callers test for null).
        /// </summary>
        public static T OpenAs<T>(this OdDbObjectId id, OpenMode mode = OpenMode.kForRead) where T : OdDbObject
        {
            return id.openObject(mode) as T;
        }
    }
}
