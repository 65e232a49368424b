/*
 * Asset holding the chat sound and colours. It turns a Chat.Message into an NGUI string coloured
 * by message type. The local player's normal messages, join messages and like messages each get
 * their own colour, and other players' normal messages stay uncoloured.
 */
using UnityEngine;

namespace CalvaLio
{
    [CreateAssetMenu(menuName = "CalvaLio/ChatProperties")]
    public class ChatProperties : ScriptableObject
    {
        [Tooltip("The sound to play when a chat message is received/sent.")]
        public AudioClip chatNotificationSound;
        [Tooltip("The colour to use for the chat text of the local player.")]
        public Color playerChatTextColour;
        [Tooltip("The colour to use for player join messages.")]
        public Color playerJoinedTextColour;
        [Tooltip("The colour to use for like chat messages.")]
        public Color likeMessageColour;

        public string CreateFormattedMessage(Chat.Message msg)
        {
            switch (msg.Type)
            {
                case Chat.MessageType.NORMAL:
                    // Reference comparison with the local PhotonPlayer. Locally added messages
                    // carry PhotonNetwork.player and received ones carry the RPC sender.
                    if (msg.Player == PhotonNetwork.player)
                    {
                        return MakeTextColoured(msg.Text, this.playerChatTextColour);
                    }
                    return msg.Text;
                case Chat.MessageType.JOINED:
                    return MakeTextColoured(msg.Text, this.playerJoinedTextColour);
                case Chat.MessageType.LIKE:
                    return MakeTextColoured(msg.Text, this.likeMessageColour);
            }
            return msg.Text;
        }

        private static string MakeTextColoured(string text, Color colour)
        {
            // NGUI colour markup. Pure red gives "[FF0000]text[-]", where "[-]" restores the
            // previous colour. ToHtmlStringRGB drops the alpha.
            return "[" + ColorUtility.ToHtmlStringRGB(colour) + "]" + text + "[-]";
        }
    }
}
