/*
 * Carries TitleInfo entries; GetInfos returns the property's list, null until set.
 */
using System.Collections.Generic;

public class ResTitleInfosMessage : Message
{
    public List<TitleInfo> Infos { get; set; }

    public List<TitleInfo> GetInfos()
    {
        return Infos;
    }
}
