// The start of the app on this machine, in place of Android's MainActivity: the setup of Host,
// then the screen printed after each command a person types (see README).
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Xamarin.Forms;

namespace AndroidHost
{
    /// <summary>
    /// An exception that escapes queued work is only printed here and the loop goes on, whereas on
    /// Android an unhandled exception on the main thread ends the app.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            var tablet = args.Contains("--tablet");
            var linkIndex = Array.IndexOf(args, "--link");
            var link = linkIndex >= 0 && linkIndex + 1 < args.Length ? args[linkIndex + 1] : null;
            var dataIndex = Array.IndexOf(args, "--data");
            var data = dataIndex >= 0 && dataIndex + 1 < args.Length ? args[dataIndex + 1] : Path.Combine(AppContext.BaseDirectory, "device");
            Directory.CreateDirectory(data);
            var log = Path.Combine(data, "app.log");
            Console.WriteLine("[host] app log: " + log);

            var host = Host.Setup(Path.Combine(data, "properties.json"), tablet, log);
            host.MainThread.Unhandled += e => Console.WriteLine("[host] crash: " + e);
            var screen = new Screen();
            host.MainThread.Invoke(() => host.StartApp(link)).Wait();
            Thread.Sleep(1500);
            Print(host, screen);

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                var words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0)
                    continue;
                if (words[0] == "quit")
                    break;
                try
                {
                    host.MainThread.Invoke(() => Run(host, screen, words)).Wait();
                }
                catch (AggregateException e)
                {
                    Console.WriteLine("[host] " + e.InnerException.Message);
                }
                Thread.Sleep(words[0] == "show" ? 0 : 1200);
                Print(host, screen);
            }
            return 0;
        }

        private static void Print(Host host, Screen screen)
        {
            host.MainThread.Flush();
            Console.WriteLine(host.MainThread.Invoke(() => System.Threading.Tasks.Task.FromResult(screen.Render())).Result);
        }

        private static void Run(Host host, Screen screen, string[] words)
        {
            int Number(int i) => int.Parse(words[i]);
            switch (words[0])
            {
                case "tap": screen.Tap(Number(1)); break;
                case "type": screen.Type(Number(1), words.Length > 2 ? words[2] : ""); break;
                case "enter": screen.Enter(Number(1)); break;
                case "toggle": screen.Toggle(Number(1)); break;
                case "pick": screen.Pick(Number(1), int.Parse(words[2])); break;
                case "refresh": screen.Refresh(Number(1)); break;
                case "scroll": screen.ScrollPage(); break;
                case "back":
                    if (!HostDocumentPresenter.Close())
                        screen.Back();
                    break;
                case "link": Application.Current.SendOnAppLinkRequestReceived(new Uri(words[1])); break;
                case "sleep": Application.Current.SendSleep(); break;
                case "resume": Application.Current.SendResume(); break;
                case "ok": screen.Answer(true); break;
                case "cancel": screen.Answer(false); break;
                case "show": break;
                default:
                    Console.WriteLine("commands: tap N, type N text, enter N, toggle N, pick N I, refresh N, scroll, back, link URL, sleep, resume, ok, cancel, show, quit");
                    break;
            }
        }
    }
}
