// Stand-in for NGUI's UIButton, EventDelegate, NGUITools and NGUIText: a click (the OnClick
// message) runs the button's onClick delegates while the button is enabled.
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    public bool isEnabled
    {
        get => enabled;
        set => enabled = value;
    }

    private void OnClick()
    {
        if (enabled)
        {
            EventDelegate.Execute(onClick);
        }
    }
}

[System.Serializable]
public class EventDelegate
{
    public delegate void Callback();

    private readonly Callback callback;
    [SerializeField] private MonoBehaviour target;
    [SerializeField] private string methodName;

    private EventDelegate()
    {
    }

    public EventDelegate(Callback callback)
    {
        this.callback = callback;
    }

    /// <summary>A delegate set in the inspector: a method of a component, by name (kept, pointing at the copy, when a prefab is copied).</summary>
    public EventDelegate(MonoBehaviour target, string methodName)
    {
        this.target = target;
        this.methodName = methodName;
    }

    public void Execute()
    {
        if (callback != null)
        {
            callback();
        }
        else if (target != null)
        {
            target.SendMessage(methodName);
        }
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        var del = new EventDelegate(callback);
        list.Add(del);
        return del;
    }

    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate del in list.ToArray())
        {
            del.Execute();
        }
    }
}

public static class NGUITools
{
    /// <summary>A copy of the prefab as the last child of the parent.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab) => Object.Instantiate(prefab, parent.transform, false);

    /// <summary>Takes the children off the parent at once (so the parent's layout no longer counts them) and destroys them.</summary>
    public static void DestroyChildren(Transform t)
    {
        foreach (Transform child in t)
        {
            child.SetParent(null, false);
            Object.Destroy(child.gameObject);
        }
    }
}

public static class NGUIText
{
    /// <summary>Doubles each opening bracket's escape, so "[FF0000]" typed by a player shows as it is.</summary>
    public static string EscapeSymbols(string text) => text?.Replace("[", "[[]");

    /// <summary>Removes colour and style markup and turns escaped brackets back into plain ones.</summary>
    public static string StripSymbols(string text)
    {
        return Regex.Replace(text, @"\[\[\]|\[[0-9A-Fa-f]{6}\]|\[-\]|\[/?[bius]\]", m => m.Value == "[[]" ? "[" : "");
    }
}
