/// <summary>
/// 食神之厨: how many meals the player has eaten in all.
/// </summary>
public class CookMgr : GameSystem
{
    private int _eatFoodTotalTimes;

    public event Callback OnEatFoodTotalTimesChangeEvent;

    public int EatFoodTotalTimes
    {
        get { return _eatFoodTotalTimes; }
        set
        {
            _eatFoodTotalTimes = value;
            if (OnEatFoodTotalTimesChangeEvent != null)
            {
                OnEatFoodTotalTimesChangeEvent();
            }
        }
    }
}
