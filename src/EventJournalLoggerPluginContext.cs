/*
 * Writes each journal event the cash server reports to a debug log as a timestamp, a localized
 * event type name and the active user's name. Logging is set up from this assembly's own config
 * file before the event stream is subscribed, and disposing the context ends the subscription.
 */
using System;
using System.Configuration;
using System.Reactive.Disposables;
using System.Reflection;

using Brarovo.CashServer.Plugins;
using Brarovo.CashServer.Services;
using Brarovo.Common;
using Brarovo.Common.Localization;
using Brarovo.Data;
using Brarovo.Framework.Common;
using Brarovo.Front.Common.Core;

namespace Brarovo.CashServer.EventJournalLogger {
    public sealed class EventJournalLoggerPluginContext : ICashServerPluginContext {
        /// <summary>
        /// A second assignment throws, so the subscription can be set only once.
        /// </summary>
        private readonly SingleAssignmentDisposable subscription = new SingleAssignmentDisposable();

        public void InitContext(PluginEnvironment pluginEnvironment) {
        }

        public void AfterServerStarted() {
            var configFilePath = ConfigurationManager
                .OpenExeConfiguration(Assembly.GetExecutingAssembly().Location).FilePath;

            LogFactory.Instance.ConfigureFromConfig(configFilePath, HomePathHelper.LogsPath);

            subscription.Disposable = ServiceFactory.Instance.ApiExtensions.JournalEventLogged.Subscribe(OnJournalEventLogged);
        }

        public void AfterModelsCreated(IServiceProvider serviceProvider) {
        }

        public void Dispose() {
            subscription.Dispose();
        }

        private static void OnJournalEventLogged(UserEvent journalEvent) {
            if (journalEvent == null) {
                throw new ArgumentNullException(nameof(journalEvent));
            }

            // The event type is turned into a resource key, e.g. a type of Payment becomes
            // "EventType_Payment", before lookup.
            var eventTypeName = ("EventType_" + journalEvent.EventType).GetLocalName();
            // This is null when no session is active, leaving the user field of the line empty.
            var userName = ServiceFactory.Instance.Users.ActiveSession?.User.Name;

            LogFactory.Instance.GetLogger<EventJournalLoggerPluginContext>().DebugFormat(
                "{0:yyyy-MM-dd HH:mm:ss}  {1}  {2}", journalEvent.Date, eventTypeName, userName);
        }
    }
}
