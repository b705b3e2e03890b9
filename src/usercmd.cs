/// <summary>
/// The game's message namespace, named by the archive screens' using lines; the messages
/// themselves are in the global namespace, where the managers read them.
/// </summary>
namespace usercmd
{
}
