// Stand-in for part of the Unity engine: Resources.Load from the Resources folder beside the build output (cached, null when missing).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine;

public static class Resources
{
    static readonly Dictionary<(Type, string), Object> cache = new Dictionary<(Type, string), Object>();
    internal static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

    public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
    public static Object Load(string path) => Load(path, typeof(Object));

    // TextAsset from .txt, Sprite from .png, AudioClip from .wav, GameObject from .prefab; any of them for Object.
    public static Object Load(string path, Type type)
    {
        if (string.IsNullOrEmpty(path)) return null;
        if (cache.TryGetValue((type, path), out Object hit) && hit != null) return hit;
        Object o = null;
        if (type.IsAssignableFrom(typeof(GameObject))) o = Read(path, ".prefab", f => PrefabLoader.Load(f, path));
        if (o == null && type.IsAssignableFrom(typeof(TextAsset))) o = Read(path, ".txt", f => new TextAsset(Path.GetFileNameWithoutExtension(f), File.ReadAllBytes(f)));
        if (o == null && type.IsAssignableFrom(typeof(Sprite))) o = Read(path, ".png", ReadSprite);
        if (o == null && type.IsAssignableFrom(typeof(AudioClip))) o = Read(path, ".wav", f => new AudioClip(Path.GetFileNameWithoutExtension(f)));
        if (o != null) cache[(type, path)] = o;
        return o;
    }

    static Object Read(string path, string ext, Func<string, Object> make)
    {
        string file = Path.Combine(Root, path.Replace('/', Path.DirectorySeparatorChar) + ext);
        return File.Exists(file) ? make(file) : null;
    }

    // Size from the PNG header (width and height, big-endian, at bytes 16 and 20).
    static Object ReadSprite(string file)
    {
        byte[] h = new byte[24];
        using (FileStream s = File.OpenRead(file)) if (s.Read(h, 0, 24) < 24) return null;
        int w = h[16] << 24 | h[17] << 16 | h[18] << 8 | h[19], ht = h[20] << 24 | h[21] << 16 | h[22] << 8 | h[23];
        return new Sprite(Path.GetFileNameWithoutExtension(file), w, ht);
    }
}
