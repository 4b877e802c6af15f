using System.ComponentModel;

namespace WelveDex.Constants
{
    /// <summary>
    /// Exit codes of the viewer. Codes below 100 are reserved for the viewer itself.
    /// </summary>
    public static class Enums
    {
        public enum ReservedErrorcodes
        {
            Ok = 0,
            Error = 1,
            Timeout = 2
        }

        public static int ErrorCode(ReservedErrorcodes code)
        {
            return (int)code;
        }
    }

    /// <summary>Where the plot styles and printer configurations are looked up (options dialog: Unknown is never offered).</summary>
    public enum CadConfigTarget
    {
        Default,
        AcadLt,
        Brx,
        Custom,
        Unknown
    }

    public enum OverrulesModes
    {
        Disable,
        Spotlight,
        Fading
    }

    public enum OverrulesFadingLevel
    {
        [Description("Minimum")] Minimum,
        [Description("Medium")] Medium,
        [Description("Maximum")] Maximum
    }

    public enum SpotlightColorMode
    {
        Mono,
        Children,
        Disable
    }

    public enum TooltipValue
    {
        [Description("Part name")] PartName,
        [Description("Custom mask")] Mask
    }
}
