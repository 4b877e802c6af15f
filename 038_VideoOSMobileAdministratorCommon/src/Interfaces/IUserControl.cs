/*
 * Child control contract that adds server parameters, a parent link, validation and activation
 * hooks to the base control.
 */
namespace VideoOS.Mobile.Administrator.Common.Interfaces
{
    public interface IUserControl : IBaseUserControl
    {
        IServerParams ServerParams { get; set; }
        IParentUserControl ParentUserControl { get; set; }
        bool ValidateData();
        void OnActivated();
        void OnDeactivated();
    }
}
