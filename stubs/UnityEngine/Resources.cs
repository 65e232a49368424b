// Stand-in for the engine's Resources: Load finds the prefab (made by Engine.Prefab) whose name is
// the path, as the engine finds an asset under a Resources folder.
namespace UnityEngine
{
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            GameObject prefab = Engine.FindPrefab(path);
            return prefab == null ? null : prefab is T asset ? asset : prefab.GetComponent<T>();
        }
    }
}
