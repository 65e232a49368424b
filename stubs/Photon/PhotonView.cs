// Stand-in for Photon PUN's PhotonView and its MonoBehaviour bases: RPCs reach only the local
// player, who is the owner of every view here unless its ownership is transferred. ExitGames'
// Hashtable reads a missing key as null.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class PhotonView : UnityEngine.MonoBehaviour
{
    private PhotonPlayer ownerField;

    public PhotonPlayer owner => ownerField ?? PhotonNetwork.player;

    public void TransferOwnership(PhotonPlayer newOwner) => ownerField = newOwner;

    public void RPC(string methodName, PhotonTargets target, params object[] parameters) => RunLocally(methodName, parameters);

    public void RPC(string methodName, PhotonPlayer targetPlayer, params object[] parameters)
    {
        if (targetPlayer.IsLocal)
        {
            RunLocally(methodName, parameters);
        }
    }

    private void RunLocally(string methodName, object[] parameters)
    {
        foreach (UnityEngine.MonoBehaviour mb in GetComponents<UnityEngine.MonoBehaviour>())
        {
            for (Type t = mb.GetType(); t != null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    ParameterInfo[] ps = m.GetParameters();
                    bool withInfo = ps.Length > 0 && ps[ps.Length - 1].ParameterType == typeof(PhotonMessageInfo);
                    // A method is picked by its name, the [PunRPC] mark and its parameter count
                    // only; the argument types are never compared here, unlike PUN, which also
                    // checks them against the sent values.
                    if (m.Name != methodName || !m.IsDefined(typeof(PunRPC), true) || ps.Length != parameters.Length + (withInfo ? 1 : 0))
                    {
                        continue;
                    }
                    object[] args = withInfo ? parameters.Concat(new object[] { new PhotonMessageInfo(PhotonNetwork.player) }).ToArray() : parameters;
                    m.Invoke(mb, args);
                    return;
                }
            }
        }
        Debug.LogError("PhotonView with no method \"" + methodName + "\" marked with [PunRPC]");
    }
}

namespace Photon
{
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
        public PhotonView photonView => GetComponent<PhotonView>();
    }

    public class PunBehaviour : MonoBehaviour
    {
        public virtual void OnJoinedRoom()
        {
        }

        public virtual void OnFailedToConnectToPhoton(DisconnectCause cause)
        {
        }
    }
}

namespace ExitGames.Client.Photon
{
    public class Hashtable : System.Collections.Generic.Dictionary<object, object>
    {
        public new object this[object key]
        {
            get => TryGetValue(key, out object v) ? v : null;
            set => base[key] = value;
        }
    }
}
