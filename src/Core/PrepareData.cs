/*
 * Turns raw table rows into one X label list and a matching Y value list for a single chart. The
 * constructor copies the rows and then runs four steps in a fixed order over that copy: it merges
 * alternative columns into labels, coarsens a date column, filters rows while summing Y per
 * distinct X, and sorts. Each step reads what the previous one wrote, so selected values and sort
 * rules apply to the already transformed labels. Callers read the results through ReturnDataX and
 * ReturnDataY, whose lists stay index-aligned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace GraphicChart.Core
{
    public class PrepareData
    {
        private List<String> dataX = new List<String>();
        private List<double> dataY = new List<double>();
        /// <summary>
        /// dataTempX starts as an empty list so that PrepareAndSelect can call Contains on it for
        /// the first row.
        /// </summary>
        private List<String> selectedValues,dataTempX=new List<string>(),sort;
        private List<double> dataTempY=new List<double>();
        private ChartVariables cv;
        private List<List<String>> data;
        private List<DataItem> tempSort = new List<DataItem>();
        
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="data1">Data z XML</param>
        /// <param name="selectedValues1">Vyber pre medzne Data</param>
        /// <param name="cv1">Objekt s premennymi</param>
        public PrepareData(List<List<String>> data1, List<String> selectedValues1, ChartVariables cv1,List<String> sort1)
        {
            selectedValues = selectedValues1;
            cv = cv1;                      
            sort = sort1;

            // Copies every row into new lists, so the label and date rewrites below change only
            // this copy and not the caller's data.
            data = new List<List<string>>();
            foreach(List<String> d in data1)
            {
                List<String> temp=new List<string>();
                data.Add(temp);
                foreach (String d1 in d)
                {
                    temp.Add(d1);
                }
            }
           
            //Alternativa os Y
            PrepareAlternative();
            
            //granularita DateTime
            if(Convert.ToInt32(cv.DateTimeSource)>=0)
            PrepareGranularity();

            //nacitanie daty
            PrepareAndSelect();

            //zoradenie daty
            SortData();

            
        }

        /// <summary>
        /// Priprava alternativy osi Y
        /// </summary>
        public void PrepareAlternative()
        {
            
            foreach (String s in cv.AlternativeList) 
            {
                // Each entry has the form "target:source". For example, "2:5" appends the row's
                // column 5 value in parentheses on a new line to its column 2 value, and entries
                // naming the same target append in list order.
                int index = Convert.ToInt32(s.Substring(0,s.IndexOf(':')));
                int index1 = Convert.ToInt32(s.Substring(s.IndexOf(':') + 1, s.Length - s.IndexOf(':') - 1));
                for (int i = 0; i < data.Count;i++ )
                {
                    data[i][index] = data[i][index] + "\r\n(" + data[i][index1] + ")";
                }
            }
        }

        /// <summary>
        /// Priprava granularity daty
        /// </summary>
        public void PrepareGranularity()
        {
            for (int i = 0; i < data.Count;i++ )
            {
                // Rewrites each row's date column to a coarser label, so rows from the same period
                // share an X value and are summed together later; an unknown granularity leaves
                // the column unchanged.
                switch (cv.Granularity)
                {
                    case "month":
                        DateTime date = Convert.ToDateTime(data[i][Convert.ToInt32(cv.DateTimeSource)]);
                        // A date in March becomes "3/" followed by its year; month numbers are not
                        // padded.
                        data[i][Convert.ToInt32(cv.DateTimeSource)] = date.Month.ToString() + "/" + date.Year.ToString();
                        break;
                    case "term":
                        DateTime term = Convert.ToDateTime(data[i][Convert.ToInt32(cv.DateTimeSource)]);
                        // Quarters split after months 3, 6 and 9, so months 1-3 give quarter 1 and
                        // 10-12 give quarter 4; exactly one of the four checks matches.
                        if (term.Month<4)
                        {
                            data[i][Convert.ToInt32(cv.DateTimeSource)] = term.Year.ToString()+"\r\n(1. kvart.)";
                        }
                        if (term.Month>3 && term.Month <7)
                        {
                            data[i][Convert.ToInt32(cv.DateTimeSource)] = term.Year.ToString()+"\r\n(2. kvart.)";
                        }
                        if (term.Month > 6 && term.Month < 10)
                        {
                            data[i][Convert.ToInt32(cv.DateTimeSource)] = term.Year.ToString() + "\r\n(3. kvart.)";
                        }
                        if (term.Month>9)
                        {
                            data[i][Convert.ToInt32(cv.DateTimeSource)] = term.Year.ToString() + "\r\n(4. kvart.)";
                        }

                        break;
                    case "half-year":
                        DateTime fHalf = Convert.ToDateTime(data[i][Convert.ToInt32(cv.DateTimeSource)]);
                        // Months 1 to 6 fall into the first half year and 7 to 12 into the second.
                        if (fHalf.Month<=6)
                        {
                            data[i][Convert.ToInt32(cv.DateTimeSource)] = fHalf.Year.ToString() + "\r\n(1. polrok)";
                        }
                        if (fHalf.Month > 6)
                        {
                            data[i][Convert.ToInt32(cv.DateTimeSource)] = fHalf.Year.ToString() + "\r\n(2. polrok)";
                        }
                       break;
                    case "year":
                        data[i][Convert.ToInt32(cv.DateTimeSource)] = Convert.ToDateTime(data[i][Convert.ToInt32(cv.DateTimeSource)]).Year.ToString();
                        break;
                }
            }
        }

        /// <summary>
        /// Nacitanie dat medzi podmienkami
        /// </summary>
        public void PrepareAndSelect()
        {
            
            foreach (List<String> i in data)
            { 
                // vymen is set when any selected value appears in any column of the row; same is
                // set when the X column itself equals a selected value.
                Boolean vymen = false;
                Boolean same = false;
                foreach (String s in selectedValues)
                {
                    if (i.Contains(s)) vymen = true;
                    if (i[Convert.ToInt32(cv.XData)] == s) same = true;
                }
                // A row is kept if it contains none of the selected values or if its X label is
                // one of them. Selecting a value found in a non-X column therefore drops every row
                // containing it, while a selected X label never removes its own row.
                if (!vymen||same)
                {
                    // Y values are summed per distinct X label in first-seen order; rows (A,2),
                    // (B,1), (A,3) give X [A,B] and Y [5,1].
                    if (dataTempX!=null&&dataTempX.Contains(i[Convert.ToInt32(cv.XData)]))
                    {
                        dataTempY[dataTempX.IndexOf(i[Convert.ToInt32(cv.XData)])] = dataTempY[dataTempX.IndexOf(i[Convert.ToInt32(cv.XData)])] + Convert.ToDouble(i[Convert.ToInt32(cv.YData)]);
                    }
                    else
                    {
                        dataTempX.Add(i[Convert.ToInt32(cv.XData)]);
                        dataTempY.Add(Convert.ToDouble(i[Convert.ToInt32(cv.YData)]));
                    }
                }
                
            }
        }

        /// <summary>
        /// Usporiadanie dat
        /// </summary>
        public void SortData()
        {
            // With zero or one label there is nothing to order, and the lists from
            // PrepareAndSelect are published as they are.
            if (dataTempX.Count > 1)
            {
                int m = 0;

                foreach (String s in dataTempX)
                {
                    DataItem temp = new DataItem();
                    temp.DataX = s;
                    temp.DataY = dataTempY[m];
                    tempSort.Add(temp);
                    m++;
                }
                // When X is marked as dates, the first label is parsed as a test. If that label,
                // or any label parsed during the sort, fails to parse, the exception is caught and
                // the list is sorted by string comparison instead.
                if (cv.IsXDataDateTime)
                {
                    try
                    {
                        DateTime test = Convert.ToDateTime(tempSort[0].DataX);  
                        tempSort.Sort((p1, p2) =>
                            Convert.ToDateTime(p1.DataX).CompareTo(Convert.ToDateTime(p2.DataX)));
                    }
                    catch (Exception)
                    {
                        tempSort.Sort((p1, p2) =>
                           p1.DataX.CompareTo(p2.DataX));
                    }
                }
                else
                {
                    tempSort.Sort((p1, p2) =>
                            p1.DataX.CompareTo(p2.DataX));
                }     
                // Both lists are rebuilt from tempSort so that X and Y stay paired after
                // reordering.
                dataTempX=new List<string>();
                dataTempY=new List<double>();

                foreach (DataItem item in tempSort)
                {
                    dataTempX.Add(item.DataX);
                    dataTempY.Add(item.DataY);
                }
                //Sort
                if (sort.Count > 0)
                {
                    // When several rules match, each sort starts from the order the previous one
                    // left, so the last matching rule sets the final order.
                    foreach (String sortRule in sort)
                    {
                            // A rule's first character is matched against the chart ID and its
                            // second character picks the direction: "a" sorts by Y ascending and
                            // any other character sorts descending, so "3a" sorts chart 3
                            // ascending. Each rule needs at least two characters, and only
                            // single-character IDs can match.
                            if (sortRule[0].ToString() == cv.ID.ToString())
                            {
                                if (sortRule[1].ToString() == "a")
                                {
                                    tempSort.Sort((p1, p2) =>
                                    p1.DataY.CompareTo(p2.DataY));
                                }
                                else
                                {
                                    tempSort.Sort((p1, p2) =>
                                    p2.DataY.CompareTo(p1.DataY));
                                }
                            }      
                    }
                    dataTempX = new List<string>();
                    dataTempY = new List<double>();

                    foreach (DataItem item in tempSort)
                    {
                        dataTempX.Add(item.DataX);
                        dataTempY.Add(item.DataY);
                    }
                        
                }
            }
            dataX = dataTempX;
            dataY = dataTempY;

        }

        //Vratenie spracovanych dat
        public List<String> ReturnDataX()
        {
            // Returns the stored list itself rather than a copy, so changes a caller makes show up
            // in this object.
            return dataX;
        }

        //vratenie spracovanych dat
        public List<double> ReturnDataY()
        {
            return dataY;
        }

    }
    /// <summary>
    /// Item list
    /// </summary>
    public class DataItem
    {
        private String x;
        private double y;

        public String DataX
        {
            get { return x; }
            set { x = value; }
        }
        public double DataY
        {
            get { return y; }
            set { y = value; }
        }             
    }
}
