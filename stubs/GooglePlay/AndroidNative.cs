// Stands in for the Android Native plug-in's device features: share intents, the +1 button, the
// native pop-ups (AndroidDialog, AndroidMessage, AndroidRateUsPopUp) and Google Analytics. Nothing
// is shown; each use is logged in AN_Log. An open pop-up waits in AndroidPopUpBase.open until the
// host presses a button with Answer(result).
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>Host-facing: what the plug-in was asked to show or send, in order.</summary>
public static class AN_Log
{
    public static readonly List<string> entries = new List<string>();

    static AN_Log() { Engine.OnReset += entries.Clear; }

    public static void Add(string entry)
    {
        entries.Add(entry);
        Debug.Log("[AndroidNative] " + entry);
    }
}

public static class AndroidSocialGate
{
    public static void StartShareIntent(string caption, string message)
    {
        AN_Log.Add("share " + caption + ": " + message);
    }

    public static void StartShareIntent(string caption, string message, Texture2D texture)
    {
        AN_Log.Add("share with picture " + caption + ": " + message);
    }
}

public enum AN_PlusBtnSize { SIZE_TALL }
public enum AN_PlusBtnAnnotation { ANNOTATION_NONE }

public class AN_PlusButton
{
    public event Action ButtonClicked;
    public bool IsShowing { get; private set; }
    readonly string url;

    /// <summary>The button appears when created.</summary>
    public AN_PlusButton(string url, AN_PlusBtnSize size, AN_PlusBtnAnnotation annotation)
    {
        this.url = url;
        Show();
    }

    public void SetGravity(TextAnchor anchor) { AN_Log.Add("plus button gravity " + anchor); }
    public void Show() { IsShowing = true; AN_Log.Add("plus button shown " + url); }
    public void Hide() { IsShowing = false; AN_Log.Add("plus button hidden"); }
}

public enum AndroidDialogResult { YES, NO, RATED, REMIND, DECLINED }

public abstract class AndroidPopUpBase
{
    /// <summary>Host-facing: the pop-ups waiting for an answer, oldest first.</summary>
    public static readonly List<AndroidPopUpBase> open = new List<AndroidPopUpBase>();
    static AndroidPopUpBase() { Engine.OnReset += open.Clear; }
    public string title;
    public event Action<AndroidDialogResult> ActionComplete;

    protected static T Open<T>(T popup, string title, string message) where T : AndroidPopUpBase
    {
        popup.title = title;
        open.Add(popup);
        AN_Log.Add(typeof(T).Name + " " + title + ": " + message);
        return popup;
    }

    /// <summary>Host-facing: presses a button; the pop-up closes and reports the result.</summary>
    public void Answer(AndroidDialogResult result)
    {
        open.Remove(this);
        if (ActionComplete != null)
            ActionComplete(result);
    }
}

/// <summary>Two buttons: YES and NO.</summary>
public class AndroidDialog : AndroidPopUpBase
{
    public static AndroidDialog Create(string title, string message) { return Open(new AndroidDialog(), title, message); }
}

/// <summary>One button.</summary>
public class AndroidMessage : AndroidPopUpBase
{
    public static AndroidMessage Create(string title, string message) { return Open(new AndroidMessage(), title, message); }
}

/// <summary>Answered with RATED, REMIND or DECLINED.</summary>
public class AndroidRateUsPopUp : AndroidPopUpBase
{
    public static AndroidRateUsPopUp Create(string title, string message) { return Open(new AndroidRateUsPopUp(), title, message); }
}

public class AndroidGoogleAnalytics : SA_Singleton<AndroidGoogleAnalytics>
{
    public void StartTracking() { AN_Log.Add("analytics start"); }
    public void SendView(string appScreen) { AN_Log.Add("analytics view " + appScreen); }
    public void SendEvent(string category, string action, string label) { AN_Log.Add("analytics event " + category + "/" + action + "/" + label); }
}
