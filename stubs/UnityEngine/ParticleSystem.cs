// Stand-in for UnityEngine.ParticleSystem: no rendering, the calls are accepted.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public void Simulate(float t, bool withChildren, bool restart)
        {
        }

        public void Play()
        {
        }
    }
}
