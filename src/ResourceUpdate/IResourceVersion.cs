/*
 * Supplies the name of the resource list file for a resource version.
 */
namespace ResourceUpdate
{
    public interface IResourceVersion
    {
        string GetResourceListFileName();
    }
}
