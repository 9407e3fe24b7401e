    /// <summary>
    /// Texture sizes from 32 to 1024; casting a value to int gives that size.
    /// </summary>
    public enum RenderTextureSize
    {
        Tex32 = 32,
        Tex64 = 64,
        Tex128 = 128,
        Tex256 = 256,
        Tex512 = 512,
        Tex1024 = 1024,
    }
