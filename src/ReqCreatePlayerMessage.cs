/// <summary>
/// Creates the player of the logged-in account on this server.
/// </summary>
public class ReqCreatePlayerMessage : Message
{
    public string Name { get; set; }
}
