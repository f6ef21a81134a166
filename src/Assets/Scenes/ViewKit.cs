/*
 * Builds UI objects in code. node makes a named GameObject under an optional parent, add puts one
 * component on a fresh node, and the widget helpers build on that: button, toggle, input and
 * dropdown all start from an Image node and then add their control. sprite and sprites make 1×1
 * placeholder sprites from new textures, named so they can be told apart.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class ViewKit
{
    /// <summary>
    /// SetParent keeps the world position, so the node stays where a new GameObject appears. A null
    /// parent leaves it at the scene root, and active set to false creates it hidden.
    /// </summary>
    public static GameObject node(string name, Transform parent, bool active = true)
    {
        GameObject obj = new GameObject(name);
        if (parent != null)
        {
            obj.transform.SetParent(parent);
        }
        obj.SetActive(active);
        return obj;
    }

    /// <summary>
    /// Graphic components such as Text and Image swap the node's plain Transform for a
    /// RectTransform when they are added.
    /// </summary>
    public static T add<T>(string name, Transform parent) where T : Component
    {
        return node(name, parent).AddComponent<T>();
    }

    public static Text text(string name, Transform parent, string value = "")
    {
        Text text = add<Text>(name, parent);
        text.text = value;
        return text;
    }

    public static Image image(string name, Transform parent, Sprite sprite = null)
    {
        Image image = add<Image>(name, parent);
        image.sprite = sprite;
        return image;
    }

    public static Button button(string name, Transform parent, UnityAction onClick = null, string label = null)
    {
        // The control shares its GameObject with the Image made by image(), so the Image is its
        // visible background. The click listener is attached only when one is given.
        Button button = image(name, parent).gameObject.AddComponent<Button>();
        if (onClick != null)
        {
            button.onClick.AddPersistentListener(onClick);
        }
        if (label != null)
        {
            // The label is a child named "Text" and is created only when label is not null.
            text("Text", button.transform, label);
        }
        return button;
    }

    public static Toggle toggle(string name, Transform parent, bool isOn = false, UnityAction<bool> onChange = null)
    {
        Toggle toggle = image(name, parent).gameObject.AddComponent<Toggle>();
        toggle.isOn = isOn;
        if (onChange != null)
        {
            toggle.onValueChanged.AddPersistentListener(onChange);
        }
        return toggle;
    }

    public static InputField input(string name, Transform parent, string value = "")
    {
        InputField input = image(name, parent).gameObject.AddComponent<InputField>();
        input.text = value;
        return input;
    }

    public static Dropdown dropdown(string name, Transform parent)
    {
        Dropdown dropdown = image(name, parent).gameObject.AddComponent<Dropdown>();
        // The caption is a new child Text named "Label", starting with an empty string.
        dropdown.captionText = text("Label", dropdown.transform);
        return dropdown;
    }

    public static Sprite sprite(string name)
    {
        // Each call makes its own 1×1 texture. A pivot of Vector2.zero is the sprite's bottom-left
        // corner, because Sprite.Create takes a normalized pivot.
        Sprite sprite = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
        sprite.name = name;
        return sprite;
    }

    public static Sprite[] sprites(string prefix, int n)
    {
        // Names are prefix plus index, so sprites("card", 3) gives card0, card1 and card2. An n of
        // 0 gives an empty array, and a negative n makes the array allocation throw.
        Sprite[] list = new Sprite[n];
        for (int i = 0; i < n; i++)
        {
            list[i] = sprite(prefix + i);
        }
        return list;
    }
}
