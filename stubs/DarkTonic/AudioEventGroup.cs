// Stand-in for Dark Tonic Master Audio's AudioEventGroup (only its name is used).
namespace DarkTonic.MasterAudio
{
    public class AudioEventGroup
    {
    }
}
