// Stand-in for WPF's PresentationFramework under Mono, which has no WPF: only the type UserControl, which the two-step-verification
// providers (parts 010, 104) name in a field and in their contract's SettingsUserControl property. With it beside them, the provider
// classes load and their sending runs; their settings screen itself is never shown.
namespace System.Windows.Controls
{
    public class UserControl
    {
    }
}
