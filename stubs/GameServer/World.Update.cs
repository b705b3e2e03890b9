// Stand-in game server: the update area's requests (the resource update reward, paid once, and cheat reports) and
// its push at game start (the reward's state).
using System.Collections.Generic;

namespace GameServer
{
    public partial class Seed
    {
        /// <summary>The items a player gets once for having updated all resources.</summary>
        public List<ItemInfo> resourceUpdateReward = new List<ItemInfo>();
    }

    public partial class Player
    {
        public bool ResourceUpdateRewardClaimed;
        /// <summary>The cheat types the player's client reported, in order.</summary>
        public List<int> HackTypes = new List<int>();
    }

    public partial class World
    {
        partial void AddUpdateHandlers()
        {
            On<ReqGetResourceUpdateRewardMessage>(ReqGetResourceUpdateReward);
            On<ReqPlayerHackTypeMessage>(ReqPlayerHackType);
        }

        partial void SendUpdatePushes(Session session)
        {
            ResResourceUpdateRewardInitMessage init = new ResResourceUpdateRewardInitMessage();
            init.State = session.Player.ResourceUpdateRewardClaimed ? 1 : 0;
            init.RewardList = new List<ItemInfo>(_seed.resourceUpdateReward);
            session.Send(init);
        }

        private void ReqGetResourceUpdateReward(Session session, ReqGetResourceUpdateRewardMessage req)
        {
            ResGetResourceUpdateRewardMessage res = new ResGetResourceUpdateRewardMessage();
            res.Result = session.Player.ResourceUpdateRewardClaimed ? 1 : 0;
            if (res.Result == 0)
            {
                List<int> changed = new List<int>();
                GiveItems(session.Player, _seed.resourceUpdateReward, changed);
                SendItems(session, changed);
            }
            session.Player.ResourceUpdateRewardClaimed = true;
            session.Send(res);
        }

        private void ReqPlayerHackType(Session session, ReqPlayerHackTypeMessage req)
        {
            session.Player.HackTypes.Add(req.Type);
        }
    }
}
