/*
 * Routes each received message to the handlers that subscribed for it, using reflection instead of
 * a switch. Dispatch takes the message's runtime class name and swaps it for an event name from
 * _eventNames when it is listed there, or else prefixes it with On. It then reads the private
 * delegate field behind that event and invokes it. Adding a message type therefore needs only a
 * matching event declared here. Renaming either the class or the event breaks the link, and that
 * shows only as a logged warning.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The received-message events, one for each message class: a message of class X is raised
/// through the event OnX. Managers subscribe to the events they handle.
/// </summary>
public class Protocol
{
    // The events are raised through their fields in Dispatch, which the compiler does not see.
#pragma warning disable 0067
    public event Callback<Message> OnResAddRelationshipMessage;
    /// <summary>
    /// Every event here has the type Callback&lt;Message&gt;, so each subscriber receives the base
    /// Message and must cast it to the class it expects.
    /// </summary>
    public event Callback<Message> OnResAchievementInfoMessage;
    public event Callback<Message> OnResAchievementInfosMessage;
    /// <summary>
    /// ResArchiveChangeResultMessage is routed here by _eventNames.
    /// </summary>
    public event Callback<Message> OnResArchiveInfoChangeMessage;
    public event Callback<Message> OnResArchiveInfoMessage;
    public event Callback<Message> OnResArchiveInfosMessage;
    public event Callback<Message> OnResArenaFightMessage;
    public event Callback<Message> OnResArenaDefendLogMessage;
    public event Callback<Message> OnResArenaInfoMessage;
    public event Callback<Message> OnResArenaOpponentListMessage;
    public event Callback<Message> OnResArenaRewardMessage;
    public event Callback<Message> OnResAuditStateMessage;
    public event Callback<Message> OnResButterflyOpponentListMessage;
    public event Callback<Message> OnResBuyExploreTimesMessage;
    public event Callback<Message> OnResBuySoulItemMessage;
    /// <summary>
    /// ResBuyTitleMessage is routed here by _eventNames.
    /// </summary>
    public event Callback<Message> OnResBuyTitleInfoMessage;
    public event Callback<Message> OnResCampExtendInfoMessage;
    public event Callback<Message> OnResCampExtendInfosMessage;
    public event Callback<Message> OnResCampInfoMessage;
    public event Callback<Message> OnResCampInfosMessage;
    public event Callback<Message> OnResCampRewardMessage;
    public event Callback<Message> OnResCharacterInfoMessage;
    public event Callback<Message> OnResCharacterListMessage;
    public event Callback<Message> OnResChatMessage;
    public event Callback<Message> OnResCloseGameServerMessage;
    public event Callback<Message> OnResCommodityExtraInfoMessage;
    public event Callback<Message> OnResCommodityInfosMessage;
    public event Callback<Message> OnResCommodityOnSellMessage;
    public event Callback<Message> OnResContinuousLoginMessage;
    public event Callback<Message> OnResCreatePlayerResultMessage;
    public event Callback<Message> OnResDestinyInfoMessage;
    public event Callback<Message> OnResDiscoveryInfoMessage;
    public event Callback<Message> OnResEndExploreFightMessage;
    public event Callback<Message> OnResEscortInfoMessage;
    public event Callback<Message> OnResEscortPlayerMessage;
    public event Callback<Message> OnResEscortRobMessage;
    public event Callback<Message> OnResEventEeffectTipsInfoMessage;
    public event Callback<Message> OnResExchangeCodeRewardMessage;
    public event Callback<Message> OnResExchangeInfoMessage;
    public event Callback<Message> OnResGangActivityInfosMessage;
    /// <summary>
    /// Declaration order has no effect, because Dispatch finds events by name, not by position.
    /// </summary>
    public event Callback<Message> OnResStartGangActivityMessage;
    public event Callback<Message> OnResExploreBaseInfoMessage;
    public event Callback<Message> OnResExploreChangeActorMessage;
    public event Callback<Message> OnResExplorePlayerInfoMessage;
    public event Callback<Message> OnResExploreRankInfoMessage;
    public event Callback<Message> OnResFastDateGirlMessage;
    public event Callback<Message> OnResFeedPetResultMessage;
    /// <summary>
    /// ResSpecialTitleListMessage is routed here by _eventNames.
    /// </summary>
    public event Callback<Message> OnResFestivalTitleInfosMessage;
    public event Callback<Message> OnResGameStartMessage;
    public event Callback<Message> OnResGetResourceUpdateRewardMessage;
    public event Callback<Message> OnResGirlDateMessage;
    public event Callback<Message> OnResGirlDayRefreshMessage;
    public event Callback<Message> OnResGirlInfoMessage;
    public event Callback<Message> OnResGirlSingleInfoMessage;
    public event Callback<Message> OnResGuestLoginMessage;
    public event Callback<Message> OnResHotSpringInfoMessage;
    public event Callback<Message> OnResIsOpenRealBossMessage;
    public event Callback<Message> OnResItemInfoMessage;
    public event Callback<Message> OnResLevelRecordMessage;
    public event Callback<Message> OnResLoginResultMessage;
    public event Callback<Message> OnResLotteryInfoMessage;
    public event Callback<Message> OnResLimitTimeChallengeInfoMessage;
    public event Callback<Message> OnResLotteryLimitInfoMessage;
    public event Callback<Message> OnResLotteryRewardMessage;
    public event Callback<Message> OnResMainScenePlayersMessage;
    public event Callback<Message> OnResNuclearFusionMessage;
    public event Callback<Message> OnResOneKeyActivateArchiveMessage;
    public event Callback<Message> OnResPercentageListMessage;
    public event Callback<Message> OnResPetBoniAllInfoMessage;
    public event Callback<Message> OnResPetBrokenMessage;
    public event Callback<Message> OnResPetInfoMessage;
    public event Callback<Message> OnResPetSkillAndSkillBoxInfoMessage;
    public event Callback<Message> OnResPlayerAttributeChangeMessage;
    public event Callback<Message> OnResPlayerBaseInfoMessage;
    public event Callback<Message> OnResRecentUseTitleMessage;
    public event Callback<Message> OnResRechargeMessage;
    public event Callback<Message> OnResRechargeRankListMessage;
    public event Callback<Message> OnResRechargeSoulBingoMessage;
    public event Callback<Message> OnResRechargeStateMessage;
    public event Callback<Message> OnResRelationshipListMessage;
    public event Callback<Message> OnResRemoveRelationshipMessage;
    public event Callback<Message> OnResResourceUpdateRewardInitMessage;
    public event Callback<Message> OnResRewardResultMessage;
    public event Callback<Message> OnResServerInfoMessage;
    public event Callback<Message> OnResSignInfoMessage;
    public event Callback<Message> OnResShopBaseInfoMessage;
    public event Callback<Message> OnResShopInfoMessage;
    public event Callback<Message> OnResShopItemChangeMessage;
    public event Callback<Message> OnResSkipUpLevelMessage;
    public event Callback<Message> OnResSoulBingoCommodityMessage;
    public event Callback<Message> OnResSoulResonanceListMessage;
    public event Callback<Message> OnResStartExploreFightMessage;
    public event Callback<Message> OnResSyncRechargeRankMessage;
    public event Callback<Message> OnResTitleInfoMessage;
    public event Callback<Message> OnResTitleInfosMessage;
    public event Callback<Message> OnResTitleLevelActivateNumMessage;
    /// <summary>
    /// ResChangeTitleStateMessage is routed here by _eventNames.
    /// </summary>
    public event Callback<Message> OnResTitleStateMessage;
    public event Callback<Message> OnResTopArenaOpponentMessage;
    public event Callback<Message> OnResUpGradeResultMessage;
    public event Callback<Message> OnResViewPlayerInfoMessage;
    public event Callback<Message> OnResVipGiftInfoMessage;
    public event Callback<Message> OnResVipPrivilegeMessage;
    public event Callback<Message> OnResWarriorsOpponentMessage;
    public event Callback<Message> OnResWarriorsSuperStarMessage;
#pragma warning restore 0067

    /// <summary>
    /// Messages whose event is not named after the class.
    /// </summary>
    private static readonly Dictionary<string, string> _eventNames = new Dictionary<string, string>
    {
        { "ResArchiveChangeResultMessage", "OnResArchiveInfoChangeMessage" },
        { "ResBuyTitleMessage", "OnResBuyTitleInfoMessage" },
        { "ResChangeTitleStateMessage", "OnResTitleStateMessage" },
        { "ResSpecialTitleListMessage", "OnResFestivalTitleInfosMessage" }
    };

    /// <summary>
    /// Raises the event named after the message's class; a message that no event is declared for
    /// is logged and dropped.
    /// </summary>
    public void Dispatch(Message msg)
    {
        // GetType gives the runtime class, so a subclass of a message is looked up under its own
        // name, not its base's; Name leaves out the namespace.
        string name = msg.GetType().Name;
        string eventName;
        // For example, ResBuyTitleMessage maps to OnResBuyTitleInfoMessage, while ResChatMessage
        // is not in the table and becomes OnResChatMessage.
        if (!_eventNames.TryGetValue(name, out eventName))
        {
            // By the default rule the event must repeat the class name exactly, including its
            // casing.
            eventName = "On" + name;
        }
        // A field-like event keeps its subscribers in a private instance field of the same name,
        // so that field is what is looked up; the reflection search runs again for every message.
        FieldInfo field = typeof(Protocol).GetField(eventName, BindingFlags.Instance | BindingFlags.NonPublic);
        // Null when no event of that name is declared, for example a new message class with no On
        // event here or a misspelt mapping target.
        if (field == null)
        {
            // Logged whether or not Global.DEBUG is set; the message is then discarded with no
            // other effect.
            Debug.LogWarning("No protocol event for message: " + msg.GetType().Name);
            return;
        }
        // The field holds null while nobody has subscribed, and the as-cast also yields null for
        // an event declared with another delegate type; either way the message is dropped without
        // a warning.
        Callback<Message> handler = field.GetValue(this) as Callback<Message>;
        if (handler != null)
        {
            // Invoking the multicast delegate calls every subscriber in subscription order on this
            // thread; an exception from one stops the rest and propagates to the caller of
            // Dispatch.
            handler(msg);
        }
    }
}
