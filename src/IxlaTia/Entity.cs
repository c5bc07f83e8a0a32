namespace IxlaTia
{
    /// <summary>
    /// What stands on a cell: a fire, or the count of fires next to it.
    /// </summary>
    public enum Entity
    {
        None,
        RedFire,
        OneFood,
        TwoFood,
        ThreeFood,
        FourFood
    }
}
