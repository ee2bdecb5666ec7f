// The phone's stand-in as a console program: it starts the app as an Android phone would, prints
// the current screen as text, and reads the user's commands from standard input:
//   tap N, type N text, back, wait S, set NAME on|off, set monitor in-range|out-of-range|fails-recording,
//   home, resume, job NAME (runs a scheduled background job now), quit
// The app's log goes to host.log in the phone's data folder (--data, default ./phone-data).
using Pelvitix.Stubs.Host;
using Serilog;
using Serilog.Core;
using Serilog.Events;

var dataFolder = args.SkipWhile(arg => arg != "--data").Skip(1).FirstOrDefault() ?? Path.Combine(Environment.CurrentDirectory, "phone-data");
Phone.MonitorSerialNumber = args.SkipWhile(arg => arg != "--monitor").Skip(1).FirstOrDefault() ?? Phone.MonitorSerialNumber;
Directory.CreateDirectory(dataFolder);
Log.Logger = new LoggerConfiguration().MinimumLevel.Debug().WriteTo.Sink(new FileSink(Path.Combine(dataFolder, "host.log"))).CreateLogger();

var host = PhoneHost.Start(dataFolder);
host.Loop.Failed += exception =>
{
    Console.WriteLine($"(app error: {exception.GetType().Name}: {exception.Message})");
    Log.Error(exception, "Error on the main loop");
};
Console.WriteLine(host.Screen());
host.StartLoading();
host.Settle(30);
Console.WriteLine(host.Screen());

string line;
while ((line = Console.ReadLine()) != null)
{
    var words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
    {
        continue;
    }

    switch (words[0])
    {
        case "tap" when words.Length > 1 && int.TryParse(words[1], out var number):
            host.Tap(number);
            break;
        case "type" when words.Length > 1 && int.TryParse(words[1], out var number):
            host.Type(number, words.Length > 2 ? words[2] : string.Empty);
            break;
        case "back":
            host.Back();
            break;
        case "wait" when words.Length > 1 && double.TryParse(words[1], out var seconds):
            Thread.Sleep(TimeSpan.FromSeconds(seconds));
            break;
        case "set" when words.Length > 2 && words[1] == "monitor" && host.SetMonitor(words[2]):
        case "set" when words.Length > 2 && words[2] is ("on" or "off") && host.Set(words[1], words[2] == "on"):
            break;
        case "home":
            host.Home();
            break;
        case "resume":
            host.Resume();
            break;
        case "job" when words.Length > 1 && Phone.Jobs.RunNow(words[1]):
            Console.WriteLine($"(job {words[1]} ran)");
            break;
        case "quit":
            return;
        default:
            Console.WriteLine("commands: tap N | type N text | back | wait S | set NAME on|off | set monitor " + string.Join("|", PhoneSettings.MonitorStates) + " | home | resume | job " + string.Join("|", PhoneJobScheduler.Names) + " | quit");
            Console.WriteLine("settings: " + string.Join(", ", PhoneSettings.Names));
            continue;
    }

    host.Settle();
    Console.WriteLine(host.Screen());
}

/// <summary>
/// Writes the app's log to a file.
/// </summary>
internal sealed class FileSink(string path) : ILogEventSink
{
    private readonly object _lock = new();

    public void Emit(LogEvent logEvent)
    {
        lock (_lock)
        {
            File.AppendAllText(path, $"{logEvent.Timestamp:HH:mm:ss.fff} {logEvent.Level} {logEvent.Properties.GetValueOrDefault("SourceContext")} {logEvent.RenderMessage()}{(logEvent.Exception != null ? " " + logEvent.Exception : string.Empty)}{Environment.NewLine}");
        }
    }
}
