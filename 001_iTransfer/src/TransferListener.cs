/*
 * Declares the events that Transfer posts through its captured SynchronizationContext: pairing,
 * tasks, clipboard text and errors.
 */
namespace iTransfer
{
    interface TransferListener
    {
        void Acepted();

        void Rejected();

        void TaskFinished();

        void SentPasteboard();

        void RecvPasteboard(string text);

        void OpenFileFaild(string text);

        void PacketVersionFaild();
    }
}
