namespace WelbeVel.Data.Images
{
    /// <summary>
    /// Where a sprite is found: the atlas and the sprite's name in it.
    /// </summary>
    public interface ISpriteLocation
    {
        void SetAtlasName(string atlasName);

        void SetSpriteName(string spriteName);
    }
}
