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

public class EventDelegate
{
    public delegate void Callback();

    private readonly Callback callback;

    public EventDelegate(Callback callback)
    {
        this.callback = callback;
    }

    /// <summary>A delegate set in the inspector: a method of a component, by name.</summary>
    public EventDelegate(MonoBehaviour target, string methodName)
    {
        callback = () => target.SendMessage(methodName);
    }

    public void Execute() => callback();

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        var del = new EventDelegate(callback);
        list.Add(del);
        return del;
    }

    public static void Add(List<EventDelegate> list, EventDelegate del) => list.Add(del);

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
    /// <summary>A copy of the prefab as the last child of the parent, in the parent's layer.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab, parent.transform, false);
        go.layer = parent.layer;
        return go;
    }

    public static void DestroyChildren(Transform t)
    {
        foreach (Transform child in t)
        {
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
