/*
 * Fills in an overhead plate's name and attaches it to a transform; ReleaseFollowTarget detaches
 * it so the plate stops tracking.
 */
using UnityEngine;

/// <summary>
/// Overhead plate of an opponent's character in battle: the character's name, following it.
/// </summary>
public class BattlePlayerHeadPanel : HeadPanel
{
    public UILabel labCharacterName;
    public UIFollowTarget followTarget;

    public override void SetPlayerInfo(Camp type, long playerId, CharacterSyncInfo character, int characterId, Transform target, Vector3 targetOffset, int depth)
    {
        // A sync record's CharacterId wins over the plain characterId argument, and the label is
        // left empty when no config matches.
        int charId = character != null ? character.CharacterId : characterId;
        CharacterConfig config = Singleton<ConfigManager>.Instance.Character.GetConfigById(charId);
        labCharacterName.text = config != null ? LanUtil.GetLanStr(config.Name) : string.Empty;
        followTarget.targetOffset = targetOffset;
        followTarget.Target = target;
    }

    public override void ReleaseFollowTarget()
    {
        followTarget.Target = null;
    }
}
