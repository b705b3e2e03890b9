using System.Collections.Generic;
using System.Text;

/// <summary>
/// System buffs of the player (hot spring, passive skill, special training, ...). A buff with a
/// CharacterId belongs to that character, which sums it itself; a buff with CharacterId 0 is global
/// and summed here, apart for time-limited ones.
/// </summary>
public class GlobalBuffManager : GameSystem
{
    private List<BuffInfo> _characterBuffList = new List<BuffInfo>();
    private List<BuffInfo> _globalBuffList = new List<BuffInfo>();
    private List<BuffInfo> _temporaryBuffList = new List<BuffInfo>();

    private CharacterAttributes _globalBuffAttributes = new CharacterAttributes();
    private CharacterAttributes _temporaryGlobalBuffAttributes = new CharacterAttributes();
    private CharacterAttributesExtras _globalAttributesExtras = new CharacterAttributesExtras();

    public event Callback<BuffInfo, GlobalBuffUpdateType> OnBuffChangedEvent;
    /// <summary>
    /// Update type and whether the changed global buff is time-limited.
    /// </summary>
    public event Callback<GlobalBuffUpdateType, bool> OnGlobalBuffChangedEvent;

    /// <summary>
    /// Sum of the lasting global buffs; not applied, callers add it to their own sum.
    /// </summary>
    public CharacterAttributes GlobalBuffAttributes
    {
        get { return _globalBuffAttributes; }
    }

    public CharacterAttributes TemporaryGlobalBuffAttributes
    {
        get { return _temporaryGlobalBuffAttributes; }
    }

    public CharacterAttributesExtras GlobalAttributesExtras
    {
        get { return _globalAttributesExtras; }
    }

    public override void OnLogin(bool isInit)
    {
        if (!isInit)
        {
            return;
        }
        _characterBuffList.Clear();
        _globalBuffList.Clear();
        _temporaryBuffList.Clear();
        _globalBuffAttributes.Clear();
        _temporaryGlobalBuffAttributes.Clear();
        _globalAttributesExtras.Clear();
    }

    // Returns the kept instance, or null when there is nothing to remove or update.
    private BuffInfo UpdateList(List<BuffInfo> list, BuffInfo buff, GlobalBuffUpdateType type)
    {
        int index = -1;
        for (int i = 0; i < list.Count; ++i)
        {
            if (list[i].Id == buff.Id && list[i].CharacterId == buff.CharacterId)
            {
                index = i;
                break;
            }
        }

        if (type == GlobalBuffUpdateType.Remove)
        {
            if (index < 0)
            {
                return null;
            }
            BuffInfo removed = list[index];
            list.RemoveAt(index);
            return removed;
        }

        if (index < 0)
        {
            if (type == GlobalBuffUpdateType.Update)
            {
                return null;
            }
            list.Add(buff);
            return buff;
        }

        BuffInfo kept = list[index];
        kept.Level = buff.Level;
        kept.Enhance = buff.Enhance;
        return kept;
    }

    private void SumAttributes(List<BuffInfo> list, CharacterAttributes attributes)
    {
        SystemBuffConfigs configs = ConfigManager.Instance.SystemBuff;
        attributes.Clear();
        for (int i = 0; i < list.Count; ++i)
        {
            BuffInfo buff = list[i];
            SystemBuffConfig config = configs.GetConfigById(buff.Id);
            if (config == null)
            {
                continue;
            }
            // Enhance is in ten-thousandths on top of 1.
            float enhanceRatio = 1 + buff.Enhance * 0.0001f;
            AttributeTypeValueEx[] values = config.Attributes;
            for (int j = 0; j < values.Length; ++j)
            {
                attributes.Add(values[j], buff.Level, enhanceRatio);
            }
        }
    }

    public string BuffAttributesToString(List<BuffInfo> buffList)
    {
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < buffList.Count; ++i)
        {
            BuffInfo buff = buffList[i];
            sb.AppendFormat("\n\tid:{0} level:{1} enhance:{2}", buff.Id, buff.Level, buff.Enhance);
        }
        return sb.ToString();
    }
}
