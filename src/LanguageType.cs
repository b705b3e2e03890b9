/// <summary>
/// Text languages; SimpleChinese is the only member, with value 0.
/// </summary>
public enum LanguageType
{
    SimpleChinese
}
