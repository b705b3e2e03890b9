/*
 * A singleton that holds a palette array, colorConfigs, and names fixed indices into it with
 * constants. GetColor checks the index against the array and returns black for a missing array or
 * an out-of-range index; the other methods add offsets to reach stage colors, item colors and the
 * enough and not-enough colors.
 */
using UnityEngine;

public class ColorConfig : Singleton<ColorConfig>
{
    public const int DEFAULT_COLOR = 0;
    public const int ENOUGH_COLOR = 13;
    public const int NOT_ENOUGH_COLOR = 14;
    public const int MAX_TRAINING_GREEN = 24;
    public const int RECOMMEND_DROP_COLOR = 35;
    public const int STAGE_COLOR_START = 36;
    public const int VIP_ENABLE_COLOR = 56;
    public const int VIP_DISABLE_COLOR = 57;
	public const int COMMON_LOGIN_REWARD_COLOR = 58;
	public const int SPECIAL_LOGIN_REWARD_COLOR = 59;
	public const int SELF_CHAT_BACK_COLOR = 60;
	public const int SYSTEM_CHAT_BACK_COLOR = 61;
	public const int OTHER_CHAT_BACK_COLOR = 23;

	public const int DEAD_HEAD_COLOR = 30;
	public const int SOUL_RESONANCE_RED = 62;
	public const int SOUL_RESONANCE_BLUE = 63;
	public const int SOUL_RESONANCE_GREEN = 64;
	public const int SOUL_RESONANCE_BROWN = 65;

    //Rank
    public const int RANK_OTHER_COLOR = 66;
    public const int RANK_SELF_COLOR = 67;

    //Hp
    public const int HP_GOOD = 68;
    public const int HP_SAFE = 69;
    public const int HP_DANGER = 70;

    public UnityEngine.Color[] colorConfigs;

    protected override void Awake()
    {
        base.Awake();

        // A missing palette is only reported here; GetColor then returns black for every id.
        if(colorConfigs == null && Global.DEBUG) Debug.LogWarning("Color configs is null.");
    }

    public Color GetColor(int colorId)
    {
        if (colorConfigs == null) return Color.black;
        // Both a negative id and an id equal to or past the array length fall back to black, with
        // a warning in debug builds.
        if (colorId < 0 || colorId >= colorConfigs.Length)
        {
            if (Global.DEBUG) Debug.LogWarning("Invalid Color id. " + colorId);
            return Color.black;
        }

        return colorConfigs[colorId];
    }

    public Color GetStageColor(int quality)
    {
        // Stage colors start at index 36, so quality 2 reads index 38.
        return GetColor(STAGE_COLOR_START + quality);
    }

    public Color GetItemColor(int quality)
    {
        // Item colors start at index 7, so quality 3 reads index 10.
        return GetColor(quality + 7);
    }

    public Color GetEnabledColor()
    {
        return GetColor(ENOUGH_COLOR);
    }

    public Color GetDisabledColor()
    {
        return GetColor(NOT_ENOUGH_COLOR);
    }
}
