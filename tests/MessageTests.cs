/*
 * Tests the message path and the string tables. The first test starts a MessageReceiver with this
 * class as its listener. It then runs MessageSender.Program's non-public Main through reflection
 * with command-line style arguments and takes each reported message from a blocking queue, with a
 * 5-second timeout. The second test checks that both resource tables give non-empty text for every
 * listed key.
 */
using System;
using System.Collections.Concurrent;
using System.Reflection;
using System.Threading;
using Xunit;

namespace iTransfer.Tests
{
    public class MessageTests : MessageReceiverListener
    {
        readonly BlockingCollection<string> received = new BlockingCollection<string>();

        void MessageReceiverListener.ReceiveFile(String file) { received.Add("file " + file); }
        void MessageReceiverListener.ReceiveText(String text) { received.Add("text " + text); }

        static void MessageSenderMain(params string[] args)
        {
            // The argument array is wrapped in an object[] so it reaches Main as its single
            // string[] parameter.
            typeof(MessageSender.Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { args });
        }

        string Next()
        {
            string message;
            Assert.True(received.TryTake(out message, 5000), "nothing received");
            return message;
        }

        [Fact]
        public void MessageSenderHandsFilesAndTextsToTheTrayProgram()
        {
            // A plain context posts callbacks to the thread pool, so no message loop is needed.
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            MessageReceiver receiver = new MessageReceiver();
            receiver.SetListener(this);
            receiver.StartReceive();

            MessageSenderMain("-f", @"C:\photos\a.jpg");
            Assert.Equal(@"file C:\photos\a.jpg", Next());
            MessageSenderMain("-t", "hello 你好");
            Assert.Equal("text hello 你好", Next());

            // These four calls must yield nothing but the last message; the assert below fails if
            // any of the first three was reported before it.
            MessageSenderMain("-t");
            MessageSenderMain("-x", "other switch");
            MessageSenderMain("-t", new string('a', 1023));
            MessageSenderMain("-t", "last");
            Assert.Equal("text last", Next());

            // After StopReceive, the test waits one second and expects no message.
            receiver.StopReceive();
            MessageSenderMain("-t", "after stop");
            string message;
            Assert.False(received.TryTake(out message, 1000), "received after stop: " + message);
        }

        [Fact]
        public void StringTablesHoldEveryKey()
        {
            string[] keys = { "app_name", "tips_start", "tips_paired", "tips_disconnected", "tips_transfer_finish",
                "tips_sent_pasteboard", "tips_save_pasteboard", "tips_paire_first", "menu_pair", "menu_disconnect",
                "alert_started", "alert_tips", "alert_open_faild_msg", "alert_api_version_faild" };
            foreach (string key in keys)
            {
                Assert.False(String.IsNullOrEmpty(Resources.Strings.ResourceManager.GetString(key)), key);
                Assert.False(String.IsNullOrEmpty(Resources.StringsCHS.ResourceManager.GetString(key)), key);
            }
        }
    }
}
