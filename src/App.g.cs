// What Silverlight's XAML compiler generates for App.xaml.
namespace TileViewRiaServices
{
    public partial class App : System.Windows.Application
    {
        private bool _contentLoaded;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent()
        {
            if (this._contentLoaded)
            {
                return;
            }
            this._contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/TileViewRiaServices;component/App.xaml", System.UriKind.Relative));
        }
    }
}
