/*
 * Plays the win tween when the boss dies and the lose tween when the Player-tagged actor dies, and
 * can reload the level once no special effect is running. The boss comes from the inspector field
 * or from the Boss setter, which ignores new values once a boss is set and subscribes at once.
 * Start subscribes to an inspector-assigned boss and finds the player, and OnDestroy removes both
 * subscriptions.
 */
using UnityEngine;
using System.Collections;

public class GameOver : MonoBehaviour 
{
    public ActorBasicState boss;
    private ActorBasicState _player;

    public UIPlayTween win;
    public UIPlayTween lose;

    public ActorBasicState Boss
    {
        set
        {
            if (boss != null) return;
            boss = value;
            if (boss != null)
            {
                boss.OnDyingEvent += OnBossDying;
            }
        }
    }

    // Use this for initialization
    void Start()
    {
        if (boss != null)
        {
            boss.OnDyingEvent += OnBossDying;
        }


        // Only the object FindWithTag returns is tracked. With no Player-tagged object, the lose
        // tween cannot fire.
        GameObject player = GameObject.FindWithTag("Player");
        if (player != null)
        {
            _player = player.GetComponent<ActorBasicState>();
            _player.OnDyingEvent += OnPlayerDying;
        }
    }

    void OnDestroy()
    {
        if (boss != null)
        {
            boss.OnDyingEvent -= OnBossDying;
        }

        if (_player != null)
        {
            _player.OnDyingEvent -= OnPlayerDying;
        }
    }

    void OnPlayerDying(ActorBasicState actor)
    {
        if (lose != null)
        {
            lose.Play(true);
        }
    }

    void OnBossDying(ActorBasicState actor)
    {
        if (win != null)
        {
            win.Play(true);
        }
    }

    public void RestartLevel()
    {
        StartCoroutine(RestartCoroutine());
    }

    private IEnumerator RestartCoroutine()
    {
        EffectManager effectManager = Singleton<EffectManager>.Instance;
        // Waits one frame at a time while EffectManager reports a special effect, so the reload
        // starts only after it ends.
        while (effectManager.IsSpecialEffect)
        {
            yield return null;
        }

        Singleton<LevelLoader>.Instance.ReloadLevel();
    }
}
