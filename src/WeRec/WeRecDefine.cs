/*
 * Result codes for starting and stopping a recording, and a listener through which a
 * device-support check reports supported, unsupported, unknown or a failure message.
 */
namespace WeRec
{
    public enum StartRecordResult
    {
        Success,
        IsRecording,
        Failed,
    }

    public enum StopRecordResult
    {
        Success,
        IsNotRecording,
        MinTimeLimit,
        Failed,
    }

    public interface WeRecSupportListener
    {
        void onSupportDevice();
        void onNonSupportDevice();
        void onUnKnownDevice();
        void onCheckFaild(string msg);
    }
}
