namespace EventServerSQLSelectWizardPage_Test
{
    /// <summary>
    /// Empty placeholder test class.
    /// </summary>
    public partial class EventServerSQLSelectWizardPage_Test
    {
    }
}
