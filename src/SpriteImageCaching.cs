using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sprite cache of a screen: each screen makes a new one, which becomes the cache SpriteCacheGetter answers,
/// so the sprites of the screen before are let go.
/// </summary>
public class SpriteImageCaching {

    private Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();

    public SpriteImageCaching() {
        SpriteCacheGetter.spriteCache = this;
    }

    public Sprite GetSprite(string resourcePath) {
        Sprite sprite;
        if (!sprites.TryGetValue(resourcePath, out sprite)) {
            sprite = Resources.Load<Sprite>(resourcePath);
            sprites[resourcePath] = sprite;
        }
        return sprite;
    }
}
