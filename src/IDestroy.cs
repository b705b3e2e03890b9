/// <summary>
/// Declares a single parameterless Destroy method that implementing types must supply.
/// </summary>
public interface IDestroy
{
    void Destroy();
}
