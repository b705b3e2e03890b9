/*
 * Shows a character's info and trial bars during an Ichigo trial. HP comes from TrialMgr's
 * PlayerHp, out of a fixed 15, and SP comes from the actor's stamina. Awake subscribes to
 * TrialMgr's HP event for the panel's whole life, while SetActor swaps the actor and its stamina
 * subscription. UnInit and the _initialized flag keep the stamina subscription on one actor at a
 * time, and IsOpen wraps OpenClosePanel, skipping calls that would not change its state.
 */
using UnityEngine;

public class IchigoTrialHpBarPanel : MonoBehaviour
{
    public CharacterInfoController characterInfo;
    public IchigoTrialHpBarController hpBarController;
    private OpenClosePanel _openClosePanel;
    private ActorBasicState _actor;
    private bool _initialized;
    /// <summary>
    /// Trial HP is measured against this fixed maximum, not against the actor's health.
    /// </summary>
    private const float MAX_HP = 15f;

    private void Awake()
    {
        if (characterInfo == null || hpBarController == null)
        {
            if (Global.DEBUG)
            {
                Debug.LogError("CharacterHpBarPanel component not bind!");
            }
        }

        // There is no RequireComponent here, so IsOpen needs an OpenClosePanel on the same object.
        _openClosePanel = GetComponent<OpenClosePanel>();
        Singleton<GameManager>.Instance.TrialMgr.OnRecieveHpChangedEvent += OnHpChanged;
    }

    public bool IsOpen
    {
        get
        {
            return _openClosePanel.IsOpened;
        }
        set
        {
            if (_openClosePanel.IsOpened == value)
            {
                return;
            }
            if (value)
            {
                _openClosePanel.OpenPanel();
            }
            else
            {
                _openClosePanel.ClosePanel();
            }
        }
    }

    public void SetActor(ActorBasicState actor, int level)
    {
        if (_actor != null)
        {
            UnInit();
        }

        if(actor == null)
        {
            return;
        }

        _actor = actor;
        Init(level);
    }

    private void OnDestroy()
    {
        UnInit();

        GameManager instance = Singleton<GameManager>.Instance;
        if(instance != null)
        {
            instance.TrialMgr.OnRecieveHpChangedEvent -= OnHpChanged;
        }
    }

    private void UnInit()
    {
        if (!_initialized)
        {
            return;
        }

        _initialized = false;

        if (_actor != null)
        {
            _actor.OnStaminaChangedEvent -= OnStaminaChanged;
            _actor = null;
        }
    }

    private void Init(int level)
    {
        _initialized = true;
        _actor.OnStaminaChangedEvent += OnStaminaChanged;

        characterInfo.SetCharacter(_actor.Id, _actor.Stage, _actor.GrowthLevel, level);
        // HP starts full at MAX_HP, and the actor's stamina and max stamina fill the SP bar.
        hpBarController.Init(MAX_HP, MAX_HP, _actor.Stamina, _actor.MaxStamina);
    }

    private void OnStaminaChanged(float delta)
    {
        hpBarController.Sp = _actor.Stamina;
    }

    private void OnHpChanged()
    {
        // Reads only from TrialMgr, so it also updates the bar when no actor is set.
        hpBarController.Hp = Singleton<GameManager>.Instance.TrialMgr.PlayerHp;
    }
}   
