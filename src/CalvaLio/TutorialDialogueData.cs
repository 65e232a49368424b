namespace CalvaLio
{
    /// <summary>
    /// Serialized message for the tutorial dialogue: its title and body terms and the anchor it
    /// shows at.
    /// </summary>
    [System.Serializable]
    public class TutorialDialogueData
    {
        public string titleTerm;
        public string bodyTerm;
        public int anchorIndex;
    }
}
