/// <summary>
/// The current screen's sprite cache (one is made when none exists yet).
/// </summary>
public class SpriteCacheGetter {

    public static SpriteImageCaching spriteCache;

    public static SpriteImageCaching GetSpriteCache() {
        if (spriteCache == null) {
            new SpriteImageCaching();
        }
        return spriteCache;
    }
}
