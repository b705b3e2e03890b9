/// <summary>
/// The game's wrapper for screen recording: a fight may be recorded until its result shows.
/// </summary>
public class ScreenRecordMgr : Singleton<ScreenRecordMgr>
{
    private bool _isRecording;

    public bool IsRecording
    {
        get { return _isRecording; }
    }

    public void StartRecording()
    {
        _isRecording = true;
    }

    public void StopRecording()
    {
        _isRecording = false;
    }
}
