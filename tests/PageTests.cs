/*
 * Drives the application's page against the service. It checks that the page and its tile view
 * appear on Start, that Stop raises Exit, and that each loaded customer gets a tile. It also
 * checks that failed loads and unhandled errors reach the page output without adding tiles, and
 * that tile states switch each tile's fluid content.
 */
using Xunit;

// The application, its page and the dispatcher are one per process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TileViewRiaServices.Tests
{
    using System;
    using System.Linq;
    using System.ServiceModel.DomainServices.Client;
    using System.Windows.Controls;
    using Telerik.Windows.Controls;
    using TileViewRiaServices.Web;

    public class PageTests : Plugin
    {
        [Fact]
        public void StartShowsThePageAndStopRaisesExit()
        {
            this.Start();
            bool exited = false;
            this.App.Exit += (sender, e) => exited = true;

            var page = Assert.IsType<MainPage>(this.App.RootVisual);
            Assert.IsType<Grid>(page.FindName("LayoutRoot"));
            // The tile view's ItemsSource is the customer entity set itself.
            Assert.IsType<EntitySet<Customer>>(Assert.IsType<RadTileView>(page.FindName("myTileView")).ItemsSource);
            // Stop clears App, so the Stop inside Dispose does nothing after this.
            this.Stop();
            Assert.True(exited);
        }

        [Fact]
        public void EachLoadedCustomerGetsATile()
        {
            this.Start();

            this.WaitFor(() => this.Tiles().Length == 3);
            Assert.Equal(new[] { "ALFKI", "BERGS", "CHOPS" }, this.Tiles().Select(t => ((Customer)t.DataContext).CustomerID));
        }

        [Fact]
        public void AFailedLoadAddsNoTilesAndGoesToThePage()
        {
            // The listener is closed before Start, so the customer query fails and its message is
            // read from the captured console.
            this.Service.Close();
            this.Start();

            this.WaitFor(() => this.Output.Contains("page: throw new Error(\"Unhandled Error in Silverlight Application Load operation failed for query 'GetCustomers'."));
            Assert.Empty(this.Tiles());
        }

        [Fact]
        public void TileStatesSwitchTheFluidContent()
        {
            this.Start();
            this.WaitFor(() => this.Tiles().Length == 3);
            // The controls are fetched again on each call, so every assertion sees the tiles as
            // they are at that moment.
            Func<RadFluidContentControl[]> contents = () => this.Tiles().Select(t => t.ChildrenOfType<RadFluidContentControl>().Single()).ToArray();

            Host.Program.Invoke(() => this.Tiles()[0].TileState = TileViewItemState.Maximized);
            // Maximizing the first tile makes it Large and the other two Small. The large tile
            // shows ALFKI's Address, and the small tiles show CustomerID.
            Assert.Equal("Large Small Small", string.Join(" ", contents().Select(c => c.State)));
            Assert.Equal(new object[] { "Obere Str. 57", "BERGS", "CHOPS" }, contents().Select(c => c.VisibleContent));

            Host.Program.Invoke(() => this.Tiles()[0].TileState = TileViewItemState.Restored);
            // Restored tiles show CompanyName. The CHOPS name appears in full even though it is
            // longer than a set accepts.
            Assert.Equal(new object[] { "Alfreds", "Berglunds", "Chop-suey Chinese, a name longer than forty characters" }, contents().Select(c => c.VisibleContent));
            Assert.All(contents(), c => Assert.Equal(FluidContentControlState.Normal, c.State));
        }

        [Fact]
        public void UnhandledErrorsGoToThePageAndThePlugInGoesOn()
        {
            this.Start();

            Host.Program.Invoke(() => throw new InvalidOperationException("a \"quoted\"\r\nline"));
            // Double quotes arrive as single quotes, and CRLF arrives as a backslash followed by
            // n. WaitFor's later Invoke calls still answer after the throw.
            this.WaitFor(() => this.Output.Contains("page: throw new Error(\"Unhandled Error in Silverlight Application a 'quoted'\\nline"));
        }
    }

    public class ServiceFaultTests : Plugin
    {
        /// <summary>
        /// Passes an empty Northwind element in no namespace instead of Tables.
        /// </summary>
        public ServiceFaultTests()
            : base("<Northwind />")
        {
        }

        [Fact]
        public void AQueryThatTheServiceLacksFailsTheLoad()
        {
            this.Start();

            this.WaitFor(() => this.Output.Contains("Load operation failed for query 'GetCustomers'. The domain service has no query GetCustomers."));
            Assert.Empty(this.Tiles());
        }
    }
}
