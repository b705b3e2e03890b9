namespace SPacket
{
    /// <summary>
    /// A cart on the road: its owner, the owner's character, the cargo, and the seconds gone of the
    /// trip and its length.
    /// </summary>
    public class EscortPlayerInfo
    {
        public long PlayerID { get; set; }
        public string PlayerName { get; set; }
        public int CharacterId { get; set; }
        public int System { get; set; }
        public int StarNum { get; set; }
        public int Elapsed { get; set; }
        public int TotalTime { get; set; }
    }
}
