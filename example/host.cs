// Stand-in cash server: starts the plug-in, journals each input line "EventType [UserName]".
#:project ../src/EventJournalLogger.csproj
using Brarovo.CashServer.EventJournalLogger;
using Brarovo.CashServer.Plugins;
using Brarovo.CashServer.Services;
using Brarovo.Data;
using Brarovo.Front.Common.Core;

var plugin = new EventJournalLoggerPluginContext();
plugin.InitContext(new PluginEnvironment());
plugin.AfterModelsCreated(null!);
plugin.AfterServerStarted();
// Reading stops at end of input, when Console.ReadLine returns null, and then the plug-in is
// disposed.
while (Console.ReadLine() is { } line) {
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    // Only the second word is the user name, so "Close Anna Lee" sets user Anna; a one-word line
    // sets the active session to null.
    ServiceFactory.Instance.Users.ActiveSession = words.Length > 1 ? new Session { User = new User { Name = words[1] } } : null;
    // The session is set first, so it is already in place when the event reaches the subject's
    // subscribers.
    ServiceFactory.Instance.ApiExtensions.JournalEventLogged.OnNext(new UserEvent { EventType = words[0], Date = DateTime.Now });
}
plugin.Dispose();
