/*
 * Objects that depend on a sprite collection and can be rebuilt on demand.
 */
namespace tk2dRuntime
{
    public interface ISpriteCollectionForceBuild
    {
        bool UsesSpriteCollection(tk2dSpriteCollectionData spriteCollection);
        void ForceBuild();
    }
}
