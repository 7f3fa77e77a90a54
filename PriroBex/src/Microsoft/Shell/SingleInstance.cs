using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Threading;
using System.Windows;

namespace Microsoft.Shell
{
    /// <summary>
    /// Keeps one instance of the application per user. The first launch owns a named mutex and
    /// listens on a named pipe; a later launch hands its command line over the pipe, and the first
    /// instance passes it to SignalExternalCommandLineArgs on its UI thread.
    /// </summary>
    public static class SingleInstance<TApplication> where TApplication : Application, ISingleInstanceApp
    {
        private static Mutex _mutex;
        private static string _channelName;

        public static bool InitializeAsFirstInstance(string uniqueName)
        {
            _channelName = uniqueName + ":" + Environment.UserName;
            bool firstInstance;
            _mutex = new Mutex(true, _channelName, out firstInstance);
            if (firstInstance)
            {
                new Thread(_listen) { IsBackground = true }.Start();
            }
            else
            {
                _signalFirstInstance(Environment.GetCommandLineArgs());
            }
            return firstInstance;
        }

        public static void Cleanup()
        {
            if (_mutex != null)
            {
                _mutex.ReleaseMutex();
                _mutex.Dispose();
                _mutex = null;
            }
        }

        /// <summary>
        /// Each connection carries one launch's arguments, a line each.
        /// </summary>
        private static void _listen()
        {
            while (true)
            {
                var args = new List<string>();
                using (var pipe = new NamedPipeServerStream(_channelName, PipeDirection.In))
                {
                    pipe.WaitForConnection();
                    using (var reader = new StreamReader(pipe))
                    {
                        string line;
                        while ((line = reader.ReadLine()) != null)
                        {
                            args.Add(line);
                        }
                    }
                }
                Application.Current?.Dispatcher.BeginInvoke((Action)(() =>
                    ((TApplication)Application.Current).SignalExternalCommandLineArgs(args)));
            }
        }

        private static void _signalFirstInstance(string[] args)
        {
            try
            {
                using (var pipe = new NamedPipeClientStream(".", _channelName, PipeDirection.Out))
                {
                    pipe.Connect(3000);
                    using (var writer = new StreamWriter(pipe))
                    {
                        foreach (string arg in args)
                        {
                            writer.WriteLine(arg);
                        }
                    }
                }
            }
            catch (Exception)
            {
                // The first instance is closing or does not answer: there is no one to hand on to.
            }
        }
    }
}
