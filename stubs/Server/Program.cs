// Stand-in for the cloud services of the app: the education and app-notification content, the
// allowed-device list, the feature configuration, the analytics log sink, the patient gateway and
// the mLife inbox. It holds its state in memory while it runs, seeded from the JSON files of its
// data folder, and answers from that state.
using Pelvitix.Stubs.Server;

var server = StandInServer.Build(args);
server.Run();
