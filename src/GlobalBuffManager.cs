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
