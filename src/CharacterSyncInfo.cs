public class CharacterSyncInfo
{
}
