/*
 * Places a chart canvas into a two-by-two layout grid by setting its Grid row and column attached
 * properties from the chart's position strings. All the work happens in the constructor, and an
 * unrecognised string leaves that property as it was.
 */
using System.Windows;
using System.Windows.Controls;



namespace GraphicChart.Core
{
    public class InsertChartToGrid
    {
        //basic constructor by  nemal default argument
        public InsertChartToGrid()
        { }

        /// <summary>
        /// Metoda, ktorou usporiadam grafy do gridu
        /// </summary>
        /// <param name="c">Canvas okresleny v XML</param>
        /// <param name="cv">Objekt ChartVariables</param>
        public InsertChartToGrid(Canvas c, ChartVariables cv)
        {
            //row
            if (cv.PositionRow == "top")
            {
                c.SetValue(Grid.RowProperty, 0);
            }
            else if (cv.PositionRow == "down")
            {
                c.SetValue(Grid.RowProperty, 1);
            }

            //column
            if (cv.PositionColumn == "left")
            {
                c.SetValue(Grid.ColumnProperty, 0);
            }
            else if (cv.PositionColumn == "right")
            {
                c.SetValue(Grid.ColumnProperty, 1);
            }
            else if (cv.PositionColumn == "center")
            {
                // A centered chart spans both columns only in the top row; a centered chart in the
                // down row gets no column setting at all.
                if (cv.PositionRow == "top")
                {
                    c.SetValue(Grid.ColumnProperty, 0);
                    c.SetValue(Grid.ColumnSpanProperty, 2);
                }
            }
        }
    }   
}
