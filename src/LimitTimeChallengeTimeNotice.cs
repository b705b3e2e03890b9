/*
 * Shows a countdown label for the limited-time challenge that has the least time left, and hides
 * it when the manager reports none (id -1). It listens for changes to that challenge and
 * subscribes to the manager's tick only while one exists. _isRegist keeps that tick subscription
 * from being added twice.
 */
using UnityEngine;

public class LimitTimeChallengeTimeNotice : MonoBehaviour
{
    public UILabel countDownLab;

    bool _isRegist = false;
    int _challengeId = -1;

    void Awake()
    {
        // Without a bound label no handler is subscribed.
        if(null == countDownLab)
        {
            if (Global.DEBUG)
            {
                Debug.LogWarning("LimitTimeChallengeNotice bind error");
            }
            return;
        }

        countDownLab.gameObject.SetActive(false);
        Singleton<GameManager>.Instance.LimitTimeChallengeMgr.OnMinLeftTimeChallengeChangedEvent += OnMinLeftTimeChallengeChanged;
    }

    void OnDestroy()
    {
        GameManager gameMgr = Singleton<GameManager>.Instance;
        if(null != gameMgr)
        {
            gameMgr.LimitTimeChallengeMgr.OnMinLeftTimeChallengeChangedEvent -= OnMinLeftTimeChallengeChanged;
            if (_isRegist)
            {
                gameMgr.LimitTimeChallengeMgr.OnLimitTimeChallengeTickEvent -= OnLimitTimeChallengeTick;
                _isRegist = false;
            }
        }
    }

    void Start()
    {
        // Applies the current state once at start, since the change event only reports changes
        // made later.
        OnMinLeftTimeChallengeChanged();
    }

    void OnMinLeftTimeChallengeChanged()
    {
        LimitTimeChallengeManager LimitTimeChallengeMgr = Singleton<GameManager>.Instance.LimitTimeChallengeMgr;
        if (-1 == LimitTimeChallengeMgr.MinLeftTimeChallengeId)
        {
            countDownLab.gameObject.SetActive(false);
            if (_isRegist)
            {
                LimitTimeChallengeMgr.OnLimitTimeChallengeTickEvent -= OnLimitTimeChallengeTick;
                _isRegist = false;
            }
        }
        else
        {
            countDownLab.gameObject.SetActive(true);
            // Remembers the id so that each tick reads this challenge until the next change event.
            _challengeId = LimitTimeChallengeMgr.MinLeftTimeChallengeId;
            UpdateLeftTime();
            if (false == _isRegist)
            {
                LimitTimeChallengeMgr.OnLimitTimeChallengeTickEvent += OnLimitTimeChallengeTick;
                _isRegist = true;
            }
        }
    }

    void OnLimitTimeChallengeTick()
    {
        UpdateLeftTime();
    }

    void UpdateLeftTime()
    {
        // 59 seconds are added before formatting; for example, 120 seconds left is shown as 179.
        float leftTime = Singleton<GameManager>.Instance.LimitTimeChallengeMgr.GetChallengeLeftTime(_challengeId) + 59;
        this.countDownLab.text = leftTime.TimeToString5();
    }
}
