/*
 * Shows HP and SP as progress bars, plus a second HP bar that drains toward the current HP over
 * time. Init must run first, because the Hp and Sp setters divide by the maximums it stores.
 */
using UnityEngine;

public class IchigoTrialHpBarController : MonoBehaviour
{
    public UIProgressBar hpBar;
    public UIProgressBar hpGradualBar;
    public UIProgressBar spBar;
    private float _hpPercent;
    private float _hp;
    private float _sp;
    private float _maxHp;
    private float _maxSp;
    public float hpGradualSpeed = 0.1f;

    public float Hp
    {
        set
        {
            if(hpBar == null)
            {
                return;
            }

            _hp = value;
            int c = MathUtil.RoundToInt(_hp);
            int m = MathUtil.RoundToInt(_maxHp);
            // Both values are rounded before dividing. For example, an hp of 7.6 out of 15 gives 8
            // / 15, about 0.53.
            _hpPercent = (float)c / (float)m;
            hpBar.value = _hpPercent;
        }
    }

    public float Sp
    {
        set
        {
            if(spBar == null)
            {
                return;
            }

            _sp = value;
            int c = MathUtil.RoundToInt(_sp);
            int m = MathUtil.RoundToInt(_maxSp);
            spBar.value = (float)c / (float)m;
        }
    }

    public void Init(float hp, float maxHp, float sp, float maxSp)
    {
        // Without hpBar, Init returns before it stores the maximums, so SP is not set either.
        if (hpBar == null)
        {
            if (Global.DEBUG)
            {
                Debug.LogWarning("Hp bar not binded!");
            }

            return;
        }

        _maxHp = maxHp;
        _maxSp = maxSp;
        Hp = hp;
        Sp = sp;
    }

    void Update()
    {
        if (hpGradualBar != null)
        {
            // The gradual bar only moves down, at hpGradualSpeed per second, and stops at the HP
            // percent. When HP rises above it, it stays where it is until HP falls below it again.
            if (hpGradualBar.value > _hpPercent)
            {
                hpGradualBar.value = Mathf.Max(hpGradualBar.value - hpGradualSpeed * Time.deltaTime, _hpPercent);
            }
        }
    }
}   
