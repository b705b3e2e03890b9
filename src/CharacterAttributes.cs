/// <summary>
/// 角色属性: 平值加百分比加成. Apply folds the percentages into the flat values and resets them,
/// so applying twice does not count a bonus twice.
/// </summary>
[System.Serializable]
public class CharacterAttributes : CharacterAttributesMin
{
    // AttributeTypeValueEx.type values
    private const int TYPE_HP = 1;
    /// <summary>
    /// The flat types 1 to 6 add to the fields of the same name. The percent types are these flat
    /// codes plus 100 and feed the matching Pct field.
    /// </summary>
    private const int TYPE_STA = 2;
    private const int TYPE_ATK = 3;
    private const int TYPE_DEF = 4;
    private const int TYPE_CRIT = 5;
    private const int TYPE_MP = 6;
    private const int TYPE_HP_PCT = 101;
    private const int TYPE_STA_PCT = 102;
    private const int TYPE_ATK_PCT = 103;
    private const int TYPE_DEF_PCT = 104;

    // Text ids of an attribute's line: its value and gain ("{0} +{1}"), or its value alone.
    private const int NAME_ID2_START = 4410;
    private const int NAME_ID3_START = 4400;

    public float hpPct;
    public float staPct;
    public float atkPct;
    public float defPct;

    /// <summary>
    /// Adds the AttributeType value to the base id, so a type whose value is 3 maps to text id
    /// 4413.
    /// </summary>
    public static int GetAttributeNameId2(AttributeType type)
    {
        return NAME_ID2_START + (int)type;
    }

    /// <summary>
    /// Same offset scheme as GetAttributeNameId2 from 4400, so value 3 maps to 4403.
    /// </summary>
    public static int GetAttributeNameId3(AttributeType type)
    {
        return NAME_ID3_START + (int)type;
    }

    public override void Clear()
    {
        base.Clear();
        hpPct = 0;
        staPct = 0;
        atkPct = 0;
        defPct = 0;
    }

    public void Set(CharacterAttributes attributes)
    {
        // This overload is chosen only when the argument's static type is CharacterAttributes.
        // Passed as CharacterAttributesMin, only the flat values are copied.
        base.Set(attributes);
        hpPct = attributes.hpPct;
        staPct = attributes.staPct;
        atkPct = attributes.atkPct;
        defPct = attributes.defPct;
    }

    /// <summary>
    /// Sums both flat values and pending percentages, so percents collected from several sources
    /// add up before one Apply.
    /// </summary>
    public void Add(CharacterAttributes attributes)
    {
        base.Add(attributes);
        hpPct += attributes.hpPct;
        staPct += attributes.staPct;
        atkPct += attributes.atkPct;
        defPct += attributes.defPct;
    }

    /// <summary>
    /// Adds one configured attribute at a level: (value + growth * (level - 1)) * enhanceRatio.
    /// Percent types are in ten-thousandths.
    /// </summary>
    public void Add(AttributeTypeValueEx attribute, int level, float enhanceRatio)
    {
        // Level 1 gives the base value alone. For value 100, growth 10, level 5 and ratio 1.5, it
        // is (100 + 10 * 4) * 1.5 = 210.
        float value = (attribute.value + attribute.growth * (level - 1)) * enhanceRatio;
        switch (attribute.type)
        {
            case TYPE_HP:
                hp += value;
                break;
            case TYPE_STA:
                sta += value;
                break;
            case TYPE_ATK:
                atk += value;
                break;
            case TYPE_DEF:
                def += value;
                break;
            case TYPE_CRIT:
                // Crit is kept as a fraction, so a configured 500 adds 0.05. A type that matches
                // no case is ignored.
                crit += value * 0.0001f;
                break;
            case TYPE_MP:
                mp += value;
                break;
            case TYPE_HP_PCT:
                hpPct += value * 0.0001f;
                break;
            case TYPE_STA_PCT:
                staPct += value * 0.0001f;
                break;
            case TYPE_ATK_PCT:
                atkPct += value * 0.0001f;
                break;
            case TYPE_DEF_PCT:
                defPct += value * 0.0001f;
                break;
        }
    }

    public void Apply()
    {
        // Example: hp 1000 with hpPct 0.2 becomes 1200. Crit and mp have no percent field and are
        // left as they are.
        hp *= 1 + hpPct;
        sta *= 1 + staPct;
        atk *= 1 + atkPct;
        def *= 1 + defPct;
        hpPct = 0;
        staPct = 0;
        atkPct = 0;
        defPct = 0;
    }

    public override string ToString()
    {
        return base.ToString() + string.Format(" hpPct:{0} staPct:{1} atkPct:{2} defPct:{3}", hpPct, staPct, atkPct, defPct);
    }
}
