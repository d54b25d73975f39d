// Stands for what Silverlight's XAML build generates from App.xaml; this build has no XAML compiler.
namespace GraphicChart
{
    public partial class App : System.Windows.Application
    {
        private bool _contentLoaded;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/GraphicChart;component/App.xaml", System.UriKind.Relative));
        }
    }
}
