/*
 * Stores one Conversation as an asset, created from the editor's CalvaLio asset menu.
 */
using CalvaLio.Dialogue;
using UnityEngine;

namespace CalvaLio
{
    [CreateAssetMenu(menuName = "CalvaLio/ConversationScriptable")]
    public class ConversationScriptable : ScriptableObject
    {
        public Conversation conversation;
    }
}
