/*
 * Builds scene content in code. Node makes a GameObject with the given components under a parent
 * at a local position, and Ui, Panel, Label and Picture add sized RectTransforms and UI components
 * on top of it. Art, Sound and Event make blank sprites, silent clips and animation events. Set
 * writes serialized fields by name through reflection, and Many fills arrays from an index.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What a scene file would hold: objects placed under a parent, blank art, and serialized fields set
/// by name.
/// </summary>
public static class Build
{
    public static GameObject Node(string name, Transform parent, Vector3 local, params Type[] components)
    {
        var go = new GameObject(name, components);
        // Passing false keeps the local position set next rather than the world one; a null parent
        // leaves the object at the root.
        go.transform.SetParent(parent, false);
        go.transform.localPosition = local;
        return go;
    }

    // A UI element at (x, y) from its parent's centre, in pixels.
    public static RectTransform Ui(string name, Transform parent, float x = 0, float y = 0, float width = 100, float height = 40)
    {
        // The cast holds because a RectTransform given at creation takes the place of the object's
        // Transform.
        var rect = (RectTransform)Node(name, parent, Vector3.zero, typeof(RectTransform)).transform;
        rect.anchoredPosition = new Vector2(x, y);
        rect.sizeDelta = new Vector2(width, height);
        return rect;
    }

    public static GameObject Panel(string name, Transform parent, bool active = false)
    {
        var go = Ui(name, parent, 0, 0, 1280, 720).gameObject;
        go.SetActive(active);
        return go;
    }

    public static Text Label(string name, Transform parent, string text = "")
    {
        var label = Ui(name, parent).gameObject.AddComponent<Text>();
        label.text = text;
        return label;
    }

    public static Image Picture(string name, Transform parent, Sprite sprite = null, bool active = true)
    {
        var image = Ui(name, parent).gameObject.AddComponent<Image>();
        image.sprite = sprite;
        image.gameObject.SetActive(active);
        return image;
    }

    public static Sprite Art(string name)
    {
        return new Sprite { name = name };
    }

    public static AudioClip Sound(string name, float seconds)
    {
        // Mono at 44100 samples a second, so 0.2 seconds gives 8820 samples; the product is
        // truncated to a whole count.
        return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
    }

    public static AnimationEvent Event(string functionName, float time, int intParameter = 0)
    {
        return new AnimationEvent { functionName = functionName, time = time, intParameter = intParameter };
    }

    // Sets serialized fields, public or private, by name: Set(target, "name", value, ...).
    public static T Set<T>(T target, params object[] namesAndValues)
    {
        // The array alternates name and value, so it needs an even length, and each value has to
        // fit its field's type for SetValue.
        for (int i = 0; i < namesAndValues.Length; i += 2)
        {
            var field = target.GetType().GetField((string)namesAndValues[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (field == null) throw new ArgumentException(target.GetType().Name + " has no field " + namesAndValues[i]);
            field.SetValue(target, namesAndValues[i + 1]);
        }
        return target;
    }

    public static T[] Many<T>(int count, Func<int, T> make)
    {
        return Enumerable.Range(0, count).Select(make).ToArray();
    }
}
