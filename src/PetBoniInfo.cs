using System.Collections.Generic;

/// <summary>
/// One pet level row sent in ResPetBoniAllInfoMessage. PetMgr keeps its own nested PetBoniInfo,
/// built from this one.
/// </summary>
public class PetBoniInfo
{
    public int PetId { get; set; }
    public int PetTexture { get; set; }
    public int PetNeedExprience { get; set; }
    public List<PetUpgradeEffect> UpgradeEffect { get; set; }

    public List<PetUpgradeEffect> GetUpgradeEffect()
    {
        return UpgradeEffect;
    }
}
