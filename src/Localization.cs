/// <summary>
/// The texts in the chosen language.
/// </summary>
public static class Localization
{
    public static void Initialize(string language) { }
    public static string GetText(string key) { return key; }
}
