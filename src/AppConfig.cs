public static class AppConfig
{
    /// <summary>
    /// Shader properties of a separate alpha texture, in the order they are tried.
    /// </summary>
    public static string[] propAlphaTextureInShader = { "_AlphaTex", "_MaskTex" };
}
