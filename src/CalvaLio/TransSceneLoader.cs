using UnityEngine;

namespace CalvaLio
{
    /// <summary>
    /// The Trans scene's start: puts the player in a room of the type the next scene needs (the
    /// room left before when it is of that type, else a new one; a local one when the scene is
    /// offline), holds network messages until that scene is in, and hands on to TransDDOL.
    /// </summary>
    public class TransSceneLoader : MonoBehaviour
    {
        private void Start()
        {
            TransDDOL trans = TransDDOL.Instance;
            PhotonNetwork.offlineMode = trans.OfflineScene;
            PhotonNetwork.CreateRoom(trans.PreviousRoomMatchesRoomType() ? trans.PreviousRoom.Name : RoomNameUtility.GetRandomRoomName(trans.RoomTypeToJoin));
            // TransDDOL starts the queue again once the next scene is loaded.
            PhotonNetwork.isMessageQueueRunning = false;
            trans.LoadFromTrans();
        }
    }
}
