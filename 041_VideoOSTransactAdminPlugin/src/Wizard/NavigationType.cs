/*
 * Direction of a wizard step change: forward, back, or cancel.
 */
namespace VideoOS.Transact.AdminPlugin.Wizard
{
    public enum NavigationType { ForwardNavigation, BackwardNavigation, WizardCancellation }
}
