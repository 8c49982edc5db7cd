/*
 * Wraps Resources loading in static caches, one per asset type, keyed by resource path, so a
 * repeated request for the same path returns the object loaded the first time.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.U2D;

/// <summary>
/// Each loader caches by path for the life of the app; a failed load caches null and later calls
/// return that null without retrying. spriteInSheet caches only the names the sheet holds, so a
/// missing name loads the sheet again on each call.
/// </summary>
public class MyLoad {
  /// <summary>
  /// Each cache dictionary is created on first use, and nothing in this class ever clears it.
  /// </summary>
  private static Dictionary<string,AudioClip> audioClips;
  public static AudioClip audioClip(string key) {
    if (audioClips == null) audioClips = new Dictionary<string, AudioClip>();
    if (!audioClips.ContainsKey(key))
        audioClips.Add(key, Resources.Load(key) as AudioClip);
    return audioClips[key];
  }

  private static Dictionary<string, Material> materials;
  public static Material material(string key)
  {
        if (materials == null) materials = new Dictionary<string, Material>();
        if (!materials.ContainsKey(key))
        materials.Add(key, Resources.Load<Material>(key));
    return materials[key];
  }
  private static Dictionary<string, Texture2D> textures2d;
  public static Texture2D texture2D(string key)
  {
        if (textures2d == null) textures2d = new Dictionary<string, Texture2D>();
        if (!textures2d.ContainsKey(key))
        textures2d.Add(key, Resources.Load<Texture2D>(key));
    return textures2d[key];
  }
  private static Dictionary<string, Texture> textures;
  public static Texture texture(string key)
  {
        if (textures == null) textures = new Dictionary<string, Texture>();
        if (!textures.ContainsKey(key))
        textures.Add(key, Resources.Load<Texture>(key));
    return textures[key];
  }
  /// <summary>
  /// sprite and spriteInSheet share this dictionary. A plain sprite path such as "ui/btn" and sheet
  /// "ui" with name "btn" build the same key, so whichever call fills it first decides what both
  /// calls return.
  /// </summary>
  private static Dictionary<string, Sprite> sprites;
  public static Sprite sprite(string key)
  {
        if (sprites == null) sprites = new Dictionary<string, Sprite>();
        if (!sprites.ContainsKey(key))
        sprites.Add(key, Resources.Load<Sprite>(key));
    return sprites[key];
  }
  public static Sprite spriteInSheet(string spritesheet, string key)
  {
        string k = spritesheet + "/" + key;
        if (sprites == null) sprites = new Dictionary<string, Sprite>();
        if (!sprites.ContainsKey(k))
        {
            // Loading a sheet caches every sprite in it, not only the requested one. For example,
            // sheet "ui" holding "btn" and "bg" adds "ui/btn" and "ui/bg", so a later request for
            // "bg" skips the load.
            Sprite[] array = Resources.LoadAll<Sprite>(spritesheet);
            foreach (Sprite sp in array)
            {
                string newk = spritesheet + "/" + sp.name;
                // A sprite already cached under a key is kept and only new names are added, which
                // also stops Add from throwing when a sheet holds two sprites with the same name.
                if (!sprites.ContainsKey(newk))
                    sprites.Add(newk, sp);
            }
        }

        if (sprites.ContainsKey(k))
        {
            return sprites[k];
        }
        else
        {
            return null;
        }
    }
    /// <summary>
    /// Adds the "icon/" prefix and goes through the sprite cache, so key "sword" loads and caches
    /// "icon/sword".
    /// </summary>
    public static Sprite GetIcon(string key)
    {
        return MyLoad.sprite("icon/" + key);
    }

    private static Dictionary<string, GameObject> gameObjects;
    public static GameObject gameObject(string key) {
    if (gameObjects == null) gameObjects = new Dictionary<string, GameObject>();
    if (!gameObjects.ContainsKey(key))
    {
            GameObject g = Resources.Load(key) as GameObject;
            gameObjects.Add(key, g);
            return g;
    }
    return gameObjects[key];
  }
}
