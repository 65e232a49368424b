// Stand-in for the engine's Renderer and Material (nothing is drawn here): a renderer's materials,
// each drawn in the order of its render queue.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public Material[] materials = new Material[0];
    }

    public class Material : Object
    {
        public int renderQueue = 2000;
    }
}
