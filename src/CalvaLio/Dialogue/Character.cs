using System;

namespace CalvaLio.Dialogue
{
    /// <summary>
    /// A speaking identity: its name, which a cutscene's actor takes, and the term of that name
    /// that its conversation lines give as their speaker.
    /// </summary>
    [Serializable]
    public class Character
    {
        public string name;
        public string term;

        public Character(string name, string term)
        {
            this.name = name;
            this.term = term;
        }
    }
}
