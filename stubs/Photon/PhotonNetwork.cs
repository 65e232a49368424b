// Stand-in for Photon PUN, an offline client with no server: the local player alone in an offline
// room; an RPC runs the [PunRPC] method on its own object when the local player is a target.
using System;
using System.Reflection;
using ExitGames.Client.Photon;
using UnityEngine;

public enum PhotonTargets
{
    All
}

public enum DisconnectCause
{
    ExceptionOnConnect
}

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute
{
}

public class PhotonPlayer
{
    public PhotonPlayer(bool isLocal, string nickName)
    {
        IsLocal = isLocal;
        NickName = nickName;
    }

    public bool IsLocal { get; }
    public string NickName { get; set; }
    public Hashtable CustomProperties { get; } = new Hashtable();

    public void SetCustomProperties(Hashtable propertiesToSet)
    {
        foreach (object key in propertiesToSet.Keys)
        {
            CustomProperties[key] = propertiesToSet[key];
        }
    }

    public override string ToString() => NickName;
}

public class Room
{
    public Room(string name)
    {
        Name = name;
    }

    public string Name { get; }
}

public struct PhotonMessageInfo
{
    public PhotonMessageInfo(PhotonPlayer sender)
    {
        this.sender = sender;
    }

    public readonly PhotonPlayer sender;
}

public class PhotonStream
{
}

public static class PhotonNetwork
{
    public static PhotonPlayer player { get; private set; } = new PhotonPlayer(true, "Player");
    public static Room room { get; private set; }
    public static bool inRoom => room != null;
    public static bool offlineMode { get; set; }
    public static bool isMessageQueueRunning { get; set; } = true;

    /// <summary>Puts the local player alone into a room of that name, as the server would (offlineMode stays as the game set it), and tells every behaviour (OnCreatedRoom, OnJoinedRoom).</summary>
    public static bool CreateRoom(string roomName)
    {
        if (inRoom)
        {
            return false;
        }
        room = new Room(roomName);
        Broadcast("OnCreatedRoom");
        Broadcast("OnJoinedRoom");
        return true;
    }

    public static bool LeaveRoom()
    {
        if (!inRoom)
        {
            return false;
        }
        room = null;
        Broadcast("OnLeftRoom");
        return true;
    }

    public static void Destroy(GameObject targetGo) => UnityEngine.Object.Destroy(targetGo);

    /// <summary>Stand-in only: a fresh client, out of any room.</summary>
    public static void Reset()
    {
        room = null;
        offlineMode = false;
        isMessageQueueRunning = true;
        player = new PhotonPlayer(true, "Player");
    }

    private static void Broadcast(string callback)
    {
        foreach (UnityEngine.MonoBehaviour mb in UnityEngine.Object.FindObjectsOfType<UnityEngine.MonoBehaviour>())
        {
            MethodInfo m = mb.GetType().GetMethod(callback, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            m?.Invoke(mb, null);
        }
    }
}
