/*
 * Base for the tests. Its constructor starts the Northwind service on a free loopback port,
 * reading the tables from a temporary file, and captures console output. Start and Stop run the
 * application from that service, Tiles reads its tile items, and WaitFor polls a condition through
 * Host.Program.Invoke. Dispose stops the application, closes the service and restores the console
 * after each test.
 */
namespace TileViewRiaServices.Tests
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Net.Sockets;
    using System.Threading;
    using Telerik.Windows.Controls;
    using Xunit;

    /// <summary>
    /// The service stand-in on a free loopback port with the tests' tables, and the application
    /// started on it as the host starts it; the page's output is kept.
    /// </summary>
    public abstract class Plugin : IDisposable
    {
        /// <summary>
        /// Three customers and three orders. Only ALFKI has an Address and only order 1 has
        /// Freight. The CHOPS name is over forty characters, longer than a set accepts.
        /// </summary>
        private const string Tables =
            "<Northwind xmlns='http://schemas.datacontract.org/2004/07/TileViewRiaServices.Web'><Customers>" +
            "<Customer CustomerID='ALFKI' CompanyName='Alfreds' Address='Obere Str. 57' />" +
            "<Customer CustomerID='BERGS' CompanyName='Berglunds' />" +
            "<Customer CustomerID='CHOPS' CompanyName='Chop-suey Chinese, a name longer than forty characters' />" +
            "</Customers><Orders>" +
            "<Order OrderID='1' CustomerID='ALFKI' Freight='1.50' /><Order OrderID='2' CustomerID='ALFKI' /><Order OrderID='3' CustomerID='BERGS' />" +
            "</Orders></Northwind>";

        /// <summary>
        /// Saved at construction so that Dispose can put the console back.
        /// </summary>
        private readonly TextWriter console = Console.Out;
        private readonly StringWriter output = new StringWriter();

        protected Plugin(string tables = Tables)
        {
            // Port 0 lets the system pick a free port. The probe reads that port and releases it
            // so the service can bind to it.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            this.Address = new Uri("http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/");
            probe.Stop();
            string file = Path.GetTempFileName();
            File.WriteAllText(file, tables);
            this.Service = NorthwindService.Program.Start(this.Address.ToString(), file);
            // TextWriter.Synchronized wraps the writer so writes from several threads do not
            // interleave. Output reads everything written since construction.
            Console.SetOut(TextWriter.Synchronized(this.output));
        }

        protected Uri Address { get; }

        protected HttpListener Service { get; }

        protected App App { get; private set; }

        protected string Output => this.output.ToString();

        public void Dispose()
        {
            this.Stop();
            this.Service.Close();
            Console.SetOut(this.console);
        }

        protected void Start()
        {
            this.App = Host.Program.Start(new Uri(this.Address, "ClientBin/TileViewRiaServices.xap"));
        }

        protected void Stop()
        {
            // The null check makes a second Stop do nothing, as when Dispose runs after a test's
            // own Stop.
            if (this.App != null)
            {
                Host.Program.Stop(this.App);
                this.App = null;
            }
        }

        protected RadTileViewItem[] Tiles()
        {
            // Needs a started App, because the tile view is looked up from it.
            return Host.Program.TileView(this.App).ChildrenOfType<RadTileViewItem>().ToArray();
        }

        /// <summary>
        /// Checks the condition on the UI thread until it holds.
        /// </summary>
        protected void WaitFor(Func<bool> condition)
        {
            bool met = false;
            // The elapsed time is checked before each try, and the condition runs through Invoke
            // with 20 ms sleeps between tries. A condition that first holds on the third try
            // returns after about 40 ms. After 20 seconds the assertion fails and quotes the page
            // output.
            for (var watch = Stopwatch.StartNew(); !met; Thread.Sleep(20))
            {
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(20), "timed out; page: " + this.Output);
                Host.Program.Invoke(() => met = condition());
            }
        }
    }
}
