// Stand-in for BitBenderGames' Mobile Touch Camera (not on any registry): a behaviour that the
// game turns off to stop camera panning; there is no touch input here to pan with.
namespace BitBenderGames
{
    public class MobileTouchCamera : UnityEngine.MonoBehaviour
    {
    }
}
