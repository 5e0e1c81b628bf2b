// The Player's scene parts: what Unity's scene files and the inspector held, made in code.
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static partial class Scenes
{
    static GameObject Obj(string name, float x = 0, float y = 0, float z = 0)
    {
        GameObject go = new GameObject(name);
        go.transform.position = new Vector3(x, y, z);
        return go;
    }

    // A blank placeholder named for what it shows.
    static Sprite Spr(string name, float width = 1, float height = 1)
    {
        return new Sprite(name, width, height);
    }

    static Sprite[] Sprs(string prefix, int count, float width = 1, float height = 1)
    {
        Sprite[] sprites = new Sprite[count];
        for (int i = 0; i < count; i++)
            sprites[i] = Spr(prefix + "_" + i, width, height);
        return sprites;
    }

    static GameObject Picture(string name, string sprite, float x = 0, float y = 0, float z = 0, float width = 1, float height = 1)
    {
        GameObject go = Obj(name, x, y, z);
        go.AddComponent<SpriteRenderer>().sprite = Spr(sprite, width, height);
        return go;
    }

    static T Add<T>(string name, float x = 0, float y = 0, float z = 0) where T : Component, new()
    {
        return Obj(name, x, y, z).AddComponent<T>();
    }

    // A UI button with its own CanvasGroup, and a Text for its label.
    static GameObject UIButton(string name, UnityAction onClick, string label = "")
    {
        GameObject go = Obj(name);
        go.AddComponent<CanvasGroup>();
        go.AddComponent<Text>().text = label;
        Button button = go.AddComponent<Button>();
        if (onClick != null)
            button.onClick.AddListener(onClick);
        return go;
    }

    static GameObject MainCamera()
    {
        GameObject go = Obj("Main Camera", 0, 0, -10);
        go.tag = "MainCamera";
        go.AddComponent<Camera>();
        go.AddComponent<AudioSource>();
        return go;
    }

    static void AddEventSystem()
    {
        Add<EventSystem>("EventSystem");
    }

    // A scene's DOTweenAnimation: paused, not killed on completion, played by its id; a fade of the
    // object's CanvasGroup that leaves it clickable when shown (unless the game sets that itself),
    // then what comes next in the flow.
    static Tweener Tween(string id, GameObject target, TweenCallback next = null, float duration = 0.5f, bool setsInteractable = true)
    {
        CanvasGroup group = target.GetComponent<CanvasGroup>() ?? target.AddComponent<CanvasGroup>();
        bool show = !id.Contains("FadeOut") && !id.Contains("MoveOut");
        group.alpha = show ? 0 : 1;
        if (setsInteractable)
            group.interactable = !show;
        return group.DOFade(show ? 1 : 0, duration).SetId(id).SetAutoKill(false).Pause().OnComplete(() =>
        {
            if (setsInteractable)
                group.interactable = show;
            if (next != null)
                next();
        });
    }

    // A popup's close button, shown and made clickable by the popup's fade-in; a click hides it.
    static void PopupClose(string name, string fadeIn, UnityAction close)
    {
        GameObject button = null;
        button = UIButton(name, () =>
        {
            button.GetComponent<CanvasGroup>().alpha = 0;
            button.GetComponent<CanvasGroup>().interactable = false;
            close();
        });
        Tween(fadeIn, button);
    }

    // What a scene's animation starts with when it opens.
    static void OnStart(TweenCallback action, float delay = 0.1f)
    {
        Obj("SceneStart").AddComponent<CanvasGroup>().DOFade(1, delay).SetEase(Ease.Linear).OnComplete(action);
    }
}
