public static class EncryptionDataParameters
{
    // keys for all other parameters
    public const byte Mode = 0;

    /// <summary>
    /// Keys 1 and 2 follow Mode (0). These are byte keys, so each parameter needs its own value in
    /// 0–255.
    /// </summary>
    public const byte Secret1 = 1;
    public const byte Secret2 = 2;
}

public enum EncryptionMode
{
    /// <summary>
    /// The gap to 10 is explicit. Keep these numbers fixed, since the mode may be compared as a raw
    /// value.
    /// </summary>
    PayloadEncryption = 0,
    DatagramEncryption = 10,
}
