using System.Collections.Generic;

/// <summary>
/// Sends the explore team and enters the map; answered by ResExploreChangeActorMessage.
/// </summary>
public class ReqExploreChangeActorMessage : Message
{
    public List<int> CharacterList { get; set; }

    public void SetCharacterList(List<int> characterList)
    {
        // A copy, so later changes to the caller's selection do not alter a queued request.
        CharacterList = new List<int>(characterList);
    }
}
