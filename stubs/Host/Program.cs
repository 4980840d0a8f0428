// Stand-in for the Silverlight plug-in: it creates App as the plug-in does, runs the UI thread,
// prints the page as it changes and takes typed commands that do what a click on a tile does.
namespace Host
{
    using System;
    using System.Collections.Specialized;
    using System.Linq;
    using System.Text;
    using System.ServiceModel.DomainServices.Client;
    using System.Threading;
    using System.Windows;
    using Telerik.Windows.Controls;
    using TileViewRiaServices;

    public static class Program
    {
        private static Thread uiThread;
        private static string shown;

        /// <summary>
        /// Usage: Host address-the-plug-in-was-loaded-from; commands: maximize N, restore N, quit.
        /// </summary>
        public static void Main(string[] args)
        {
            App app = Start(new Uri(args[0]));
            Invoke(() =>
            {
                RadTileView tileView = TileView(app);
                ((INotifyCollectionChanged)tileView.ItemsSource).CollectionChanged += (sender, e) => Deployment.Current.Dispatcher.BeginInvoke(() => Print(app));
                tileView.TileStateChanged += (sender, e) => Deployment.Current.Dispatcher.BeginInvoke(() => Print(app));
                Print(app);
            });
            for (string line = Console.ReadLine(); line != null && line != "quit"; line = Console.ReadLine())
            {
                string[] words = line.Split(' ');
                if (words.Length == 2 && (words[0] == "maximize" || words[0] == "restore") && int.TryParse(words[1], out int number))
                {
                    // As a click on the tile does.
                    Invoke(() => TileView(app).ChildrenOfType<RadTileViewItem>().ElementAt(number - 1).TileState = words[0] == "maximize" ? TileViewItemState.Maximized : TileViewItemState.Restored);
                }
                else
                {
                    Console.WriteLine("commands: maximize N, restore N, quit");
                }
            }
            Stop(app);
            Console.WriteLine("exited");
        }

        /// <summary>
        /// Starts the UI thread and, on it, creates the application and raises Startup.
        /// </summary>
        public static App Start(Uri source)
        {
            App app = null;
            uiThread = new Thread(Deployment.Current.Dispatcher.Run);
            uiThread.Start();
            Invoke(() =>
            {
                app = new App();
                app.Start(source);
            });
            return app;
        }

        /// <summary>
        /// Raises Exit on the UI thread and ends it.
        /// </summary>
        public static void Stop(App app)
        {
            Invoke(app.Stop);
            Deployment.Current.Dispatcher.InvokeShutdown();
            uiThread.Join();
        }

        /// <summary>
        /// Runs the work on the UI thread and waits for it; an error goes to the application.
        /// </summary>
        public static void Invoke(Action work)
        {
            using (var done = new ManualResetEventSlim())
            {
                Deployment.Current.Dispatcher.BeginInvoke(() =>
                {
                    try
                    {
                        work();
                    }
                    finally
                    {
                        done.Set();
                    }
                });
                done.Wait();
            }
        }

        public static RadTileView TileView(Application app)
        {
            return app.RootVisual.ChildrenOfType<RadTileView>().First();
        }

        private static void Print(Application app)
        {
            RadTileViewItem[] tiles = TileView(app).ChildrenOfType<RadTileViewItem>().ToArray();
            var text = new StringBuilder("page: " + tiles.Length + " tiles");
            for (int i = 0; i < tiles.Length; i++)
            {
                RadFluidContentControl content = tiles[i].ChildrenOfType<RadFluidContentControl>().First();
                text.AppendLine().Append("tile " + (i + 1) + " " + ((Entity)tiles[i].DataContext).GetIdentity() + " " + tiles[i].TileState + ", " + content.State + ": " + content.VisibleContent);
            }
            string page = text.ToString();
            if (page != shown)
            {
                shown = page;
                Console.WriteLine(page);
            }
        }
    }
}
