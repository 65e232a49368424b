namespace CalvaLio
{
    /// <summary>
    /// One prize a lottery can give.
    /// </summary>
    public class Prize
    {
    }
}
