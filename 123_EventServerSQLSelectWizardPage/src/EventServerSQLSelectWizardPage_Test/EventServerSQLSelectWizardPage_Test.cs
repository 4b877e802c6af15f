namespace EventServerSQLSelectWizardPage_Test
{
    /// <summary>
    /// Empty placeholder test class.
    /// </summary>
    public class EventServerSQLSelectWizardPage_Test
    {
    }
}
