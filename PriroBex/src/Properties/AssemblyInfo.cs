// log4net reads its settings from the program's App.config.
[assembly: log4net.Config.XmlConfigurator(Watch = true)]
