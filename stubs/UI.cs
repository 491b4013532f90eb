// Stand-in for the UI library the game draws its menus and HUD with: widgets (labels, sprites),
// panels, buttons, the UI root, fonts, tweeners, NGUITools and Localization. It keeps what the game
// sets so that the host can read and print it; nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int width = 100;
    public int height = 100;

    /// <summary>Sizes the widget to its image's native size; without art, the size stays.</summary>
    public void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
    public string text = string.Empty;
    public UIFont bitmapFont;
}

public class UISprite : UIWidget
{
    public string spriteName = string.Empty;
}

public class UIPanel : MonoBehaviour { }

public class UIButton : MonoBehaviour
{
    public bool isEnabled = true;
}

public class UIRoot : MonoBehaviour
{
    public int manualHeight = 720;
}

public class UIFont : MonoBehaviour { }

/// <summary>Animates from 0 to 1 over its duration once played; Sample applies a given factor.</summary>
public abstract class UITweener : MonoBehaviour
{
    public enum Method { Linear }

    public Method method = Method.Linear;
    public int tweenGroup;
    public float duration = 1f;
    public float tweenFactor;

    public void Sample(float factor, bool isFinished)
    {
        tweenFactor = Mathf.Clamp01(factor);
        OnUpdate(tweenFactor, isFinished);
    }

    public void PlayForward() { enabled = true; }

    public void Reset() { Sample(0f, false); }

    protected abstract void OnUpdate(float factor, bool isFinished);

    void Update()
    {
        bool finished = tweenFactor + Time.deltaTime / duration >= 1f;
        Sample(tweenFactor + Time.deltaTime / duration, finished);
        if (finished) enabled = false;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float factor, bool isFinished) { transform.localScale = Vector3.Lerp(from, to, factor); }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale tween = go.GetComponent<TweenScale>() ?? go.AddComponent<TweenScale>();
        tween.from = go.transform.localScale;
        tween.to = scale;
        tween.duration = duration;
        tween.tweenFactor = 0f;
        tween.enabled = true;
        return tween;
    }
}

public static class NGUITools
{
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        var child = (GameObject)UnityEngine.Object.Instantiate(prefab);
        child.transform.parent = parent.transform;
        child.transform.localPosition = Vector3.zero;
        child.transform.localRotation = Quaternion.identity;
        child.transform.localScale = Vector3.one;
        return child;
    }

    public static void Destroy(UnityEngine.Object obj) { UnityEngine.Object.Destroy(obj); }
}

/// <summary>
/// The languages are the text files under Resources/Localization, one "KEY = value" line per entry;
/// each language is named after its file. Get answers in the current language, or the key itself.
/// </summary>
public class Localization
{
    static Localization sInstance;

    readonly Dictionary<string, Dictionary<string, string>> mTables = new Dictionary<string, Dictionary<string, string>>();
    string mLanguage;

    public TextAsset[] languages;

    public static Localization instance { get { return sInstance ?? (sInstance = new Localization()); } }

    Localization()
    {
        languages = Resources.LoadAll("Localization");
        foreach (TextAsset asset in languages)
        {
            var table = new Dictionary<string, string>();
            foreach (string line in asset.text.Split('\n'))
            {
                int eq = line.IndexOf('=');
                if (eq > 0) table[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
            }
            mTables[asset.name] = table;
        }
        mLanguage = languages.Length > 0 ? languages[0].name : string.Empty;
    }

    public string currentLanguage
    {
        get { return mLanguage; }
        set { if (mTables.ContainsKey(value)) mLanguage = value; }
    }

    public string Get(string key)
    {
        return mTables.TryGetValue(mLanguage, out var table) && table.TryGetValue(key, out string value) ? value : key;
    }
}
