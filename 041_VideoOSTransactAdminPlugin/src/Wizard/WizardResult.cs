/*
 * Overall state of a wizard: running, canceled or finished.
 */
namespace VideoOS.Transact.AdminPlugin.Wizard
{
    public enum WizardResult { InProgress, Canceled, Completed }
}
