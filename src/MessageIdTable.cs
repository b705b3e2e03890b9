/*
 * Maps message class names to wire ids and back, and resolves an id to the Message subclass with
 * that name. The name-to-id table is written out by hand, and the id-to-name table is built from
 * it when the class is first used. Resolved types are cached per id under a lock. An incoming id
 * goes through GetName and then Assembly.GetType, so it resolves only when a class with that exact
 * name exists in Message's assembly. GetId gives the id for an outgoing class name.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// The one table of message ids, by message class name. A frame on the wire carries the id; the
/// class of that name (global namespace, this assembly) is found at run time, so the table may name
/// classes that are not part of the build.
/// </summary>
public static class MessageIdTable
{
    /// <summary>
    /// Keys must match message class names character for character, case included, because
    /// GetMessageType finds classes by these strings. Ids must be unique across every group because
    /// BuildNames inverts the table. The groups share no fixed ranges: the player block's 2100 to
    /// 2136 sits between the game block's 20xx responses and the main scene's 2400s, and 1090 sits
    /// among the 10xx game requests.
    /// </summary>
    private static readonly Dictionary<string, int> _ids = new Dictionary<string, int>
    {
        // login
        { "ReqLoginMessage", 101 },
        { "ReqPlatFormLoginMessage", 102 },
        { "ReqServerInfoMessage", 103 },
        { "ReqCreatePlayerMessage", 104 },
        { "ReqGuestLoginMessage", 105 },
        { "ResLoginResultMessage", 201 },
        { "ResAuditStateMessage", 202 },
        { "ResServerInfoMessage", 203 },
        { "ResCreatePlayerResultMessage", 204 },
        { "ResGameStartMessage", 205 },
        { "ResGuestLoginMessage", 206 },
        { "ResCloseGameServerMessage", 207 },
        // game
        { "ReqBuyExploreTimesMessage", 1001 },
        { "ReqBuyLotteryItemMessage", 1002 },
        { "ReqBuyMillionLotteryItemMessage", 1003 },
        { "ReqBuySoulItemMessage", 1004 },
        { "ReqBuyTitleMessage", 1005 },
        { "ReqChangeTitleStateMessage", 1006 },
        { "ReqExecuteEventMessage", 1007 },
        { "ReqExploreChangeActorMessage", 1008 },
        { "ReqExploreGiveUpMessage", 1009 },
        { "ReqFeedPetMessage", 1010 },
        { "ReqGetResourceUpdateRewardMessage", 1011 },
        { "ReqPlayerHackTypeMessage", 1090 },
        { "ReqRechargeRankListMessage", 1012 },
        { "ReqRechargeSoulBingoMessage", 1013 },
        { "ReqRechargeTencentMessage", 1014 },
        { "ReqSkipUpLevelMessage", 1015 },
        { "ReqStartExploreFightMessage", 1016 },
        { "ReqStartLotteryMessage", 1017 },
        { "ReqSyncExploreHpMessage", 1018 },
        { "ReqUesSkillMessage", 1019 },
        { "ReqUpGradeMessage", 1020 },
        { "ResBuyExploreTimesMessage", 2001 },
        { "ResBuySoulItemMessage", 2002 },
        { "ResBuyTitleMessage", 2004 },
        { "ResChangeTitleStateMessage", 2005 },
        { "ResCommodityExtraInfoMessage", 2006 },
        { "ResCommodityInfosMessage", 2007 },
        { "ResCommodityOnSellMessage", 2008 },
        { "ResEndExploreFightMessage", 2009 },
        { "ResEventEeffectTipsInfoMessage", 2010 },
        { "ResExploreBaseInfoMessage", 2011 },
        { "ResExploreChangeActorMessage", 2012 },
        { "ResExplorePlayerInfoMessage", 2013 },
        { "ResExploreRankInfoMessage", 2014 },
        { "ResFeedPetResultMessage", 2015 },
        { "ResGetResourceUpdateRewardMessage", 2017 },
        { "ResIsOpenRealBossMessage", 2018 },
        { "ResLotteryInfoMessage", 2019 },
        { "ResLotteryLimitInfoMessage", 2020 },
        { "ResLotteryRewardMessage", 2021 },
        { "ResPercentageListMessage", 2022 },
        { "ResPetBoniAllInfoMessage", 2023 },
        { "ResPetBrokenMessage", 2024 },
        { "ResPetInfoMessage", 2025 },
        { "ResPetSkillAndSkillBoxInfoMessage", 2026 },
        { "ResRecentUseTitleMessage", 2027 },
        { "ResRechargeMessage", 2028 },
        { "ResRechargeRankListMessage", 2029 },
        { "ResRechargeSoulBingoMessage", 2030 },
        { "ResRechargeStateMessage", 2031 },
        { "ResResourceUpdateRewardInitMessage", 2032 },
        { "ResRewardResultMessage", 2033 },
        { "ResSkipUpLevelMessage", 2034 },
        { "ResSoulBingoCommodityMessage", 2035 },
        { "ResSpecialTitleListMessage", 2036 },
        { "ResStartExploreFightMessage", 2037 },
        { "ResSyncRechargeRankMessage", 2038 },
        { "ResTitleInfoMessage", 2039 },
        { "ResTitleInfosMessage", 2040 },
        { "ResTitleLevelActivateNumMessage", 2041 },
        { "ResUpGradeResultMessage", 2043 },
        // explore area: girls, reactor, escort
        { "ReqGirlGetGirlMessage", 3001 },
        { "ReqGirlDateMessage", 3002 },
        { "ReqFastDateGirlMessage", 3003 },
        { "ReqGirlDressMessage", 3004 },
        { "ReqGirlEnableSuitMessage", 3005 },
        { "ReqNuclearFusionMessage", 3006 },
        { "ReqEscortRefreshStarMessage", 3007 },
        { "ReqEscortStartMessage", 3008 },
        { "ReqEscortRobMessage", 3009 },
        { "ResGirlInfoMessage", 3101 },
        { "ResGirlDayRefreshMessage", 3102 },
        { "ResGirlDateMessage", 3103 },
        { "ResGirlSingleInfoMessage", 3104 },
        { "ResFastDateGirlMessage", 3105 },
        { "ResContinuousLoginMessage", 3106 },
        { "ResNuclearFusionMessage", 3107 },
        { "ResEscortInfoMessage", 3108 },
        { "ResEscortPlayerMessage", 3109 },
        { "ResEscortRobMessage", 3110 },
        { "ResSoulResonanceListMessage", 3111 },
        { "ReqStartDiscoveryMessage", 3010 },
        { "ReqEscortRobResultMessage", 3011 },
        { "ResDiscoveryInfoMessage", 3112 },
        { "ResHotSpringInfoMessage", 3113 },
        // player, level records, arena, camp, shop, exchange, vip
        { "ReqAddRelationshipMessage", 2100 },
        { "ReqArenaInfoMessage", 2101 },
        { "ReqBuyArenaFightCountMessage", 2102 },
        { "ReqClearArenaCdMessage", 2103 },
        { "ReqExchangeMessage", 2104 },
        { "ReqExchangeMillionItemMessage", 2105 },
        { "ReqIchigoTrialGameOverMessage", 2106 },
        { "ReqRefreshArenaOpponentMessage", 2107 },
        { "ReqRefreshShopMessage", 2108 },
        { "ReqShopInfoMessage", 2109 },
        { "ResAddRelationshipMessage", 2110 },
        { "ResArenaInfoMessage", 2111 },
        { "ResArenaOpponentListMessage", 2112 },
        { "ResArenaRewardMessage", 2113 },
        { "ResButterflyOpponentListMessage", 2114 },
        { "ResCampExtendInfoMessage", 2115 },
        { "ResCampExtendInfosMessage", 2116 },
        { "ResCampInfoMessage", 2117 },
        { "ResCampInfosMessage", 2118 },
        { "ResCampRewardMessage", 2119 },
        { "ResCharacterInfoMessage", 2120 },
        { "ResCharacterListMessage", 2121 },
        { "ResExchangeInfoMessage", 2122 },
        { "ResItemInfoMessage", 2123 },
        { "ResLevelRecordMessage", 2124 },
        { "ResPlayerAttributeChangeMessage", 2125 },
        { "ResPlayerBaseInfoMessage", 2126 },
        { "ResRelationshipListMessage", 2127 },
        { "ResRemoveRelationshipMessage", 2128 },
        { "ResShopBaseInfoMessage", 2129 },
        { "ResShopInfoMessage", 2130 },
        { "ResShopItemChangeMessage", 2131 },
        { "ResTopArenaOpponentMessage", 2132 },
        { "ResViewPlayerInfoMessage", 2133 },
        { "ResVipPrivilegeMessage", 2134 },
        { "ResWarriorsOpponentMessage", 2135 },
        { "ResWarriorsSuperStarMessage", 2136 },
        // main scene
        { "ReqMainScenePlayersMessage", 2400 },
        { "ResMainScenePlayersMessage", 2401 },
        { "ReqChatMessage", 2402 },
        { "ResChatMessage", 2403 },
        { "ResLimitTimeChallengeInfoMessage", 2404 },
        // recharge area: event claims, vip gifts, sign-in
        { "ReqCampExchangeMessage", 2500 },
        { "ReqGetVipRewardMessage", 2501 },
        { "ReqSignMessage", 2502 },
        { "ReqBuyShopItemMessage", 2503 },
        { "ResVipGiftInfoMessage", 2510 },
        { "ResSignInfoMessage", 2511 },
        // battle
        { "ReqArenaFightMessage", 3201 },
        { "ReqArenaFightResultMessage", 3202 },
        { "ReqLevelResultMessage", 3203 },
        { "ReqDestinyFightResultMessage", 3204 },
        { "ResArenaFightMessage", 3211 },
        { "ResDestinyInfoMessage", 3212 },
        // archive, arena defence log, events, gang instance, achievements
        { "ReqArenaDefendLogMessage", 2601 },
        { "ResArenaDefendLogMessage", 2602 },
        { "ReqArchiveChangeMessage", 2603 },
        { "ReqOneKeyActivateArchiveMessage", 2604 },
        { "ResArchiveInfosMessage", 2605 },
        { "ResArchiveInfoMessage", 2606 },
        { "ResArchiveChangeResultMessage", 2607 },
        { "ResOneKeyActivateArchiveMessage", 2608 },
        { "ReqExchangeCodeRewardMessage", 2609 },
        { "ResExchangeCodeRewardMessage", 2610 },
        { "ReqAchievementRewardMessage", 2611 },
        { "ResAchievementInfosMessage", 2612 },
        { "ResAchievementInfoMessage", 2613 },
        { "ReqStartGangActivityMessage", 2614 },
        { "ResGangActivityInfosMessage", 2615 },
        { "ResStartGangActivityMessage", 2616 },
        { "ReqCampRewardMessage", 2617 },
    };

    /// <summary>
    /// Static initializers run in textual order, so this must stay below _ids; if it were moved
    /// above, BuildNames would read a null _ids and the type's initialization would fail.
    /// </summary>
    private static readonly Dictionary<int, string> _names = BuildNames();
    /// <summary>
    /// Per-id cache of resolved classes that also holds null for ids whose name matches no Message
    /// class, so the assembly is searched once per id. It is shared by every caller and guarded by
    /// locking on itself.
    /// </summary>
    private static readonly Dictionary<int, Type> _types = new Dictionary<int, Type>();

    /// <summary>
    /// The id of the message class name, or -1 if the table has no such name.
    /// </summary>
    public static int GetId(string name)
    {
        int id;
        // A null name makes TryGetValue throw ArgumentNullException rather than return -1.
        if (!_ids.TryGetValue(name, out id))
        {
            // -1 is the not-found value; no id in the table is negative.
            return -1;
        }
        return id;
    }

    /// <summary>
    /// The message class name of the id, or null if the table has no such id.
    /// </summary>
    public static string GetName(int id)
    {
        string name;
        if (!_names.TryGetValue(id, out name))
        {
            return null;
        }
        return name;
    }

    /// <summary>
    /// The message class of the id, or null if the id is unknown or no class has its name.
    /// </summary>
    public static Type GetMessageType(int id)
    {
        // Unknown ids return before the lock, so the cache only gains ids from the table;
        // GetMessageType(9999), for example, returns null and caches nothing.
        string name = GetName(id);
        if (name == null)
        {
            return null;
        }
        // Dictionary is not built for concurrent writes, so every read and insert of the cache
        // goes through this lock.
        lock (_types)
        {
            Type type;
            if (!_types.TryGetValue(id, out type))
            {
                // Assembly.GetType returns null when no type has this name; the names carry no
                // namespace, so only global-namespace classes in Message's assembly match. Id
                // 2403, for example, looks up ResChatMessage.
                type = typeof(Message).Assembly.GetType(name);
                // A class that exists but does not derive from Message counts as absent, so any
                // non-null result is assignable to Message.
                if (type != null && !typeof(Message).IsAssignableFrom(type))
                {
                    type = null;
                }
                // Null results are cached too, so a name with no class is not searched again. Add
                // cannot meet an existing key here because the check above ran under the same
                // lock.
                _types.Add(id, type);
            }
            return type;
        }
    }

    private static Dictionary<int, string> BuildNames()
    {
        // Inverts _ids, so the entry ReqChatMessage → 2402 becomes 2402 → ReqChatMessage. Add
        // throws on a repeated id, so two names given the same number would make the class fail to
        // initialize.
        Dictionary<int, string> names = new Dictionary<int, string>();
        foreach (KeyValuePair<string, int> pair in _ids)
        {
            names.Add(pair.Value, pair.Key);
        }
        return names;
    }
}
