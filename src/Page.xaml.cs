/*
 * Hosts the chart page: on load it asks XmlParsing to build the charts into LayoutRoot, and it
 * wires the toolbar buttons to their handlers. Zoom, reset and full-screen fitting all work
 * through one shared scale transform, while save and load hand a mode letter to XmlParsing.
 * ChangeScale relies on the startup width and height that App stores as the SilWidth and SilHeight
 * resources before it creates this page.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using GraphicChart.Core;
using System.Windows.Browser;

namespace GraphicChart
{
    public partial class Page : UserControl
    {
        /// <summary>
        /// selectedValues and sort start empty and go to XmlParsing, so the first render has no
        /// boundary-value selection and no value-sort rules.
        /// </summary>
        private List<String> selectedValues, sort;
        public Page()
        {
            InitializeComponent();

            // Fires both on entering and on leaving full screen, so the scale is fitted or set
            // back to 1 in either direction.
            Application.Current.Host.Content.FullScreenChanged += new EventHandler(ScreenChanged);

            selectedValues = new List<String>();
            sort = new List<String>();
            
            new XmlParsing(this.LayoutRoot, selectedValues, sort, null, null);

            FullScreenButton.Cursor = Cursors.Hand;
            FullScreenButton.Click += (sender, e) =>
            {
                FullScreen(sender, e);
            };

            DisplayMenuButton.Cursor = Cursors.Hand;
            DisplayMenuButton.Click += (sender, e) =>
            {
                ShowHideMenu(sender, e);
            };

            ResetButton.Cursor = Cursors.Hand;
            ResetButton.Click += (sender, e) =>
            {
                ResetGraf(sender, e);
            };

            SaveButton.Cursor = Cursors.Hand;
            SaveButton.Click += (sender, e) =>
            {
                SaveGraf(sender, e);
            };

            LoadButton.Cursor = Cursors.Hand;
            LoadButton.Click += (sender, e) =>
            {
                LoadGraf(sender, e);
            };

            ZoomInButton.Cursor = Cursors.Hand;
            ZoomInButton.Click += (sender, e) =>
            {
                ZoomIn(sender, e);
            };

            ZoomOutButton.Cursor = Cursors.Hand;
            ZoomOutButton.Click += (sender, e) =>
            {
                ZoomOut(sender, e);
            };

            ZoomResetButton.Cursor = Cursors.Hand;
            ZoomResetButton.Click += (sender, e) =>
            {
                ZoomReset(sender, e);
            };

        }



        //nastavi graf na fullscreen a spat
        private void FullScreen(object sender, RoutedEventArgs e)
        {
            // Only toggles the flag; the rescale happens in ScreenChanged when the host raises
            // FullScreenChanged.
            Application.Current.Host.Content.IsFullScreen = !Application.Current.Host.Content.IsFullScreen;
       
        }

        //event ked sa zmeni okno
        private void ScreenChanged(object sender, EventArgs e)
        {
            ChangeScale();
        }

        //public metoda na zmenu meritka po zmene velkosti
        public void ChangeScale()
        {
            if (!Application.Current.Host.Content.IsFullScreen)
            {
                scale.ScaleX = 1;
                scale.ScaleY = 1;
            }
            else
            {
                // Reads the monitor size from the browser's window.screen object through the HTML
                // bridge.
                ScriptObject screen = (ScriptObject)((ScriptObject)HtmlPage.Window).GetProperty("screen");
                double screenWidth = (double)screen.GetProperty("width");
                double screenHeight = (double)screen.GetProperty("height");
                
                scale.ScaleX = 1;
                scale.ScaleY = 1;
                int width = Convert.ToInt32(Application.Current.Resources["SilWidth"]);
                int height = Convert.ToInt32(Application.Current.Resources["SilHeight"]);
                // The smaller ratio is used for both axes so the content keeps its aspect and fits
                // the screen. For example, a 1920x1080 screen over an 800x600 start gives 2.4 and
                // 1.8, so both scales become 1.8.
                double x = screenWidth / width;
                double y = screenHeight / height;
                if (x < y)
                {
                    scale.ScaleX = x;
                    scale.ScaleY = x;
                }
                else
                {
                    scale.ScaleX = y;
                    scale.ScaleY = y;
                }
            }  
        }

        //prepina menu
        private void ShowHideMenu(Object sender,RoutedEventArgs e){
            // The Reset button's visibility stands for the whole group of six buttons; the
            // full-screen and menu buttons are not touched here.
            if (ResetButton.Visibility == Visibility.Visible)
            {
                ResetButton.Visibility = Visibility.Collapsed;
                SaveButton.Visibility = Visibility.Collapsed;
                LoadButton.Visibility = Visibility.Collapsed;
                ZoomInButton.Visibility = Visibility.Collapsed;
                ZoomOutButton.Visibility = Visibility.Collapsed;
                ZoomResetButton.Visibility = Visibility.Collapsed;
            }
            else
            {
                ResetButton.Visibility = Visibility.Visible;
                SaveButton.Visibility = Visibility.Visible;
                LoadButton.Visibility = Visibility.Visible;
                ZoomInButton.Visibility = Visibility.Visible;
                ZoomOutButton.Visibility = Visibility.Visible;
                ZoomResetButton.Visibility = Visibility.Visible;
            }
        }

        //metoda na reset grafu
        private void ResetGraf(object sender, RoutedEventArgs e)
        {
            // Removes the current charts before XmlParsing adds them again, so the rebuilt charts
            // replace the old ones rather than joining them.
            LayoutRoot.Children.Clear();

            scale.ScaleX = 1;
            scale.ScaleY = 1;
            
            // An empty selection and an empty sort list of their own, so the charts come back with
            // no filtering and no value sort, and a later exclusion does not become a sort rule.
            new XmlParsing(this.LayoutRoot, new List<String>(), new List<String>(), null, null);

            // Reapplies the full-screen fit if the reset happens in full screen; outside full
            // screen the scale stays at 1.
            ChangeScale();
        }

        //metoda ktora ulozi nastavenie a XML do ulozoska ak je nakonfigurovane
        private void SaveGraf(object sender, RoutedEventArgs e)
        {
         
            // The letter "s" selects saving, and LoadGraf passes "l" for loading.
            new XmlParsing(this.LayoutRoot, "s");
        }

        //metoda ktora nacita nastavenie a XML ak je nakonfigurovane
        private void LoadGraf(object sender, RoutedEventArgs e)
        {

            new XmlParsing(this.LayoutRoot, "l");
        }

        //metoda na zoom +
        private void ZoomIn(object sender, RoutedEventArgs e)
        {
            // Each step multiplies by 1.05 and ZoomOut divides by the same factor, so an equal
            // number of in and out clicks returns to the starting scale, apart from floating-point
            // rounding.
            scale.ScaleX = scale.ScaleX * 1.05;
            scale.ScaleY = scale.ScaleY * 1.05;
        }

        //metoda na zoom -     
        private void ZoomOut(object sender, RoutedEventArgs e)
        {
            scale.ScaleX = scale.ScaleX / 1.05;
            scale.ScaleY = scale.ScaleY / 1.05;
        }
        //metoda na zoom 100 %
        private void ZoomReset(object sender, RoutedEventArgs e)
        {
            // Sets 1:1 without checking full-screen state, so in full screen the content returns
            // to its startup size until the next FullScreenChanged.
            scale.ScaleX = 1;
            scale.ScaleY = 1;
        }
    }
}
