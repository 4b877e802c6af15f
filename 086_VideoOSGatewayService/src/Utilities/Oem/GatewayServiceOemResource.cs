/*
 * Reads branding strings from a signed resources.xml that sits beside the executing assembly. The
 * constructor loads the file and checks its signature once. Each property then looks up the entry
 * whose key is the property's own name, and throws InvalidOemResourceException when the signature
 * fails or an entry is missing.
 */
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Xml;
using VideoOS.Utilities.OemResource;

namespace VideoOS.GatewayService.Utilities.Oem;

public class GatewayServiceOemResource : IGatewayServiceOemResource
{
    private readonly OemResourcePackage _oemResourcePackage;

    public GatewayServiceOemResource()
    {
        var doc = new XmlDocument();
        doc.Load(_resourceFilePath);
        _oemResourcePackage = new OemResourcePackage(doc);

        // The signature is checked before any lookup, so an instance only exists over a package
        // that passed validation.
        if (!_oemResourcePackage.ValidateSignature())
        {
            throw new InvalidOemResourceException("Invalid OEM Resource file. File might have been tampered with");
        }
    }

    private static string _resourceFilePath =>
        Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "resources.xml");

    /// <summary>
    /// CallerMemberName supplies the property name, so this reads the entry named
    /// "CompanyNameShort"; renaming a property changes the key it reads.
    /// </summary>
    public string CompanyNameShort => GetResourceString();

    public string ApiGatewayDisplayName => GetResourceString();

    public string ApiGatewayInstallDir => GetResourceString();

    /// <summary>
    ///     Get oem resource string.
    /// </summary>
    /// <param name="name">The name of resource.</param>
    /// <returns>The string representing the resource</returns>
    protected string GetResourceString([CallerMemberName] string name = "")
    {
        // A missing item and an item whose value isn't a string both throw here, so callers never
        // get null.
        if (_oemResourcePackage.GetResourceItem(name)?.ResourceValueAsObject is not string value)
        {
            throw new InvalidOemResourceException("Unable to find OEM Resource, name: " + name);
        }

        return value;
    }
}
