// Stand-in for NGUI's widgets (the UI plug-in is not on any registry): UIWidget, UILabel (with
// its word-wrapped processedText), UISprite, UIAtlas, UIInput, UIGrid, TweenAlpha.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class DoNotObfuscateNGUIAttribute : System.Attribute
{
}

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int width = 100;

    public float alpha
    {
        get => color.a;
        set => color = new Color(color.r, color.g, color.b, value);
    }
}

public class UILabel : UIWidget
{
    public string text = "";
    public int fontSize = 20;

    /// <summary>
    /// The text as shown: markup removed (escaped brackets kept) and words wrapped at the label's
    /// width, a character taking half the font size.
    /// </summary>
    public string processedText
    {
        get
        {
            int perLine = Mathf.Max(1, width * 2 / fontSize);
            var lines = new List<string>();
            foreach (string paragraph in NGUIText.StripSymbols(text ?? "").Replace("\r\n", "\n").Split('\n'))
            {
                var line = new StringBuilder();
                foreach (string word in paragraph.Split(' '))
                {
                    if (line.Length > 0 && line.Length + 1 + word.Length > perLine)
                    {
                        lines.Add(line.ToString());
                        line.Clear();
                    }
                    line.Append(line.Length > 0 ? " " + word : word);
                }
                lines.Add(line.ToString());
            }
            return string.Join("\n", lines);
        }
    }
}

public class UIAtlas : MonoBehaviour
{
}

public class UISprite : UIWidget
{
    public string spriteName;
    public UIAtlas atlas;
}

public class UIInput : MonoBehaviour
{
    public string value = "";
}

/// <summary>Lays its active children out in rows of maxPerLine (one row when 0), cellWidth apart.</summary>
public class UIGrid : MonoBehaviour
{
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool repositionNow;

    private void Update()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }

    public void Reposition()
    {
        int i = 0;
        foreach (Transform child in transform)
        {
            if (!child.gameObject.activeSelf || child.gameObject == null)
            {
                continue;
            }
            int column = maxPerLine > 0 ? i % maxPerLine : i;
            int row = maxPerLine > 0 ? i / maxPerLine : 0;
            child.localPosition = new Vector3(column * cellWidth, -row * cellHeight, 0f);
            i++;
        }
    }
}

/// <summary>Tweens the alpha of the widget on its object from 'from' to 'to' over duration seconds of real time (a tween ignores the time scale by default).</summary>
public class TweenAlpha : MonoBehaviour
{
    public float from = 0f;
    public float to = 1f;
    public float duration = 1f;

    private float factor;
    private int direction;

    public void PlayForward()
    {
        direction = 1;
        enabled = true;
    }

    public void PlayReverse()
    {
        direction = -1;
        enabled = true;
    }

    private void Update()
    {
        factor = Mathf.Clamp01(factor + direction * Time.unscaledDeltaTime / Mathf.Max(duration, 1E-05f));
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null)
        {
            widget.alpha = Mathf.Lerp(from, to, factor);
        }
        if (factor == 0f || factor == 1f)
        {
            enabled = false;
        }
    }
}
