using System.Collections.Generic;

/// <summary>
/// Starts the fight of an explore level with the given characters.
/// </summary>
public class ReqStartExploreFightMessage : Message
{
    public List<int> CharacterIds { get; set; }
    public int FightLevelId { get; set; }

    public void SetCharacterIds(List<int> characterIds)
    {
        // A copy, so later changes to the caller's selection do not alter a queued request.
        CharacterIds = new List<int>(characterIds);
    }
}
