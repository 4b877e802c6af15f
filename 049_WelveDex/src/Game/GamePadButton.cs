namespace WelveDex.Game
{
    /// <summary>The gamepad buttons GamePadManager watches for changes.</summary>
    public enum GamePadButton
    {
        A, B, X, Y,
        Back, Guide, Start,
        LeftShoulder, RightShoulder,
        LeftStick, RightStick,
        DPadUp, DPadDown, DPadLeft, DPadRight
    }
}
