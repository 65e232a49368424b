using System;

namespace CalvaLio
{
    /// <summary>
    /// Identifies one of the player's characters; used as a dictionary key and saved as its number.
    /// </summary>
    [Serializable]
    public struct CharEntityID : IEquatable<CharEntityID>
    {
        public int Value;

        public CharEntityID(int value)
        {
            Value = value;
        }

        public bool Equals(CharEntityID other) => Value == other.Value;

        public override bool Equals(object obj) => obj is CharEntityID other && Equals(other);

        public override int GetHashCode() => Value;

        public static bool operator ==(CharEntityID a, CharEntityID b) => a.Value == b.Value;

        public static bool operator !=(CharEntityID a, CharEntityID b) => a.Value != b.Value;

        public override string ToString() => Value.ToString();
    }
}
