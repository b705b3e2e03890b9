/// <summary>
/// Carries no data; its arrival sets PetMgr.IsFistPoke.
/// </summary>
public class ResPetBrokenMessage : Message
{
}
