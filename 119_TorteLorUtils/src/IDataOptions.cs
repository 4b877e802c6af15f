/*
 * Declares an editable options object with load, save and cancel steps.
 */
namespace TorteLor.Utils
{
    public interface IDataOptions
    {
        object GetPropertiesObject();
        void Load();
        void Save();
        void Cancel();
    }
}
