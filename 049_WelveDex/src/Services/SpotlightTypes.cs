namespace WelveDex.Services
{
    /// <summary>How far the parts outside the spotlight are faded (from the OverrulesFadingLevel setting).</summary>
    public enum SpotLightFading
    {
        FadingDisabled,
        FadingMinLight,
        FadingMediumLight,
        FadingMaxLight
    }

    /// <summary>Which kind of entity the spotlight clones to recolour it.</summary>
    public enum TypeEntCloned
    {
        NoToClone,
        Hatch,
        Solid3D,
        Leader,
        MLeader,
        Region,
        Body,
        AttMultiLine
    }
}
