namespace WelveDex.Forms
{
    /// <summary>The standard views the ribbon sets on the drawing view.</summary>
    public enum ViewDirection
    {
        Top, Bottom, Front, Back, Left, Right,
        NorthWest, NorthEast, SouthWest, SouthEast
    }
}
