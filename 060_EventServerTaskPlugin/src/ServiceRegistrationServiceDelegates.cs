using System.CodeDom.Compiler;
using System.ComponentModel;

namespace EventServerTaskPlugin
{
    [GeneratedCode("wsdl", "2.0.50727.3038")]
    public delegate void EnableServiceCompletedEventHandler(object sender, AsyncCompletedEventArgs e);

    [GeneratedCode("wsdl", "2.0.50727.3038")]
    public delegate void GetServiceDataCompletedEventHandler(object sender, GetServiceDataCompletedEventArgs e);

    [GeneratedCode("wsdl", "2.0.50727.3038")]
    public delegate void GetServicesCompletedEventHandler(object sender, GetServicesCompletedEventArgs e);

    [GeneratedCode("wsdl", "2.0.50727.3038")]
    public delegate void GetServicesIncludingDisabledCompletedEventHandler(object sender, GetServicesIncludingDisabledCompletedEventArgs e);
}
