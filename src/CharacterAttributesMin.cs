/// <summary>
/// 角色基本属性(平值)
/// </summary>
[System.Serializable]
public class CharacterAttributesMin
{
    public float hp;
    public float sta;
    public float atk;
    public float def;
    public float crit;
    public float mp;

    /// <summary>
    /// Virtual, so clearing a CharacterAttributes also resets its pending percentages.
    /// </summary>
    public virtual void Clear()
    {
        hp = 0;
        sta = 0;
        atk = 0;
        def = 0;
        crit = 0;
        mp = 0;
    }

    public void Set(CharacterAttributesMin attributes)
    {
        hp = attributes.hp;
        sta = attributes.sta;
        atk = attributes.atk;
        def = attributes.def;
        crit = attributes.crit;
        mp = attributes.mp;
    }

    public void Add(CharacterAttributesMin attributes)
    {
        hp += attributes.hp;
        sta += attributes.sta;
        atk += attributes.atk;
        def += attributes.def;
        crit += attributes.crit;
        mp += attributes.mp;
    }

    /// <summary>
    /// The inverse of Add, used to remove a contribution. Results are not clamped and may go below
    /// zero.
    /// </summary>
    public void Sub(CharacterAttributesMin attributes)
    {
        hp -= attributes.hp;
        sta -= attributes.sta;
        atk -= attributes.atk;
        def -= attributes.def;
        crit -= attributes.crit;
        mp -= attributes.mp;
    }

    public override string ToString()
    {
        return string.Format("hp:{0} sta:{1} atk:{2} def:{3} crit:{4} mp:{5}", hp, sta, atk, def, crit, mp);
    }
}
