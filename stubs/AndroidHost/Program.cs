// The Android host example: starts the app on the stand-ins and acts as the user, one command a
// line on stdin: screen [PATH], set PATH value, tap PATH [arg], tab N, back, swipe N, click VIEWID, press BUTTON, reader NAME,
// scan TAG, offline, online, quit. DRANOVEX_API_URL points the app at the backend (default http://127.0.0.1:5080/api/).
using System;
using System.Threading.Tasks;

namespace AndroidHost
{
    public static class Program
    {
        public static async Task Main()
        {
            if (Environment.GetEnvironmentVariable("DRANOVEX_API_URL") == null)
                Environment.SetEnvironmentVariable("DRANOVEX_API_URL", "http://127.0.0.1:5080/api/");
            var host = await Host.StartAsync(Console.WriteLine);
            Console.Write(host.Describe());
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                var words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0) continue;
                try
                {
                    switch (words[0])
                    {
                        case "screen" when words.Length > 1: Console.Write(host.Describe(words[1])); continue;
                        case "screen": break;
                        case "set": host.Set(words[1], words.Length > 2 ? words[2] : string.Empty); break;
                        case "tap":
                            // A command that waits for the user on a screen it opened (a dialog, the
                            // agreements) goes on while the user acts there.
                            var before = host.Screen;
                            var tap = host.Tap(words[1], words.Length > 2 ? words[2] : null);
                            for (var waited = 0; !tap.IsCompleted && waited < 20; waited += host.Screen == before ? 0 : 1)
                                await Task.WhenAny(tap, Task.Delay(100));
                            if (tap.IsCompleted) await tap;
                            else _ = tap.ContinueWith(t => Console.WriteLine($"! {t.Exception.GetBaseException().Message}"), TaskContinuationOptions.OnlyOnFaulted);
                            break;
                        case "tab": host.Tab(int.Parse(words[1])); break;
                        case "back": await host.Back(); break;
                        case "press": host.Press(line.Trim().Substring(6).Trim()); break;
                        case "reader": host.Reader(words[1]); break;
                        case "scan": host.Scan(words[1]); break;
                        case "swipe": host.Swipe(int.Parse(words[1])); break;
                        case "click": host.Click(words[1]); break;
                        case "offline": host.Online(false); break;
                        case "online": host.Online(true); break;
                        case "quit": return;
                        default: Console.WriteLine($"unknown command {words[0]}"); continue;
                    }
                    await Task.Delay(300);
                    if (words[0] != "set") Console.Write(host.Describe());
                }
                catch (Exception e)
                {
                    Console.WriteLine($"! {e.GetBaseException().Message}");
                }
            }
        }
    }
}
