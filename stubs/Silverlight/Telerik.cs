// Stand-in for the tile view controls: RadTileView with its tiles, RadFluidContentControl and the
// ChildrenOfType helper, with what the page and the host use.
namespace Telerik.Windows
{
    using System;

    public class RadRoutedEventArgs : EventArgs
    {
        public object Source { get; set; }
    }
}

namespace Telerik.Windows.Controls
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;

    public enum TileViewItemState
    {
        Restored,
        Maximized,
        Minimized,
    }

    public enum FluidContentControlState
    {
        Normal,
        Small,
        Large,
    }

    public static class ChildrenOfTypeExtensions
    {
        public static IEnumerable<T> ChildrenOfType<T>(this FrameworkElement element)
        {
            // This stub walks logical children (tiles and their content), not the visual tree that
            // Telerik's ChildrenOfType searches, so only elements that the stub's controls list as
            // children are found.
            return element.Descendants().OfType<T>();
        }
    }

    /// <summary>
    /// Keeps one tile per item of ItemsSource, following the collection's changes.
    /// </summary>
    public class RadTileView : FrameworkElement
    {
        private IEnumerable itemsSource;
        private List<RadTileViewItem> tiles = new List<RadTileViewItem>();

        public event EventHandler<RadRoutedEventArgs> TileStateChanged;

        public DataTemplate ContentTemplate { get; set; }

        public IEnumerable ItemsSource
        {
            get
            {
                return this.itemsSource;
            }
            set
            {
                if (this.itemsSource is INotifyCollectionChanged old)
                {
                    old.CollectionChanged -= this.OnItemsChanged;
                }
                this.itemsSource = value;
                if (value is INotifyCollectionChanged changing)
                {
                    changing.CollectionChanged += this.OnItemsChanged;
                }
                this.OnItemsChanged(value, null);
            }
        }

        internal override IEnumerable<FrameworkElement> LogicalChildren => this.tiles;

        internal void OnTileStateChanged(RadTileViewItem tile)
        {
            this.TileStateChanged?.Invoke(this, new RadRoutedEventArgs { Source = tile });
            // Maximizing a tile minimizes the others; restoring one restores them all.
            foreach (RadTileViewItem other in this.tiles.Where(t => t != tile))
            {
                if (tile.TileState == TileViewItemState.Maximized)
                {
                    other.TileState = TileViewItemState.Minimized;
                }
                else if (tile.TileState == TileViewItemState.Restored)
                {
                    other.TileState = TileViewItemState.Restored;
                }
            }
        }

        private void OnItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Tiles of items still there are kept, with their state.
            List<RadTileViewItem> old = this.tiles;
            this.tiles = new List<RadTileViewItem>();
            foreach (object item in this.itemsSource ?? new object[0])
            {
                RadTileViewItem tile = old.Find(t => t.DataContext == item);
                if (tile == null)
                {
                    tile = new RadTileViewItem { Parent = this };
                    tile.Content = this.ContentTemplate != null ? this.ContentTemplate.LoadContent() : item;
                    tile.DataContext = item;
                }
                this.tiles.Add(tile);
            }
        }
    }

    public class RadTileViewItem : ContentControl
    {
        private TileViewItemState tileState;

        public TileViewItemState TileState
        {
            get
            {
                return this.tileState;
            }
            set
            {
                if (this.tileState != value)
                {
                    this.tileState = value;
                    ((RadTileView)this.Parent).OnTileStateChanged(this);
                }
            }
        }
    }

    /// <summary>
    /// Shows one of its three contents, as its state chooses.
    /// </summary>
    public class RadFluidContentControl : ContentControl
    {
        public object SmallContent { get; set; }

        public object LargeContent { get; set; }

        /// <summary>
        /// State changes only when it is set; the real control switches between its states on its
        /// own as its size crosses thresholds, and nothing here does that.
        /// </summary>
        public FluidContentControlState State { get; set; }

        public object VisibleContent
        {
            get
            {
                switch (this.State)
                {
                    case FluidContentControlState.Small:
                        return this.SmallContent;
                    case FluidContentControlState.Large:
                        return this.LargeContent;
                    default:
                        return this.Content;
                }
            }
        }
    }
}
