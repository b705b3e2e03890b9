using UnityEngine;

/// <summary>
/// ActorAssembly 组装相关数据
/// </summary>
public struct ActorAssemblyInfo
{
    private int _charId;
    private int _stage;
    private Camp _camp;
    private int _soulPressStage;
    private int _knifeSkinId;
    private int _petId;
    private Vector3 _actorPos;

    private long _playerId;
    //1v1联机用来给角色换肤
    private CharacterSyncInfo _character;

    private int _sortOrder;
    private int _titleId;
    private int _titleLevel;
    public int TitleLevel
    {
        get { return _titleLevel; }
    }
    public int TitleId
    {
        get { return _titleId; }
    }

    public int CharId
    {
        get { return _charId; }
    }

    public int Stage
    {
        get { return _stage; }
    }

    public Camp Camp
    {
        get { return _camp; }
    }

    public int SoulPressStage
    {
        get { return _soulPressStage; }
        set { _soulPressStage = value; }
    }

    public int KnifeSkinId
    {
        get { return _knifeSkinId; }
    }

    public int PetId
    {
        get { return _petId; }
    }

    public Vector3 ActorPos
    {
        get { return _actorPos; }
    }

    public long PlayerId
    {
        get { return _playerId; }
    }

    public CharacterSyncInfo CharacterSyncInfo
    {
        get { return _character; }
    }

    public int SortOrder
    {
        get { return _sortOrder; }
    }

    public ActorAssemblyInfo(int charId, int stage, Camp camp, int soulPressStage, int knifeId, int petId, Vector3 pos, int sortOrder
        ,long playerId = 0, int titleId = 0, int titleLevel = 0
        , CharacterSyncInfo character = null)
    {
        _charId = charId;
        _stage = stage;
        _camp = camp;
        _soulPressStage = soulPressStage;
        _knifeSkinId = knifeId;
        _petId = petId;
        _actorPos = pos;

        _sortOrder = sortOrder;

        _playerId = playerId;
        _character = character;
        _titleId = titleId;
        _titleLevel = titleLevel;
    }

    public void Clear()
    {
        _charId = 0;
        _stage = 0;
        _camp = Camp.Player;
        _soulPressStage = 0;
        _knifeSkinId = 0;
        _petId = -1;
        _actorPos = Vector3.zero;
        _sortOrder = 0;

        _playerId = 0;
        _character = null;
        _titleId = 0;
    }
}
