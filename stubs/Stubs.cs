// Stand-in for the cash server's libraries: only what the plug-in calls.
using System;
using System.IO;
using System.Reactive.Subjects;
using log4net;
using log4net.Config;
using Brarovo.Data;
using Brarovo.Front.Common.Core;

namespace Brarovo.CashServer.Plugins {
    public interface ICashServerPluginContext : IDisposable {
        void InitContext(PluginEnvironment pluginEnvironment);
        void AfterServerStarted();
        void AfterModelsCreated(IServiceProvider serviceProvider);
    }

    public class PluginEnvironment {
    }
}

namespace Brarovo.CashServer.Services {
    public class ServiceFactory {
        public static ServiceFactory Instance { get; } = new();
        public ApiExtensions ApiExtensions { get; } = new();
        public Users Users { get; } = new();
    }

    public class ApiExtensions {
        public Subject<UserEvent> JournalEventLogged { get; } = new();
    }

    public class Users {
        public Session ActiveSession { get; set; }
    }
}

namespace Brarovo.Front.Common.Core {
    public class Session {
        public User User { get; set; }
    }

    public class User {
        public string Name { get; set; }
    }
}

namespace Brarovo.Data {
    public class UserEvent {
        public string EventType { get; set; }
        public DateTime Date { get; set; }
    }
}

namespace Brarovo.Common {
    public class LogFactory {
        public static LogFactory Instance { get; } = new();

        public void ConfigureFromConfig(string configFilePath, string logsPath) {
            GlobalContext.Properties["LogsPath"] = logsPath;
            XmlConfigurator.Configure(new FileInfo(configFilePath));
        }

        public ILog GetLogger<T>() => LogManager.GetLogger(typeof(T));
    }
}

namespace Brarovo.Common.Localization {
    public static class LocalizationExtensions {
        public static string GetLocalName(this string key) => key;
    }
}

namespace Brarovo.Framework.Common {
    public static class HomePathHelper {
        public static string LogsPath => Path.Combine(Environment.CurrentDirectory, "Logs");
    }
}
