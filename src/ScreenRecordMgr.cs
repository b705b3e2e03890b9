/// <summary>
/// The game's wrapper for screen recording: a fight's recording stops when its result shows. No
/// recorder is part of this build, so there is nothing to stop.
/// </summary>
public class ScreenRecordMgr : Singleton<ScreenRecordMgr>
{
    public void StopRecording()
    {
    }
}
