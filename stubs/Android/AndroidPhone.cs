// Stand-in for the Android phone: it installs the app from its folder (AndroidManifest.xml),
// gives it a data folder of its own, starts its launcher activity on the main thread and shows
// its screen as text, taking a person's commands one line at a time (see the README).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Application = Xamarin.Forms.Application;

namespace AndroidDevice
{
    public class AndroidPhone
    {
        public static AndroidPhone Current { get; private set; }

        /// <summary>The Bluetooth printers paired when DEVICE_BLUETOOTH does not name others.</summary>
        internal const string PairedByDefault = "PT-210,Zebra ZQ320";

        private readonly TextWriter output;
        private readonly MainLoop loop = new MainLoop();
        private readonly Screen screen = new Screen();
        private readonly List<string> notices = new List<string>();
        private Activity activity;
        private Page mainPage;

        /// <summary>The app's own folder: its database, settings and files.</summary>
        public string DataFolder { get; }
        public Application App { get; private set; }
        public AlertArguments Alert { get; private set; }
        /// <summary>What a pending picker or camera asks the person for (`file PATH`).</summary>
        public string FileRequest { get; private set; }
        private TaskCompletionSource<string> fileRequest;
        public bool Ended { get; private set; }
        /// <summary>Whether the phone has a network connection (`network on|off`).</summary>
        public bool NetworkOn { get; set; } = true;

        internal bool IsMainThread => Thread.CurrentThread == loop.Thread;
        internal IReadOnlyList<string> Notices => notices;

        public AndroidPhone(string dataFolder, TextWriter output)
        {
            DataFolder = Path.GetFullPath(dataFolder);
            this.output = output;
        }

        /// <summary>Runs the app of the calling program with the person at the console.</summary>
        public static int Run(Assembly app, string[] args)
        {
            int i = Array.IndexOf(args, "--data");
            string data = i >= 0 && i + 1 < args.Length ? args[i + 1] : "device-data";
            var phone = new AndroidPhone(data, Console.Out);
            phone.Start(app);
            string line;
            while (!phone.Ended && (line = Console.ReadLine()) != null)
                phone.Execute(line);
            return 0;
        }

        /// <summary>Starts the app's launcher activity, as tapping its icon does, and shows the screen.</summary>
        public string Start(Assembly app)
        {
            Current = this;
            Directory.CreateDirectory(DataFolder);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", DataFolder);
            Android.App.Application.Manifest = AndroidManifest.Load(Path.GetDirectoryName(new Uri(app.CodeBase).LocalPath));
            PopupNavigation.Instance.Reset();
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, alert) => Alert = alert);
            Type launcher = app.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            return OnMainThread(() =>
            {
                activity = (Activity)Activator.CreateInstance(launcher);
                Android.App.Application.Context = activity;
                activity.Create(null);
            });
        }

        /// <summary>Carries out one command of the person at the screen and shows the screen after it.</summary>
        public string Execute(string command)
        {
            command = command.Trim();
            if (command == "quit")
            {
                Quit();
                return "";
            }
            output.WriteLine("> " + command);
            return OnMainThread(() => screen.Execute(this, command));
        }

        internal void Show(Application app)
        {
            App = app;
            app.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof(Application.MainPage))
                    ShowMainPage();
            };
            ShowMainPage();
        }

        private void ShowMainPage()
        {
            mainPage?.SendDisappearing();
            mainPage = App.MainPage;
            if (mainPage == null)
                return;
            mainPage.IsPlatformEnabled = true;
            mainPage.SendAppearing();
        }

        internal void Back()
        {
            if (Alert != null)
                Notice("Responda primero la alerta");
            else
                activity.OnBackPressed();
        }

        internal void PageBack()
        {
            if (App.MainPage is MasterDetailPage master && master.IsPresented)
                master.IsPresented = false;
            else if (!App.MainPage.SendBackButtonPressed())
                Notice("La aplicación pasó a segundo plano");
        }

        internal void Answer(string text)
        {
            var alert = Alert;
            if (alert == null)
            {
                Notice("No hay alerta que responder");
                return;
            }
            if (text != alert.Accept && text != alert.Cancel)
            {
                Notice("La alerta no tiene el botón " + text);
                return;
            }
            Alert = null;
            alert.SetResult(text == alert.Accept);
        }

        public void Notice(string text) => notices.Add(text);

        /// <summary>
        /// A picker, the gallery or the camera: waits for the file the person names, or null when
        /// they cancel.
        /// </summary>
        public Task<string> PickFile(string what)
        {
            FileRequest = what;
            fileRequest = new TaskCompletionSource<string>();
            return fileRequest.Task;
        }

        internal void AnswerFile(string path)
        {
            if (fileRequest == null)
            {
                Notice("No hay nada que elegir");
                return;
            }
            if (path != "" && !File.Exists(path))
            {
                Notice("No existe el archivo " + path);
                return;
            }
            var pendiente = fileRequest;
            fileRequest = null;
            FileRequest = null;
            pendiente.SetResult(path == "" ? null : Path.GetFullPath(path));
        }

        /// <summary>A question of the phone itself (a permission, say), answered like an alert.</summary>
        public System.Threading.Tasks.Task<bool> Ask(string title, string message, string accept, string cancel)
        {
            Alert = new AlertArguments(title, message, accept, cancel);
            return Alert.Result.Task;
        }

        internal void Post(Action action) => loop.Post(_ => action(), null);

        internal void Quit()
        {
            Ended = true;
            MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
        }

        private string OnMainThread(Action action)
        {
            var previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(loop);
            try
            {
                loop.Post(_ => action(), null);
                loop.RunUntilIdle(() => Alert != null || FileRequest != null, TimeSpan.FromSeconds(120));
            }
            catch (Exception ex)
            {
                // An exception that nothing in the app catches ends the app, as on a phone.
                Console.Error.WriteLine(ex);
                Notice("La aplicación se detuvo: " + ex.Message);
                Quit();
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }
            string text = screen.Render(this);
            notices.Clear();
            output.Write(text);
            output.Flush();
            return text;
        }

        /// <summary>
        /// The app's main thread. It is idle when nothing is queued for a moment and no async
        /// handler of the app is still running, unless that handler waits for the person.
        /// </summary>
        class MainLoop : SynchronizationContext
        {
            private readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
            private int operations;

            public Thread Thread { get; private set; }

            public override void Post(SendOrPostCallback d, object state) => queue.Add(() => d(state));

            public override void Send(SendOrPostCallback d, object state)
            {
                if (Thread.CurrentThread == Thread)
                {
                    d(state);
                    return;
                }
                var done = new TaskCompletionSource<bool>();
                queue.Add(() =>
                {
                    try { d(state); done.SetResult(true); }
                    catch (Exception ex) { done.SetException(ex); }
                });
                done.Task.GetAwaiter().GetResult();
            }

            public override void OperationStarted() => Interlocked.Increment(ref operations);
            public override void OperationCompleted() => Interlocked.Decrement(ref operations);
            public override SynchronizationContext CreateCopy() => this;

            public void RunUntilIdle(Func<bool> waitingForPerson, TimeSpan limit)
            {
                Thread = Thread.CurrentThread;
                DateTime end = DateTime.UtcNow + limit;
                while (DateTime.UtcNow < end)
                {
                    if (queue.TryTake(out Action action, 100))
                        action();
                    else if (Volatile.Read(ref operations) == 0 || waitingForPerson())
                        return;
                }
            }
        }
    }
}
