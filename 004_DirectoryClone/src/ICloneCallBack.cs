/*
 * Callback contract with one method for errors and one for received messages.
 */
namespace DirectoryClone
{
    public interface ICloneCallBack
    {
        void OnError(string message);
        void OnDataReceived(string message);
    }
}
