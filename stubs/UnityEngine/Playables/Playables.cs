// Stand-in for UnityEngine.Playables: the behaviour base that timeline clips derive from.
namespace UnityEngine.Playables
{
    public class PlayableBehaviour
    {
    }
}
