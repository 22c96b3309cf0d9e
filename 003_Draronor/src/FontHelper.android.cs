/// <summary>
/// Returns the key unchanged as the font on this platform.
/// </summary>
public static class FontHelper
{
    public static string SelectFont(string key)
    {
        return key;
    }
}
