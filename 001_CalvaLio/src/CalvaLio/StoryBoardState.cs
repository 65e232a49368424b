using System;
using UnityEngine;

namespace CalvaLio
{
    /// <summary>
    /// The story-board state, which starts a cutscene (the cutscene issue gives it its members).
    /// </summary>
    public class StoryBoardState : MonoBehaviour
    {
        public event Action StoryboardStarted;
    }
}
