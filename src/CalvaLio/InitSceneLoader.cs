using UnityEngine;

namespace CalvaLio
{
    /// <summary>The Init scene's start: once TransDDOL is up, the start screen is loaded.</summary>
    public class InitSceneLoader : MonoBehaviour
    {
        private void Start()
        {
            TransDDOL.Instance.LoadStartScene();
        }
    }
}
