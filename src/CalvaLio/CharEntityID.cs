using System;

namespace CalvaLio
{
    /// <summary>
    /// Identifies one of the player's characters; used as a dictionary key and saved as its number.
    /// </summary>
    [Serializable]
    public struct CharEntityID
    {
        public int Value;

        public CharEntityID(int value)
        {
            Value = value;
        }
    }
}
