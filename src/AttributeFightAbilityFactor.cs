/// <summary>
/// 战斗力计算的属性系数
/// </summary>
[System.Serializable]
public struct AttributeFightAbilityFactor
{
    /// <summary>
    /// One factor each for atk, crit, def, hp and sta.
    /// </summary>
    public float atk;
    public float crit;
    public float def;
    public float hp;
    public float sta;
}
