// The host's part: Unity's frame loop and the player's input. Each command line is one action of the player;
// the frames in between run at 60 a second.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Player
{
    public const float Frame = 1f / 60f;

    // Builds the scene, wakes it, and plays the splash's animation events as its animation would.
    public Player()
    {
        Scene.Build();
        Engine.Begin();
        Run(1);
        Scene.Splash.startSound();
        Wait(1.5f);
        Scene.Splash.beforeEnd();
        Wait(0.5f);
        Scene.Splash.animationDone();
        Wait(2f);
    }

    public void Run(int frames)
    {
        for (int i = 0; i < frames; i++) Engine.Step(Frame);
    }

    public void Wait(float seconds) => Run((int)Math.Round(seconds / Frame));

    // The first active object of that name, in the scene's order; "NAME in PARENT" looks inside PARENT.
    public static GameObject Find(string name)
    {
        string[] parts = name.Split(" in ");
        GameObject within = parts.Length > 1 ? FindIn(Scene.Canvas.transform, parts[1]) : Scene.Canvas;
        return within == null ? null : FindIn(within.transform, parts[0]);
    }

    static GameObject FindIn(Transform t, string name)
    {
        if (!t.gameObject.activeSelf) return null;
        if (t.name == name) return t.gameObject;
        foreach (Transform child in t)
        {
            GameObject found = FindIn(child, name);
            if (found != null) return found;
        }
        return null;
    }

    // A touch reaches an object unless a canvas group above it blocks raycasts or its image ignores them.
    static bool Reachable(GameObject go)
    {
        if (go.GetComponent<Image>() is Image image && !image.raycastTarget) return false;
        for (Transform t = go.transform; t != null; t = t.parent)
            if (t.GetComponent<CanvasGroup>() is CanvasGroup g && !g.blocksRaycasts) return false;
        return true;
    }

    PointerEventData Pointer(GameObject go) =>
        new PointerEventData(EventSystem.current) { position = go.transform.position, pointerDrag = go };

    public bool Tap(string name, float holdSeconds = 0)
    {
        GameObject go = Find(name);
        if (go == null || !Reachable(go)) { Console.WriteLine("(nothing to tap: " + name + ")"); return false; }
        EventSystem.current.currentSelectedGameObject = go;
        PointerEventData e = Pointer(go);
        foreach (IPointerDownHandler h in go.GetComponents<IPointerDownHandler>()) h.OnPointerDown(e);
        Wait(holdSeconds);
        foreach (IPointerUpHandler h in go.GetComponents<IPointerUpHandler>()) h.OnPointerUp(e);
        foreach (IPointerClickHandler h in go.GetComponents<IPointerClickHandler>()) h.OnPointerClick(e);
        if (go.GetComponent<Button>() is Button b && b.interactable) b.onClick.Invoke();
        Run(1);
        return true;
    }

    public bool Drag(string name, float x, float y)
    {
        GameObject go = Find(name);
        if (go == null || !Reachable(go)) { Console.WriteLine("(nothing to drag: " + name + ")"); return false; }
        PointerEventData e = Pointer(go);
        Vector3 start = e.position;
        foreach (IBeginDragHandler h in go.GetComponents<IBeginDragHandler>()) h.OnBeginDrag(e);
        Run(1);
        for (int i = 1; i <= 20; i++)
        {
            e.position = Vector3.Lerp(start, new Vector3(x, y, 0), i / 20f);
            foreach (IDragHandler h in go.GetComponents<IDragHandler>()) h.OnDrag(e);
            Run(1);
        }
        foreach (IEndDragHandler h in go.GetComponents<IEndDragHandler>()) h.OnEndDrag(e);
        Run(1);
        return true;
    }

    public void Swipe(bool left)
    {
        Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = new Vector2(540, 960) } };
        Run(1);
        Input.touches = new[] { new Touch { phase = TouchPhase.Moved, position = new Vector2(left ? 240 : 840, 960) } };
        Run(1);
        Input.touches = new Touch[0];
        Run(1);
    }

    public void Key()
    {
        Input.keysDown.Add(KeyCode.Escape);
        Run(1);
    }

    public void Focus(bool on)
    {
        Engine.Send("OnApplicationFocus", on);
        Run(1);
    }

    // A text is seen unless it is empty or faded out, itself or by a canvas group above it.
    static bool Seen(Text text)
    {
        if (text.text == "" || text.color.a <= 0) return false;
        for (Transform t = text.transform; t != null; t = t.parent)
            if (t.GetComponent<CanvasGroup>() is CanvasGroup g && g.alpha <= 0) return false;
        return true;
    }

    // The active panels, then every text on the screen, as parent/name: text.
    public string Show()
    {
        string panels = "panels: " + string.Join(", ", Scene.Canvas.transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name));
        var texts = Scene.Canvas.GetComponentsInChildren<Text>().Where(Seen)
            .Select(t => t.transform.parent.name + "/" + t.name + ": " + t.text);
        return panels + Environment.NewLine + string.Join(Environment.NewLine, texts);
    }

    // One command: tap NAME, hold NAME SECONDS, drag NAME X Y (NAME may be "NAME in PARENT"), swipe left|right, key escape, focus off|on,
    // wait SECONDS, show.
    public void Do(string line)
    {
        string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        float F(int i) => float.Parse(w[i], CultureInfo.InvariantCulture);
        string target = w.Length > 3 && w[2] == "in" ? w[1] + " in " + w[3] : w.Length > 1 ? w[1] : "";
        switch (w[0])
        {
            case "tap": Tap(target); break;
            case "hold": Tap(target, F(w.Length - 1)); break;
            case "drag": Drag(target, F(w.Length - 2), F(w.Length - 1)); break;
            case "swipe": Swipe(w[1] == "left"); break;
            case "key": Key(); break;
            case "focus": Focus(w[1] == "on"); break;
            case "wait": Wait(F(1)); break;
            case "show": Console.WriteLine(Show()); break;
            default: Console.WriteLine("(unknown command: " + line + ")"); break;
        }
    }
}
