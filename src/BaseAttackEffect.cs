/*
 * Plays the visual, camera, time and sound feedback for an attack state object. Awake links to the
 * BaseAttackState on the same object and runs HandleOnHurt on each of its hurt events. It also
 * finds an EffectNode-tagged child as the anchor for spawned effects and notes whether an
 * ActorOrienter exists for facing. The public Play methods spawn named effects through
 * ActorResourceManager at the anchor, attached to it, or on the active camera. HandleOnHurt reads
 * the current AttackBlock to drive slow motion, camera shake, the hit effect, the hit sound and
 * the sound word.
 */
using DarkTonic.MasterAudio;
using UnityEngine;

[ExecuteInEditMode]
public class BaseAttackEffect : MonoBehaviour
{
    /// <summary>
    /// Half turn about the Y axis, used to mirror hit effects when the actor faces left.
    /// </summary>
    static readonly Quaternion LEFTWARD = Quaternion.Euler(0, 180, 0);
    private BaseAttackState _attackState;
    private ActorOrienter _actorOrienter;
    private bool _hasOrienter;
    private Transform _cachedTransform;
    private Transform _effectTransform;

    #region MonoCallback
    private void Awake()
    {
        _attackState = GetComponent<BaseAttackState>();
        if (_attackState != null)
        {
            _attackState.OnHurtEvent += HandleOnHurt;
        }
        _actorOrienter = GetComponent<ActorOrienter>();
        if (_actorOrienter != null)
        {
            _hasOrienter = true;
        }
        _cachedTransform = this.transform;
        // Without a tagged child, effects spawn at the object's own position.
        _effectTransform = ComponentUtil.FindChildWithTag("EffectNode", _cachedTransform);
        if (_effectTransform == null)
        {
            _effectTransform = _cachedTransform;
        }
    }

    private void OnDestroy()
    {
        if (_attackState != null)
        {
            _attackState.OnHurtEvent -= HandleOnHurt;
        }
    }

    //在编辑器里可视化
    void OnDrawGizmosSelected()
    {
        if (_effectTransform == null)
        {
            return;
        }
        Gizmos.color = Color.cyan;
        Gizmos.DrawSphere(_effectTransform.position, 0.05f);
    }
    #endregion

    #region InnerMethod
    public void PlayEffect(string name)
    {
        ActorResourceManager resourceMgr = Singleton<ActorResourceManager>.Instance;
        // No parent is passed, so the effect stays where it spawned; PlayEffectFollowed passes the
        // anchor so its effect moves with it.
        resourceMgr.Spawn(name, _effectTransform.position, _effectTransform.rotation, null);
    }

    public void PlayEffectFollowed(string name)
    {
        ActorResourceManager resourceMgr = Singleton<ActorResourceManager>.Instance;
        resourceMgr.Spawn(name, _effectTransform.position, _effectTransform.rotation, _effectTransform);
    }

    public void PlayScreenEffect(string name)
    {
        EffectManager effectMgr = Singleton<EffectManager>.Instance;
        ActorBasicState player = Singleton<LevelManager>.Instance.MainPlayer;
        // Full screen effects are skipped when the main player is horizontally farther than
        // MaxFullScreenEffectRange from this object; with no main player they always play.
        if (null != player)
        {
            Transform playerTransform = player.CachedTransform;
            if (Mathf.Abs(playerTransform.position.x - _cachedTransform.position.x) > effectMgr.MaxFullScreenEffectRange)
            {
                return;
            }
        }

        Transform cameraTransform = Singleton<GameSceneManager>.Instance.ActiveCameraTransfom;
        // Parented to the active camera, then placed at the camera's x and y with z set to 0.
        Transform effect = Singleton<ActorResourceManager>.Instance.Spawn(name, Vector3.zero, Quaternion.identity, cameraTransform);
        Vector3 position = cameraTransform.position;
        position.z = 0;
        effect.position = position;
    }

    private void HandleOnHurt()
    {
        AttackBlock attackBlock = _attackState.AttackBlock;

        // A timeScale of exactly 1 means no slow motion; any other value, e.g. 0.3, starts it with
        // the block's lerp time and delay.
        bool isEnableSlowTime = attackBlock.timeScale != 1;
        if (isEnableSlowTime)
        {
            Singleton<EffectManager>.Instance.SlowTime(attackBlock.timeScale, attackBlock.timeScaleLerpTime, attackBlock.timeScaleDelay, true, true);
        }
        // A shake time of 0 turns shake off; only the x and y of the amplitude are used.
        if (attackBlock.shakeTime != 0)
        {
            Singleton<GameSceneManager>.Instance.ShakeCamera(new Vector3(attackBlock.shakeAmplitude.x, attackBlock.shakeAmplitude.y), attackBlock.shakeTime, attackBlock.shakeFrequency);
        }
        PlayOnHurtEffect(isEnableSlowTime, attackBlock);
        HitSoundConfigs hitConfigs = Singleton<ConfigManager>.Instance.HitSoundConfig;
        // The sound is chosen from weapon type, hit strength and this object's armor material.
        string sound = hitConfigs.GetHitSound(attackBlock.weaponType, attackBlock.hitStrengthType, _attackState.armorMaterial);
        MasterAudio.PlaySoundAndForget("BattleFx", 1, null, 0, sound);
        if (attackBlock.soundWordEffect != string.Empty)
        {
            SceneSingleton<DynamicHudManager>.Instance.PlaySoundWordEffect(attackBlock.soundWordEffect, _attackState.HurtPosition);
        }
    }

    private void PlayOnHurtEffect(bool isEnableSlowTime, AttackBlock attackBlock)
    {
        ActorResourceManager resourceMgr = Singleton<ActorResourceManager>.Instance;
        // While slow motion is on, the resource manager ignores time scale for this spawn; the
        // flag is set back to false right after, so it only affects this one call.
        resourceMgr.IsIgnoreTimeScale = isEnableSlowTime;

        Vector2 randomDirection = Random.insideUnitCircle;
        // hitEffectRandomDirection packs three values: z is the radius of random jitter around
        // HurtPosition, and x and y bound the random Z rotation in degrees. E.g. z = 0.5 moves the
        // effect up to 0.5 units in x and y.
        Vector3 hitPosition = _attackState.HurtPosition + new Vector3(randomDirection.x, randomDirection.y, 0) * attackBlock.hitEffectRandomDirection.z;

        Vector3 constraintRandomDirection = attackBlock.hitEffectRandomDirection;
        float rotateZValue = Random.Range(constraintRandomDirection.x, constraintRandomDirection.y);
        // Wraps into 0..360, e.g. a roll of -20 becomes 340.
        rotateZValue = Mathf.Repeat(rotateZValue, 360);

        Quaternion effectRotation = Quaternion.Euler(0, 0, rotateZValue);
        if (_hasOrienter && !_actorOrienter.IsFacingRight)
        {
            effectRotation = LEFTWARD * effectRotation;
        }
        resourceMgr.Spawn(attackBlock.hitEffect, hitPosition, effectRotation);
        resourceMgr.IsIgnoreTimeScale = false;
    }
    #endregion
}
