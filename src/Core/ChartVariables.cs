/*
 * Holds settings objects that only store values. ChartVariables describes one chart: XmlParsing
 * fills it from a chart element of the downloaded XML, and the chart classes read it, for example
 * using ChartWidth and ChartHeight as their canvas size. GlobalVariables carries a colour palette
 * and layout defaults. Every property in both classes is a plain get and set with no checks.
 */
using System;
using System.Collections.Generic;
using GraphicChart.Core;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace GraphicChart.Core
{
    public class ChartVariables
    {
        /// <summary>
        /// Defaults to month. XmlParsing overwrites it only when it draws from data passed in
        /// directly, not for charts built from a download.
        /// </summary>
        private String granularity = "month";
        public String Granularity
        {
            get { return granularity; }
            set
            {
                granularity = value;

            }
        }

        /// <summary>
        /// Null until a caller assigns one. XmlParsing assigns its own list object before a chart
        /// is drawn, so several charts can share the same list instance.
        /// </summary>
        private List<String> alternativeList=null;

        public List<String> AlternativeList
        {
            get { return alternativeList; }
            set
            {
                alternativeList = value;
            }
        }

        int id;
        public int ID
        {
            get { return id; }
            set
            {
                id = value;

            }
        }

        string chartType;
        public string ChartType
        {
            get { return chartType; }
            set
            {
                chartType = value;

            }
        }

        /// <summary>
        /// XmlParsing stores the column settings, this one included, as the text of a number one
        /// lower than in the XML. A value of 3 in the XML arrives here as "2".
        /// </summary>
        string xData;
        public string XData
        {
            get { return xData; }
            set 
            {
                   xData = value;
                   
            }
        }


        string yData;
        public string YData
        {
            get { return yData; }
            set
            {
                yData = value;

            }
        }

        string alternativeChartFirst;
        public string AlternativeChartFirst
        {
            get { return alternativeChartFirst; }                
            set
            {
                alternativeChartFirst = value;

            }
        }

        string alternativeChartSecond;
        public string AlternativeChartSecond
        {
            get { return alternativeChartSecond; }
            set
            {
                alternativeChartSecond = value;

            }
        }

        bool isXDataDateTime;
        public bool IsXDataDateTime
        {
            get { return isXDataDateTime; }
            set
            {
                isXDataDateTime = value;

            }
        }

        string dateTimeSource;
        public string DateTimeSource
        {
            get { return dateTimeSource; }
            set
            {
                dateTimeSource = value;

            }
        }

        /// <summary>
        /// PositionRow and PositionColumn keep the XML text unchanged, unlike the numeric column
        /// settings above, which are decreased by one.
        /// </summary>
        string positionRow;
        public string PositionRow
        {
            get { return positionRow; }
            set
            {
                positionRow = value;

            }
        }

        string positionColumn;
        public string PositionColumn
        {
            get { return positionColumn; }
            set
            {
                positionColumn = value;

            }
        }

        string chartHeading;
        public string ChartHeading
        {
            get { return chartHeading; }
            set
            {
                chartHeading = value;

            }
        }

        bool showDescription;
        public bool ShowDescription
        {
            get { return showDescription; }
            set
            {
                showDescription = value;

            }
        }

        /// <summary>
        /// Zero by default. The chart classes copy ChartWidth and ChartHeight straight into the
        /// canvas size, so a chart whose size is never set gets a zero-size canvas.
        /// </summary>
        int chartWidth;
        public int ChartWidth
        {
            get { return chartWidth; }
            set
            {
                chartWidth = value;

            }
        }

        int chartHeight;
        public int ChartHeight
        {
            get { return chartHeight; }
            set
            {
                chartHeight = value;

            }
        }

        /// <summary>
        /// XmlParsing never sets either scale-break value, so charts built there start with false
        /// and the point (0,0).
        /// </summary>
        bool scaleBreaks = false;
        public bool ScaleBreaks
        {
            get { return scaleBreaks; }
            set
            {
                scaleBreaks = value;
            }
        }

        System.Windows.Point scaleBreaksClick = new System.Windows.Point();
        public System.Windows.Point ScaleBreaksClick
        {
            get { return scaleBreaksClick; }
            set
            {
                scaleBreaksClick = value;
            }
        }

    }

    /// <summary>
    /// Each instance has its own copy of these defaults, so changing one instance does not affect
    /// another.
    /// </summary>
    public class GlobalVariables
    {
       
      /// <summary>
      /// Ten opaque colours, each with alpha 255. The array is a public field, so any holder of an
      /// instance can replace entries directly, and an index of 10 or more is out of range.
      /// </summary>
      public  Color[] chartColor = {
            Color.FromArgb(255, 185, 106, 154),
             Color.FromArgb(255, 216, 137, 184),
             Color.FromArgb(255, 156, 192, 137),
             Color.FromArgb(255, 216, 243, 201),
             Color.FromArgb(255, 253, 232, 215),
             Color.FromArgb(255, 146, 123, 81),
             Color.FromArgb(255, 168, 145, 102),
             Color.FromArgb(255, 128, 195, 28),
             Color.FromArgb(255, 188, 221, 90),
             Color.FromArgb(255, 251, 179, 107)


                                 };
      /// <summary>
      /// Starts at 20 and can be changed through LineDistance.
      /// </summary>
      int lineDistance = 20;

        public int LineDistance
        {
            get { return lineDistance; }
            set
            {
                lineDistance = value;
            }
        }

        /// <summary>
        /// Defaults are 30 and 120. The setters do not check that the minimum stays below the
        /// maximum.
        /// </summary>
        int minColumnWidth = 30;

       public int MinColumnWidth
        {
            get { return minColumnWidth; }
            set
            {
                minColumnWidth = value;
            }
        }

       int maxColumnWidth = 120;
       

       public int MaxColumnWidth
       {
            get { return maxColumnWidth; }
           set
           {
               maxColumnWidth = value;
           }
       }


       /// <summary>
       /// Fixed message text that callers can replace through TooManyData.
       /// </summary>
       string tooManyData = "Príliš veľa dát na zobrazenie";

       public string TooManyData
       {
           get { return tooManyData; }
           set
           {
               tooManyData = value;
           }

       }


    }
}
