using System.Collections.Generic;

/// <summary>
/// The pet's fixed data: max level, food items, daily satiety limits and the level table.
/// </summary>
public class ResPetBoniAllInfoMessage : Message
{
    public int PetMaxLevel { get; set; }
    public ItemInfo PetFreeFood { get; set; }
    public ItemInfo PetPayFood { get; set; }
    public int PetFreeDailySatiety { get; set; }
    public int PetPayDailySatiety { get; set; }
    public int PetSumDailySatiety { get; set; }
    public int PetSatietyExchangeExperience { get; set; }
    public List<PetBoniInfo> PetInfo { get; set; }

    public List<PetBoniInfo> GetPetInfo()
    {
        return PetInfo;
    }
}
