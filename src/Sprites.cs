/*
 * Keeps sprites in a singleton dictionary keyed by name, each wrapped with an integer ID and its
 * name; GetSpriteByName returns null when the name is absent.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class _Sprite
{
    public int sprite_ID;
    public string sprite_Name;
    public Sprite sprite;

    public _Sprite(int id, string name, Sprite sp)
    {
        this.sprite_ID = id;
        this.sprite_Name = name;
        this.sprite = sp;
    }
}

public class Sprites_Cool<T> : SingleFramework<Sprites_Cool<T>>
{
    /// <summary>
    /// Filled by subclasses such as Sample_Cool, whose loader uses Add, so a repeated name throws.
    /// </summary>
    public Dictionary<string, _Sprite> dicSprites = new Dictionary<string, _Sprite>();
    public _Sprite GetSpriteByName(string IndexName)
    {
        if (dicSprites.ContainsKey(IndexName))
        {
            return dicSprites[IndexName];
        }
        else
        {
            return null;
        }

    }
}
