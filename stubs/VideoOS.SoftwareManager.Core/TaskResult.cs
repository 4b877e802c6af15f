// Stand-in for the installer's task engine (VideoOS.SoftwareManager.Core): the outcome of one installer task.
namespace VideoOS.SoftwareManager.Core.Task
{
    public enum TaskResult
    {
        NotRun,
        Success,
        Failed,
        OK = Success
    }
}
