/*
 * Declares the callbacks that report received file paths and texts.
 */
using System;

namespace iTransfer
{
    interface MessageReceiverListener
    {
        void ReceiveFile(String file);

        void ReceiveText(String text);
    }
}
