namespace CalvaLio
{
    /// <summary>
    /// Methods rather than properties. Together the three values identify a character model.
    /// </summary>
    public interface ICharModelDataKey
    {
        int CharID();

        int Level();

        Personality Personality();
    }
}
