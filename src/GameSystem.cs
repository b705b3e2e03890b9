/// <summary>
/// Base of the game's systems. GameManager creates each one, calls Init once, OnLogin and OnStart
/// at every login and game start, OnLogout at logout, and Destroy when the game ends.
/// </summary>
public class GameSystem
{
    public virtual void Init()
    {
    }

    public virtual void OnLogin(bool isInit)
    {
    }

    public virtual void OnStart(bool isInit)
    {
    }

    public virtual void OnLogout()
    {
    }

    public virtual void Destroy()
    {
    }

    public virtual void Unit()
    {
    }

    public virtual void Save()
    {
    }
}
