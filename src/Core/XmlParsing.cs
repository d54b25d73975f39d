/*
 * Turns chart definitions and table rows into chart objects on a grid. When both data and chart
 * settings are passed in, readFromXML builds the charts straight away. Otherwise it downloads the
 * document named by the xmlSource application resource, and wc_OpenReadCompleted parses it,
 * reading an XML entry out of a zip source if needed. The handler can save the download to
 * isolated storage or swap in a saved copy; it then reads each row element into rows and each
 * chart element into a ChartVariables, clears the grid and creates a ColumnChart2D or PieChart2D
 * per recognised type. Each constructor calls readFromXML last, after every field is set.
 */
using System.Collections.Generic;
using System.Windows.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using GraphicChart.ColumnCharts;
using GraphicChart.PieChart;
using System;
using System.Net;
using System.Linq;
using System.IO.IsolatedStorage;
using System.IO;

namespace GraphicChart.Core
{
    public class XmlParsing
    {

        /// <summary>
        /// Grid that receives every chart. In the download path all its children are removed before
        /// the new charts are added.
        /// </summary>
        Grid gr;

        List<string> selectedValues;

        List<List<string>> data;
        /// <summary>
        /// Filled only by wc_OpenReadCompleted, with one inner list per row element holding its
        /// column values in document order. It starts empty and is never cleared.
        /// </summary>
        List<List<string>> rows = new List<List<string>>();
        List<string> sort;

        /// <summary>
        /// Stays empty unless the source is a zip. In that case it holds the XML entry name, and a
        /// non-empty value makes the handler read the download as an archive.
        /// </summary>
        String sXML;
        IEnumerable<ChartVariables> charts;

        /// <summary>
        /// Only the three-argument constructor sets this to anything other than an empty string.
        /// </summary>
        string saveLoad;

        /// <summary>
        /// Applied to the charts only in the direct path. Charts built from a download keep the
        /// ChartVariables default of month.
        /// </summary>
        string granularity;

        private List<string> alternativeList;

        /// <summary>
        /// Passing non-null data1 and charts1 draws at once with month granularity; if either is null
        /// the data is downloaded instead.
        /// </summary>
        public XmlParsing(Grid layoutRoot, List<string> selectedValues1, List<string> sort1, List<List<string>> data1, IEnumerable<ChartVariables> charts1)
        {
            gr = layoutRoot;
            this.charts = charts1;
            this.data = data1;
            this.selectedValues = selectedValues1;
            this.sort = sort1;
            this.sXML = "";
            this.saveLoad = "";
            granularity = "month";
            alternativeList = new List<string>();
            readFromXML();
        }

        /// <summary>
        /// Same as the first constructor, but the caller chooses the granularity and alternative
        /// list. In the download path only the alternative list reaches the charts.
        /// </summary>
        public XmlParsing(Grid layoutRoot, List<string> selectedValues1, List<string> sort1, List<List<string>> data1, IEnumerable<ChartVariables> charts1,string granularity1, List<string> alternativeList1)
        {
            gr = layoutRoot;
            this.charts = charts1;
            this.data = data1;
            this.selectedValues = selectedValues1;
            this.sort = sort1;
            this.sXML = "";
            this.saveLoad = "";
            granularity = granularity1;
            alternativeList = alternativeList1;
            readFromXML();
        }

        /// <summary>
        /// Always downloads, because charts and data are null. saveLoad1 "s" saves the download to
        /// isolated storage, "l" replaces it with the saved copy, and any other value just draws
        /// it.
        /// </summary>
        public XmlParsing(Grid layoutRoot, string saveLoad1)
        {
            gr = layoutRoot;
            this.charts = null;
            this.data = null;
            this.selectedValues = new List<string>();
            this.sort = new List<string>();
            this.sXML = "";
            this.saveLoad = saveLoad1;
            granularity = "month";
            alternativeList = new List<string>();
            readFromXML();
        }
        /// <summary>
        /// Chooses between drawing from the supplied data and starting an asynchronous download. In
        /// the download case it returns before anything is drawn, and the grid changes only later,
        /// in wc_OpenReadCompleted.
        /// </summary>
        private void readFromXML()
        {
            //ak xml data z application resources su prazdne (teda z menu)
            if (data != null && charts != null)
            {
                // Each settings object this enumeration yields gets this instance's granularity
                // and alternative list before it is drawn. Chart types other than the two below
                // are skipped without notice.
                foreach (var b in charts)
                {
                    b.Granularity = this.granularity;
                    b.AlternativeList = this.alternativeList;
                    switch (b.ChartType)
                    {
                        case "ColumnChart2D":
                            new ColumnChart2D(sort, selectedValues, gr, b, data, charts);
                            break;
                        case "PieChart2D":
                            new PieChart2D(sort, selectedValues, gr, b, data, charts);
                            break;

                    }
                }
            }
            //ak xml data z application resources nie su prazdne (teda prisiel request z grafov)
            else
            {
                WebClient wc = new WebClient();
                String s = Application.Current.Resources["xmlSource"].ToString();
                // A source whose path ends in ".zip" is treated as an archive, and sXML becomes
                // the name of the XML entry inside it.
                if (new Uri(s).AbsolutePath.EndsWith(".zip"))
                {
                    

                    // For a source ending in /reports/charts.zip, the text between the last slash
                    // and the last dot is charts, so sXML becomes charts.xml.
                    sXML = s.Substring(s.LastIndexOf('/') + 1, s.LastIndexOf('.') - s.LastIndexOf('/') - 1);
                    sXML += ".xml";
                }

                // The handler is attached before OpenReadAsync so that the completion event cannot
                // be missed.
                wc.OpenReadCompleted += new OpenReadCompletedEventHandler(wc_OpenReadCompleted);
                wc.OpenReadAsync(new Uri(s));
            }
        }

        /// <summary>
        /// Runs when the download finishes. It builds storage file names from the source and loads
        /// the XML, from the archive entry if sXML is set. In save mode it stores the document;
        /// otherwise it may swap in the saved copy, then draws the charts.
        /// </summary>
        void wc_OpenReadCompleted(object sender, OpenReadCompletedEventArgs e)
        {

            string name = Application.Current.Resources["xmlSource"].ToString();
            // Each of these eight characters becomes x, so the source text can serve as one flat
            // isolated-storage file name. For example, a/b.zip becomes axbxzip, giving
            // axbxzipdata.xml and axbxzipstreamdatetime.txt below. Sources that differ only in
            // these characters share the same files.
            name = name.Replace('/', 'x');
            name = name.Replace(':','x');
            name = name.Replace('\\', 'x');
            name = name.Replace('&', 'x');
            name = name.Replace('?', 'x');
            name = name.Replace('\'', 'x');
            name = name.Replace('"', 'x');
            name = name.Replace('.', 'x');
            const string dataPath = "data.xml";
            const string datetimePath = "streamdatetime.txt";
            string path = name + dataPath; 
            string datetimeLoad = name + datetimePath; 
            
            // A failed download leaves the grid as it was and tells the user.
            if (e.Error != null)
            {
                MessageBox.Show("Grafy sa nepodarilo načítať");
            }
            else
            {
                // The response stream is disposed at the end of this block, so the zip lookup and
                // XDocument.Load must finish inside it.
                using (Stream chartStream = e.Result)
                {
                        XDocument chartDocument = new XDocument();
                        if (sXML != "")
                        {
                            // Wrapping the downloaded stream as a zip resource lets
                            // GetResourceStream pull out the entry named by sXML.
                            StreamResourceInfo sri = new StreamResourceInfo(chartStream, "application/zip");
                            StreamResourceInfo xmlStream = Application.GetResourceStream(sri, new Uri(sXML, UriKind.Relative));
                            chartDocument = XDocument.Load(xmlStream.Stream);
                        }
                        else
                        {
                            chartDocument = XDocument.Load(chartStream);
                        }

                        // In save mode the document is only stored. The else branch that parses
                        // rows and draws charts is skipped, so the grid is left unchanged.
                        if (saveLoad == "s")
                        {

                            var storeApplication = IsolatedStorageFile.GetUserStoreForApplication();
                            try
                            {
                                // FileMode.Create replaces any earlier save for the same source.
                                var fileStream = storeApplication.OpenFile(path, FileMode.Create, FileAccess.Write);
                                {
                                    chartDocument.Save(fileStream);
                                }
                                fileStream.Dispose();
                                // The success message appears after the XML is written but before
                                // the timestamp file is created. Exceptions here are not caught in
                                // this method; the finally block only disposes the store on the
                                // way out.
                                MessageBox.Show("Grafy úspešne uložené");

                                // Create a file. 
                                var datetimeStream = storeApplication.CreateFile(datetimeLoad);
                                var writer = new StreamWriter(datetimeStream);
                                // Write the current time to the file.
                                writer.Write(System.DateTime.Now);
                                writer.Close();
                            }
                            finally
                            {
                                if (storeApplication != null)
                                {
                                    storeApplication.Dispose();
                                }
                            }
                        }
                        else
                        {
                        // In load mode the downloaded document is replaced by the saved copy. The
                        // download itself must still have succeeded, since an error is handled
                        // before this point.
                        if (saveLoad == "l")
                        {
                        try{
                            // Two separate store handles are opened in turn, each disposed in its
                            // own finally block.
                            var storeApplication = IsolatedStorageFile.GetUserStoreForApplication();
                            try
                            {
                                // If this open throws, the outer catch shows its message and
                                // chartDocument remains the downloaded document, which is then
                                // drawn. If the data loads but the timestamp file is missing, the
                                // saved document is kept and the same message still appears.
                                var fileStream = storeApplication.OpenFile(path, FileMode.Open, FileAccess.Read);
                                var sr = new StreamReader(fileStream);
                                chartDocument = XDocument.Load(sr);
                                sr.Dispose();
                                fileStream.Dispose();
                            }
                            finally
                            {
                                if (storeApplication != null)
                                {
                                    storeApplication.Dispose();
                                }
                            }
                            storeApplication = IsolatedStorageFile.GetUserStoreForApplication();
                                try
                                {
                                    var fileStream = storeApplication.OpenFile(datetimeLoad, FileMode.Open);
                                    var sr = new StreamReader(fileStream);
                                    string datetime = sr.ReadLine();
                                    sr.Close();
                                    MessageBox.Show("Načítavam grafy zo dňa: " + datetime);
                                }
                                finally
                                {
                                    if (storeApplication != null)
                                    {
                                        storeApplication.Dispose();
                                    }
                                }
                            }
                        catch (System.Exception){
                            MessageBox.Show("Žiadne uložené grafy");
                        }
                        }



                        // Every row element anywhere in the document adds one list of its column
                        // values as strings, in order. A row with no column elements adds an empty
                        // list.
                        foreach (var b in chartDocument.Descendants("row"))
                        {

                            List<string> data1 = new List<string>();
                            foreach (var s in b.Elements("column"))
                            {
                                data1.Add(s.Value);
                            }

                            rows.Add(data1);
                        }

                        // The query is deferred. It runs each time b_element is enumerated, both
                        // in the loop below and wherever the chart classes enumerate the sequence
                        // passed to them, and each run creates new ChartVariables objects.
                        var b_element = from b in chartDocument.Descendants("chart")
                                        select new ChartVariables
                                        {
                                            // A missing element makes .Value throw, and text that
                                            // Convert cannot parse throws too. Both happen during
                                            // enumeration, after the grid has been cleared.
                                            // Numeric column settings are stored one lower than in
                                            // the XML, so <xdata>3</xdata> gives XData "2".
                                            // Element names must match exactly as written here.
                                            ID = Convert.ToInt32(b.Element("id").Value),
                                            ChartType = b.Element("charttype").Value,
                                            XData = (Convert.ToInt32(b.Element("xdata").Value) - 1).ToString(),
                                            YData = (Convert.ToInt32(b.Element("ydata").Value) - 1).ToString(),
                                            AlternativeChartFirst = (Convert.ToInt32(b.Element("alternativechartfirst").Value) - 1).ToString(),
                                            AlternativeChartSecond = (Convert.ToInt32(b.Element("alternativechartsecond").Value) - 1).ToString(),
                                            IsXDataDateTime = Convert.ToBoolean(b.Element("isxdatadatetime").Value),
                                            DateTimeSource = (Convert.ToInt32(b.Element("datetimesource").Value) - 1).ToString(),
                                            PositionRow = b.Element("positionrow").Value,
                                            PositionColumn = b.Element("posiitoncolumn").Value,
                                            ChartHeading = b.Element("tittle").Value,
                                            ShowDescription = Convert.ToBoolean(b.Element("showtittle").Value),
                                            ChartWidth = Convert.ToInt32(b.Element("width").Value),
                                            ChartHeight = Convert.ToInt32(b.Element("height").Value),
                                            

                                        };

                        //zmazanie starych elementov v layoutrooteveryofindex
                        gr.Children.Clear();
                        // Only the object yielded in this pass gets the alternative list. Objects
                        // from a fresh enumeration of b_element keep AlternativeList null and
                        // Granularity at month.
                        foreach (var b in b_element)
                        {
                            b.AlternativeList = this.alternativeList;
                            switch(b.ChartType)
                            {
                                case "ColumnChart2D":
                                    // The rows list and the b_element query are shared by every
                                    // chart built from this download.
                                    new ColumnChart2D(this.sort,this.selectedValues, gr, b, rows, b_element);
                                    break;
                                case "PieChart2D":
                                    new PieChart2D(this.sort, this.selectedValues, gr, b, rows, b_element);
                                    break;

                            }
                        }
                        }
                }
            }
        }

    }
}
