using System;
using System.Collections.Generic;
using System.Windows;
using Microsoft.Shell;

namespace PriroBex
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application, ISingleInstanceApp
    {
        private const string Unique = "NORVOVAN CA Token Manager AN";

        public static bool IsDevMode = false;


        [STAThread]
        public static void Main()
        {
            // Only the first process starts the UI; a later launch exits here and passes its
            // arguments to the running instance.
            if (SingleInstance<App>.InitializeAsFirstInstance(Unique))
            {
                var application = new App();

                application.InitializeComponent();
                application.Run();

                // Allow single instance code to perform cleanup operations
                SingleInstance<App>.Cleanup();
            }
        }

        #region ISingleInstanceApp Members

        /// <summary>
        /// Called in the first instance with a second launch's arguments; MainWindow must already
        /// be a MainWindow.
        /// </summary>
        public bool SignalExternalCommandLineArgs(IList<string> args)
        {
            // handle command line arguments of second instance
            return ((MainWindow)this.MainWindow).ProcessCommandLineArgs(args);
        }

        #endregion
    }
}
