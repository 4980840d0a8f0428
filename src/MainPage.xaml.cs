/*
 * Shows Northwind customers in a tile view and keeps each tile's fluid content in step with the
 * tile's size. The constructor binds the tile view to the context's customer entity set before
 * starting the asynchronous load, so customers appear as the query fills that set. The tile-state
 * handler maps Maximized, Minimized and Restored to the Large, Small and Normal states. WebContext
 * exposes the shared WebContextBase.Current, cast to this type.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Ink;
using System.ServiceModel.DomainServices.Client;
using System.ServiceModel.DomainServices.Client.ApplicationServices;
using TileViewRiaServices.Web;
using System.Collections.Generic;
using Telerik.Windows;
using Telerik.Windows.Controls;
using System.Linq;


namespace TileViewRiaServices
{
    public partial class MainPage : UserControl
    {
        private NorthwindDomainContext context = new NorthwindDomainContext();

        public MainPage()
        {
            InitializeComponent();

            this.myTileView.ItemsSource = context.Customers;
            context.Load<Customer>(context.GetCustomersQuery());
        }

        private void myTileView_TileStateChanged(object sender, RadRoutedEventArgs e)
        {
            RadTileViewItem tileViewItem = e.Source as RadTileViewItem;

            if (tileViewItem != null)
            {
                // Only the first fluid content control found under the tile is changed; a tile
                // without one is left untouched, and other tile states change nothing.
                IList<RadFluidContentControl> fluidContentControls = tileViewItem.ChildrenOfType<RadFluidContentControl>().ToList();

                if (fluidContentControls.Count > 0 && fluidContentControls[0] != null)
                {
                    RadFluidContentControl fcc = fluidContentControls[0];

                    switch (tileViewItem.TileState)
                    {
                        case TileViewItemState.Maximized:
                            fcc.State = FluidContentControlState.Large;
                            break;
                        case TileViewItemState.Minimized:
                            fcc.State = FluidContentControlState.Small;
                            break;
                        case TileViewItemState.Restored:
                            fcc.State = FluidContentControlState.Normal;
                            break;
                    }
                }
            }
        }
    }

    public sealed class WebContext : WebContextBase
    {
        public static WebContext Current
        {
            get
            {
                return (WebContext)WebContextBase.Current;
            }
        }
    }
}
