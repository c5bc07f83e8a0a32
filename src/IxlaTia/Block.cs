namespace IxlaTia
{
    /// <summary>
    /// A cell's colour: white when empty, yellow with a count, black under a fire.
    /// </summary>
    public enum Block
    {
        White,
        Yellow,
        Black
    }
}
