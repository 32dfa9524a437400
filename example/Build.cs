// The scene builders' tools: objects made and wired in code, as a scene file would hold them.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Build
{
    // A plain object, under parent when one is given, with the components named.
    public static GameObject Obj(string name, Transform parent = null, params Type[] components)
    {
        GameObject go = new GameObject(name, components);
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    public static GameObject Obj(string name, Vector3 position, Transform parent = null, params Type[] components)
    {
        GameObject go = Obj(name, parent, components);
        go.transform.position = position;
        return go;
    }

    // A UI object: its transform is a RectTransform.
    public static GameObject Ui(string name, Transform parent, params Type[] components)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        foreach (Type component in components) go.AddComponent(component);
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    public static Text Text(string name, Transform parent, string text = "")
    {
        Text t = Ui(name, parent).AddComponent<Text>();
        t.text = text;
        t.font = new Font();
        return t;
    }

    public static Image Image(string name, Transform parent)
    {
        return Ui(name, parent).AddComponent<Image>();
    }

    // A solid or trigger box of the given size: every collider is a box of its lossyScale.
    public static GameObject Box(string name, Vector3 position, Vector3 size, Transform parent = null, bool trigger = false, string tag = null)
    {
        GameObject go = Obj(name, position, parent, typeof(BoxCollider));
        go.transform.localScale = size;
        go.GetComponent<Collider>().isTrigger = trigger;
        if (tag != null) go.tag = tag;
        return go;
    }

    public static GameObject Inactive(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    // A prefab is kept outside the scene; Instantiate copies it.
    public static GameObject Prefab(GameObject go)
    {
        return StandInHost.MakePrefab(go);
    }

    // Missing art: blank placeholders.
    public static Sprite[] Sprites(int count)
    {
        Sprite[] sprites = new Sprite[count];
        for (int i = 0; i < count; i++) sprites[i] = new Sprite();
        return sprites;
    }

    public static AudioClip[] Clips(int count)
    {
        AudioClip[] clips = new AudioClip[count];
        for (int i = 0; i < count; i++) clips[i] = new AudioClip();
        return clips;
    }
}
