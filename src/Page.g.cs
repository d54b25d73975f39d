// Stands for what Silverlight's XAML build generates from Page.xaml; this build has no XAML compiler.
namespace GraphicChart
{
    public partial class Page : System.Windows.Controls.UserControl
    {
        internal System.Windows.Controls.StackPanel MainStack;
        internal System.Windows.Media.ScaleTransform scale;
        internal System.Windows.Controls.StackPanel StackButtons;
        internal System.Windows.Controls.Button FullScreenButton;
        internal System.Windows.Controls.Button DisplayMenuButton;
        internal System.Windows.Controls.Button ResetButton;
        internal System.Windows.Controls.Button SaveButton;
        internal System.Windows.Controls.Button LoadButton;
        internal System.Windows.Controls.Button ZoomInButton;
        internal System.Windows.Controls.Button ZoomOutButton;
        internal System.Windows.Controls.Button ZoomResetButton;
        internal System.Windows.Controls.Grid LayoutRoot;

        private bool _contentLoaded;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/GraphicChart;component/Page.xaml", System.UriKind.Relative));
            this.MainStack = ((System.Windows.Controls.StackPanel)(this.FindName("MainStack")));
            this.scale = ((System.Windows.Media.ScaleTransform)(this.FindName("scale")));
            this.StackButtons = ((System.Windows.Controls.StackPanel)(this.FindName("StackButtons")));
            this.FullScreenButton = ((System.Windows.Controls.Button)(this.FindName("FullScreenButton")));
            this.DisplayMenuButton = ((System.Windows.Controls.Button)(this.FindName("DisplayMenuButton")));
            this.ResetButton = ((System.Windows.Controls.Button)(this.FindName("ResetButton")));
            this.SaveButton = ((System.Windows.Controls.Button)(this.FindName("SaveButton")));
            this.LoadButton = ((System.Windows.Controls.Button)(this.FindName("LoadButton")));
            this.ZoomInButton = ((System.Windows.Controls.Button)(this.FindName("ZoomInButton")));
            this.ZoomOutButton = ((System.Windows.Controls.Button)(this.FindName("ZoomOutButton")));
            this.ZoomResetButton = ((System.Windows.Controls.Button)(this.FindName("ZoomResetButton")));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
        }
    }
}
