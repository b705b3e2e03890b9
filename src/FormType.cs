/// <summary>
/// 角色形态
/// </summary>
public enum FormType
{
    Normal,
    Skeleton,
}
