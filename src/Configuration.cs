/// <summary>
/// The design tables' namespace, named by using lines; the table classes are in the global
/// namespace, where ConfigManager reads them.
/// </summary>
namespace Configuration
{
}
