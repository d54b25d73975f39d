/*
 * Drives the page-level buttons and checks their effect on the page scale, button visibility,
 * chart state and isolated storage. Scale reads the uniform ScaleTransform named scale.
 * StartWithScreen sets a 1920 by 1080 browser screen before startup, so full-screen scaling has a
 * known size to fit.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Controls;
using System.Windows.Media;
using Xunit;

namespace GraphicChart.Tests
{
    public class PageTests
    {
        static double Scale(Page page)
        {
            var scale = (ScaleTransform)page.FindName("scale");
            Assert.Equal(scale.ScaleX, scale.ScaleY);
            // The scale is rounded to six places so that products of 1.05 compare exactly.
            return Math.Round(scale.ScaleX, 6);
        }

        static Page StartWithScreen()
        {
            var screen = (ScriptObject)HtmlPage.Window.GetProperty("screen");
            screen.SetProperty("width", 1920d);
            screen.SetProperty("height", 1080d);
            return Plugin.Start(Plugin.DataFile);
        }

        [Fact]
        public void FullScreenFitsThePageToTheScreenAndBack()
        {
            Page page = StartWithScreen();

            page.Click("FullScreenButton");
            Assert.True(Application.Current.Host.Content.IsFullScreen);
            // Fitting the 800 by 600 host into 1920 by 1080 takes the smaller factor: 1080 / 600 =
            // 1.8, against 1920 / 800 = 2.4.
            Assert.Equal(1.8, Scale(page));

            page.Click("FullScreenButton");
            Assert.False(Application.Current.Host.Content.IsFullScreen);
            Assert.Equal(1, Scale(page));
        }

        [Fact]
        public void MenuButtonHidesAndShowsTheOtherButtons()
        {
            Page page = Plugin.Start(Plugin.DataFile);
            var buttons = ((StackPanel)page.FindName("StackButtons")).Children.Cast<Button>().ToList();

            page.Click("DisplayMenuButton");
            // With the menu closed, only the first two buttons stay visible.
            Assert.Equal(new[] { Visibility.Visible, Visibility.Visible }, buttons.Take(2).Select(b => b.Visibility));
            Assert.All(buttons.Skip(2), b => Assert.Equal(Visibility.Collapsed, b.Visibility));

            page.Click("DisplayMenuButton");
            Assert.All(buttons, b => Assert.Equal(Visibility.Visible, b.Visibility));
        }

        [Fact]
        public void ResetRedrawsTheReportWithNoExclusionNoSortAndScaleOne()
        {
            Page page = StartWithScreen();
            string[] labels = page.Charts()[0].Labels();
            // Exclusion, sort and zoom are all set before Reset.
            page.Charts()[0].Bars()[0].RaiseMouseLeftButtonDown(new Point());
            page.Charts()[0].Button("sortAButton").RaiseClick();
            page.Click("ZoomInButton");

            page.Click("ResetButton");
            Assert.Equal(labels, page.Charts()[0].Labels());
            // Every bar is opaque again, so no category remains excluded.
            Assert.All(page.Charts()[0].Bars(), b => Assert.Equal(255, ((SolidColorBrush)b.Fill).Color.A));
            Assert.Equal(1, Scale(page));

            // After Reset an exclusion stays an exclusion: it does not also become a sort rule of chart 2.
            Canvas dates = page.Charts()[1];
            dates.Bars().Single(b => (string)b.Tag == "2/2009").RaiseMouseLeftButtonDown(new Point());
            Assert.Equal(dates.Labels(), page.Charts()[1].Labels());

            page.Click("FullScreenButton");
            page.Click("ResetButton");
            // In full screen, Reset keeps the screen-fitted scale of 1.8 rather than 1.
            Assert.Equal(1.8, Scale(page));
        }

        [Fact]
        public void SaveStoresTheReportAndLoadDrawsTheStoredCopy()
        {
            string source = Plugin.Report("A,1;B,2", Plugin.Chart(1, "ColumnChart2D", 1, 2));
            // Stored files are named after the source path, with slashes and dots replaced by x.
            string name = source.Replace('/', 'x').Replace('.', 'x');
            Page page = Plugin.Start(source);

            Assert.Equal("Grafy úspešne uložené", Plugin.Output(() => page.Click("SaveButton")).Trim());
            Assert.Equal(2, page.Charts()[0].Bars().Count);
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                Assert.True(store.FileExists(name + "data.xml"));
                Assert.True(store.FileExists(name + "streamdatetime.txt"));
            }

            // The downloaded file is changed, so a drawing of it would no longer show the values 1
            // and 2.
            File.WriteAllText(source, File.ReadAllText(source).Replace("B,2", "x").Replace("<column>2</column>", "<column>3</column>"));
            string shown = Plugin.Output(() => page.Click("LoadButton"));

            Assert.StartsWith("Načítavam grafy zo dňa: ", shown);
            // 24 is the length of the message prefix, so the rest parses as the save time, which
            // falls within the last minute.
            Assert.InRange(DateTime.Parse(shown.Substring(24)), DateTime.Now.AddMinutes(-1), DateTime.Now);
            Assert.Equal(new[] { "1", "2" }, page.Charts()[0].Values());
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                store.DeleteFile(name + "data.xml");
                store.DeleteFile(name + "streamdatetime.txt");
            }
        }

        [Fact]
        public void LoadWithNothingStoredDrawsTheDownload()
        {
            Page page = Plugin.Start(Plugin.Report("A,1;B,2", Plugin.Chart(1, "ColumnChart2D", 1, 2)));
            page.Charts()[0].Bars()[0].RaiseMouseLeftButtonDown(new Point());

            // With nothing stored, Load draws the download afresh, so the earlier exclusion is
            // gone.
            Assert.Equal("Žiadne uložené grafy", Plugin.Output(() => page.Click("LoadButton")).Trim());
            Assert.All(page.Charts()[0].Bars(), b => Assert.Equal(255, ((SolidColorBrush)b.Fill).Color.A));
        }

        [Fact]
        public void ZoomButtonsScaleThePage()
        {
            Page page = Plugin.Start(Plugin.DataFile);

            page.Click("ZoomInButton");
            // One zoom in gives 1.05; zooming in and then out returns to it, and ZoomReset goes
            // back to 1.
            Assert.Equal(1.05, Scale(page));
            page.Click("ZoomInButton");
            page.Click("ZoomOutButton");
            Assert.Equal(1.05, Scale(page));
            page.Click("ZoomResetButton");
            Assert.Equal(1, Scale(page));
        }
    }
}
