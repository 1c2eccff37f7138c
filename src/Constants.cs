public static class Constants
{
    public const string SCENE_NAME_PLAY = "Main";
}

public static class ConstantName
{
    public const string KEY_USE_MAX = "KEY_USE_MAX";
    /// <summary>
    /// 1 when the player holds the no-ads pass; nothing in the game sets it.
    /// </summary>
    public const string KEY_HAVE_PASS = "KEY_HAVE_PASS";
}
