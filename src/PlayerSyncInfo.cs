public class PlayerSyncInfo
{
}
