// Stand-in game server: the main scene's part of the state.
namespace GameServer
{
    public partial class World
    {
        /// <summary>Sets the player's level and tells the client, as a level-up does.</summary>
        public void SetLevel(Player player, int level)
        {
            lock (this)
            {
                player.Level = level;
                SendAttribute(player, PlayerAttributeType.Level, level);
            }
        }

        /// <summary>Sends the changed player attribute to the player's session, if online.</summary>
        private void SendAttribute(Player player, PlayerAttributeType type, int value)
        {
            foreach (Account account in _accounts.Values)
            {
                if (account.Session != null && account.Session.Player == player)
                {
                    ResPlayerAttributeChangeMessage res = new ResPlayerAttributeChangeMessage();
                    res.AttributeType = (int)type;
                    res.Value = value;
                    account.Session.Send(res);
                }
            }
        }
    }
}
