/*
 * Keeps a particle system moving while the game is paused by advancing it with real elapsed time.
 */
using UnityEngine;

public class UnpauseParticleSystem : MonoBehaviour
{
    private float _timeAtLastFrame;
    private ParticleSystem _particleSystem;
    private float              _deltaTime;

    public void Awake()
    {
        _timeAtLastFrame = Time.realtimeSinceStartup;
        _particleSystem = gameObject.GetComponent<ParticleSystem>();
    }

    public void Update()
    {
        // realtimeSinceStartup ignores timeScale, so this gap is still measured while paused.
        _deltaTime = Time.realtimeSinceStartup - _timeAtLastFrame;
        _timeAtLastFrame = Time.realtimeSinceStartup;

        if (Time.timeScale == 0f)
        {
            _particleSystem.Simulate(_deltaTime, false, false);
            _particleSystem.Play();
        }
    }
}
