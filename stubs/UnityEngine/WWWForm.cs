// Stand-in for WWWForm: keeps the fields and files it is given, in order; ToString names them.
using System.Collections.Generic;

namespace UnityEngine
{
    public class WWWForm
    {
        private readonly List<string> parts = new List<string>();

        public void AddField(string fieldName, string value) => parts.Add(fieldName + "=" + value);

        public void AddBinaryData(string fieldName, byte[] contents, string fileName) => parts.Add(fieldName + "=" + fileName + " (" + contents.Length + " bytes)");

        public override string ToString() => string.Join(", ", parts);
    }
}
