using System.Collections.Generic;
using UnityEngine;

public static class Utilities
{
    private static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();

    //the icon of an operator: "+", "-", "M", "D", "(", ")"
    //the art is not in this repository, so each icon is a blank placeholder named after its operator
    public static Sprite getSprite(string name)
    {
        if (!sprites.ContainsKey(name))
        {
            Sprite sprite = Sprite.Create(new Texture2D(64, 64), new Rect(0, 0, 64, 64), new Vector2(0.5f, 0.5f));
            sprite.name = name;
            sprites[name] = sprite;
        }
        return sprites[name];
    }
}
