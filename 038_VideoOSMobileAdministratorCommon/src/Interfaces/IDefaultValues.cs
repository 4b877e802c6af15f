/*
 * Single-method contract for types that can reset themselves to default values.
 */
namespace VideoOS.Mobile.Administrator.Common.Interfaces
{
    public interface IDefaultValues
    {
        void InitDefaultValues();
    }
}
