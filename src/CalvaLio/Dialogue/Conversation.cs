using System;

namespace CalvaLio.Dialogue
{
    /// <summary>
    /// Lines spoken in order, each a speaker's name term and the term of what is said.
    /// </summary>
    [Serializable]
    public class Conversation
    {
        public Line[] lines;

        [Serializable]
        public class Line
        {
            public string speakerTerm;
            public string term;
        }
    }
}
