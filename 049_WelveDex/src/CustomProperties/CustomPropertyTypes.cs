using WelveDex.CustomProperties.Events;

namespace WelveDex.CustomProperties
{
    /// <summary>An item whose custom properties are kept as one JSON text (see IHaShCustomizableExtension).</summary>
    public interface ICustomizable
    {
        string JsonProps { get; set; }
    }

    public enum PropertyChangedReason
    {
        Changed,
        Added,
        Deleted,
        Empty
    }

    public delegate void MyPropertyChangedEventHandler(object sender, PropertyChangedEventArgs e);

    public delegate void PropertyDescriptorRequiredEventHandler(object sender, PropertyDescriptorRequiredEventArgs e);
}
