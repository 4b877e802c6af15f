namespace VideoOS.SCH.Base
{
    /// <summary>
    /// Kind of a server log entry, from the least to the most important. A context created with a
    /// log type mode (e.g. Error) writes only entries of that importance or higher.
    /// </summary>
    public enum LogType
    {
        Developer = 0,
        Client = 1,
        Standard = 2,
        Operator = 3,
        SERVICE_LOG = 4,
        Error = 5,
        ExceptionError = 6,
        Critical = 7
    }
}
