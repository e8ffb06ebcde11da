/*
 * Draws one pane of a daily chart onto a WriteableBitmap: candlesticks with a six-band price
 * scale, or volume bars with an open-interest line, chosen by the GRAPH_TYPE given at
 * construction. RefreshGraph is the entry point. It reloads colors from application resources,
 * then the type-specific routine takes the visible window starting at Param.RightStartIndex,
 * stores scale extremes in fields and draws through the application dispatcher, after which the
 * left scale labels and right info panel are refreshed from those same fields. Mouse moves place a
 * crosshair and turn its Y position into a price or volume using the stored extremes. The holder
 * supplies the data pool, the selected index and the time label, and window position 0 is the
 * rightmost bar, so every x is measured back from the image's right edge.
 */
using BrarozaCommon;
using plc;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Kline;

namespace Kline
{
    public partial class GraphCP 
    {
        /// <summary>
        /// Read from the holder on each access rather than stored here, so RefreshCurrentIndex and
        /// RefreshRightInfoArea always see the holder's current selection.
        /// </summary>
        protected int CurrentIndex { get { return holder.CurrentIndex; } }

        /// <summary>
        /// Comparison that sorts by MaxPrice descending, so after sorting, element 0 holds the
        /// highest high. A null argument sorts ahead of any non-null one, and two nulls compare
        /// equal.
        /// </summary>
        public static int CompareMax(Kline.DataStruct.StockData d1, Kline.DataStruct.StockData d2)
        {
            if (d1 == null && d2 == null)
            {
                return 0;
            }
            if (d2 == null)
            {
                return 1;
            }
            if (d1 == null)
            {
                return -1;
            }
            return d2.MaxPrice.CompareTo(d1.MaxPrice);
        }

        /// <summary>
        /// Comparison that sorts by MinPrice ascending, so after sorting, element 0 holds the
        /// lowest low. Nulls sort ahead of non-null entries, as in CompareMax.
        /// </summary>
        public static int CompareMin(Kline.DataStruct.StockData d1, Kline.DataStruct.StockData d2)
        {
            if (d1 == null && d2 == null)
            {
                return 0;
            }
            if (d2 == null)
            {
                return 1;
            }
            if (d1 == null)
            {
                return -1;
            }
            return d1.MinPrice.CompareTo(d2.MinPrice);
        }

        /// <summary>
        /// Comparison that sorts by Total descending; RefreshVolumnBar reads element 0 as the
        /// tallest volume bar of the window.
        /// </summary>
        public static int CompareByVolumn(Kline.DataStruct.StockData d1, Kline.DataStruct.StockData d2)
        {
            if (d1 == null && d2 == null)
            {
                return 0;
            }
            if (d2 == null)
            {
                return 1;
            }
            if (d1 == null)
            {
                return -1;
            }
            return d2.Total.CompareTo(d1.Total);
        }

        /// <summary>
        /// Comparison that sorts by PostionCnt descending, so the first element is the largest
        /// position count and the last is the smallest; RefreshVolumnBar reads both ends.
        /// </summary>
        public static int CompareByPosition(Kline.DataStruct.StockData d1, Kline.DataStruct.StockData d2)
        {
            if (d1 == null && d2 == null)
            {
                return 0;
            }
            if (d2 == null)
            {
                return 1;
            }
            if (d1 == null)
            {
                return -1;
            }
            return d2.PostionCnt.CompareTo(d1.PostionCnt);
        }

        /// <summary>
        /// Set once by the two-argument constructor. It selects the drawing routine in RefreshGraph
        /// and the label layout in RefreshLeftInfoArea and MyMouseMove; TECH matches no branch
        /// there, so nothing is drawn for it.
        /// </summary>
        protected GraphCP.GRAPH_TYPE graphType;

        public enum GRAPH_TYPE
        {
            CANDLE_STICK,
            VOLUMN,
            TECH
        }
        #region indicate 

        /// <summary>
        /// Price scale from the last candlestick redraw: max and min are the window's highest high
        /// and lowest low, and one, two, middle, three and four sit at 1/6, 2/6, 3/6, 4/6 and 5/6
        /// of the range above min.
        /// </summary>
        double max, min, middle, one, two, three, four;
        /// <summary>
        /// Volume scale from the last volume redraw; minV is always set to 0 there, so bars grow
        /// from the bottom edge.
        /// </summary>
        double maxV, minV, middleV;
        /// <summary>
        /// Position-count scale for the open-interest line. These start as NaN so the right-hand
        /// labels show "0" until the first volume redraw.
        /// </summary>
        double maxP = double.NaN, minP = double.NaN, middleP = double.NaN;

        /// <summary>
        /// Reused buffer holding the visible window of records, refilled on every redraw before
        /// copies of it are sorted.
        /// </summary>
        List<DataStruct.StockData> toSortList;

        /// <summary>
        /// Only in candlestick&volumn graph have value
        /// </summary>
        WriteableBitmap writeableBitmap;

        /// <summary>
        /// Used for red & green candle color
        /// </summary>
        Color downColor, upColor,gray,red,fenshiCodeColor;

        List<System.Windows.Shapes.Path> pathList = new List<System.Windows.Shapes.Path>();
        /// <summary>
        /// Used for prices below the reference price in the right info panel.
        /// </summary>
        Color green = Color.FromRgb(0, 206, 0);

        #endregion


        /// <summary>
        /// Passes a null holder to the base, so only the XAML tree is built; members that go
        /// through holder or Param need the other constructor.
        /// </summary>
        public GraphCP()
            : base(null)
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Be used for visualization of kline
        /// </summary>
        /// <param name="holder">container of graph</param>
        public GraphCP(NewKLine holder, GRAPH_TYPE aGraphType)
            : base(holder)
        {
            // The XAML tree must exist before the fields below refer to realCandleImage and
            // candleStickGraph.
            this.InitializeComponent();
            graphType = aGraphType;
            // Nearest-neighbour scaling and aliased edges keep the one-pixel bitmap lines sharp
            // when the Image stretches the bitmap to fill its cell.
            RenderOptions.SetBitmapScalingMode(realCandleImage, BitmapScalingMode.NearestNeighbor);
            RenderOptions.SetEdgeMode(realCandleImage, EdgeMode.Aliased);
            // The date/price side panel is only meaningful for candlesticks, so it is hidden for
            // every other pane type.
            if (graphType == GraphCP.GRAPH_TYPE.CANDLE_STICK)
            {
                candleStickGraph.Visibility = Visibility.Visible;
            }
            else
            {
                candleStickGraph.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Builds a numeric format string with as many decimals as the code's Fluct value shows in
        /// its default string form. For example, Fluct 0.5 gives the text "0.5", the dot is at
        /// position 1, j = 3 - 1 - 1 = 1, and the result is "0.0"; Fluct 1 gives "0"; with no
        /// current code the result is "0.00".
        /// </summary>
        public string ComputeFluct()
        {
            string formater;
            if (CurrentCodeInfo != null)
            {
                int j;
                string fluct = CurrentCodeInfo.Fluct.ToString();
                int counter;
               
                
                // With no dot, the text is read as a whole number and prices are formatted without
                // decimals.
                if (fluct.IndexOf('.') < 0)
                {
                    j = 0;
                    formater="0";
                }
                else
                {
                    // Counts the characters after the dot; "0.25" gives 4 - 1 - 1 = 2 decimals.
                    j = fluct.Length - fluct.IndexOf('.') - 1;
                    formater = "0.";
                    for (counter = 0; counter < j; counter++)
                    {
                        formater=formater+"0";
                    }
                }
            }
            else
            {
                formater="0.00";
            }
            return formater;
        }

        /// <summary>
        /// Writes the scale labels from the fields set by the last redraw, so it must run after
        /// RefreshCandleStick or RefreshVolumnBar to show current values. The volume branch replaces
        /// the left labels with whole-number volumes, fills the right-hand position labels and
        /// returns early; the price branch shows the tick labels and buttons instead.
        /// </summary>
        public void RefreshLeftInfoArea()
        {
            if (CurrentCodeInfo ==null)
            {
                return;
            }
            string formater = ComputeFluct();
            // A NaN scale value, which is left by a redraw that has not reached the scale step,
            // shows the bare format pattern in place of a number.
            if (!double.IsNaN(max))
            {
                txtMaxAxis.Text = max.ToString(formater);
            }
            else
            {
                txtMaxAxis.Text = formater;
            }
            if (!double.IsNaN(min))
            {
                txtMinAxis.Text = min.ToString(formater);
            }
            else
            {
                txtMinAxis.Text =formater;
            }
            if (!double.IsNaN(middle))
            {
                txtMiddleAxis.Text = middle.ToString(formater);
            }
            else
            {
                txtMiddleAxis.Text = formater;
            }

            if (!double.IsNaN(one))
            {
                txtOneAxis.Text = one.ToString(formater);
            }
            else
            {
                txtOneAxis.Text = formater;
            }

            if (!double.IsNaN(two))
            {
                txtTwoAxis.Text = two.ToString(formater);
            }
            else
            {
                txtTwoAxis.Text = formater;
            }

            if (!double.IsNaN(three))
            {
                txtThreeAxis.Text = three.ToString(formater);
            }
            else
            {
                txtThreeAxis.Text = formater;
            }

            if (!double.IsNaN(four))
            {
                txtFourAxis.Text = four.ToString(formater);
            }
            else
            {
                txtFourAxis.Text = formater;
            }
            // Volume panes show only top and middle volume labels on the left and the position
            // scale on the right, and hide the code name and zoom buttons, which belong to the
            // price pane.
            if (graphType == GraphCP.GRAPH_TYPE.VOLUMN)
            {
                if (!double.IsNaN(maxV))
                {
                    txtMaxAxis.Text = maxV.ToString("0");
                }
                else
                {
                    txtMaxAxis.Text = "0";
                }
                if (!double.IsNaN(minV))
                {
                    txtMinAxis.Text = minV.ToString("0");
                }
                else
                {
                    txtMinAxis.Text = "0";
                }
                if (!double.IsNaN(middleV))
                {
                    txtMiddleAxis.Text = middleV.ToString("0");
                }
                else
                {
                    txtMiddleAxis.Text = "0";
                }
                if (!double.IsNaN(middleP))
                {
                    txtMiddleYAxis.Text = middleP.ToString("0");
                }
                else
                {
                    txtMiddleYAxis.Text = "0";
                }
                if (!double.IsNaN(maxP))
                {
                    txtMaxYAxis.Text = maxP.ToString("0");
                }
                else
                {
                    txtMaxYAxis.Text = "0";
                }
                if (!double.IsNaN(minP))
                {
                    txtMinYAxis.Text = minP.ToString("0");
                }
                else
                {
                    txtMinYAxis.Text = "0";
                }
                txtMiddleAxis.Visibility = Visibility.Visible;
                txtOneAxis.Visibility = Visibility.Hidden;
                txtTwoAxis.Visibility = Visibility.Hidden;
                txtMinAxis.Visibility = Visibility.Hidden;
                txtThreeAxis.Visibility = Visibility.Hidden;
                txtFourAxis.Visibility = Visibility.Hidden;
                CodeName.Visibility = Visibility.Hidden;
                big.Visibility = Visibility.Hidden;
                small.Visibility = Visibility.Hidden;

                return;
            }
            


            // These assignments repeat the ones above without the NaN checks, so on the price path
            // a NaN value is printed as the text produced by double.ToString.
            txtMaxAxis.Text = max.ToString(formater);
            txtMinAxis.Text = min.ToString(formater);
            txtMiddleAxis.Text = middle.ToString(formater);
            txtOneAxis.Text = one.ToString(formater);
            txtTwoAxis.Text = two.ToString(formater);
            txtThreeAxis.Text = three.ToString(formater);
            txtFourAxis.Text = four.ToString(formater);
            CodeName.Text = CurrentCodeInfo.Name;

            txtMiddleAxis.Visibility = Visibility.Visible;
            txtMinAxis.Visibility = Visibility.Visible;
            txtMaxYAxis.Visibility = Visibility.Hidden;
            txtMinYAxis.Visibility = Visibility.Hidden;
            txtMiddleYAxis.Visibility = Visibility.Hidden;
            big.Visibility = Visibility.Visible;
            small.Visibility=Visibility.Visible;
            CodeName.Visibility = Visibility.Visible;
            // When every visible bar spans a single price, the four intermediate ticks would all
            // equal min, so they are hidden.
            if (max == min)
            {
                txtOneAxis.Visibility = Visibility.Hidden;
                txtTwoAxis.Visibility = Visibility.Hidden;
                txtThreeAxis.Visibility = Visibility.Hidden;
                txtFourAxis.Visibility = Visibility.Hidden;
            }
            else
            {
                txtOneAxis.Visibility = Visibility.Visible;
                txtTwoAxis.Visibility = Visibility.Visible;
                txtThreeAxis.Visibility = Visibility.Visible;
                txtFourAxis.Visibility = Visibility.Visible;
            }
            
        }

        /// <summary>
        /// Fills the side panel for the record at CurrentIndex in the full data list. An index
        /// outside the list hides every label and value. The CZCE branch measures change against
        /// the previous settlement and colors each price by it, while other markets measure change
        /// against the previous close and show traded money.
        /// </summary>
        public void RefreshRightInfoArea()
        {
            if (CurrentCodeInfo == null)
            {
                return;
            }
            string formater = ComputeFluct();
           
            if (graphType == GraphCP.GRAPH_TYPE.CANDLE_STICK)
            {
                List<Kline.DataStruct.StockData> dataList = this.DataPool.GetData(CurrentCodeInfo);
                if (CurrentIndex < 0 || CurrentIndex >= dataList.Count)
                {
                    txtDateContent.Visibility=Visibility.Hidden;
                    txtOpenContent.Visibility=Visibility.Hidden;
                    txtMaxContent.Visibility=Visibility.Hidden;
                    txtMinContent.Visibility=Visibility.Hidden;
                    txtCloseContent.Visibility=Visibility.Hidden;
                    txtTag1Content.Visibility=Visibility.Hidden;
                    txtTag2Content.Visibility=Visibility.Hidden;
                    txtRiseRatioContent.Visibility=Visibility.Hidden;
                    txtVolumnContent.Visibility=Visibility.Hidden;
                    txtsettlementContent.Visibility=Visibility.Hidden;

                    txtDate.Visibility = Visibility.Hidden;
                    txtOpen.Visibility = Visibility.Hidden;
                    txtMax.Visibility = Visibility.Hidden;
                    txtMin.Visibility = Visibility.Hidden;
                    txtClose.Visibility = Visibility.Hidden;
                    txtTag1.Visibility = Visibility.Hidden;
                    txtTag2.Visibility = Visibility.Hidden;
                    txtRiseRatio.Visibility = Visibility.Hidden;
                    txtVolumn.Visibility = Visibility.Hidden;
                    txtsettlement.Visibility = Visibility.Hidden;
                }
                else
                {
                    txtDateContent.Visibility = Visibility.Visible;
                    txtOpenContent.Visibility = Visibility.Visible;
                    txtMaxContent.Visibility = Visibility.Visible;
                    txtMinContent.Visibility = Visibility.Visible;
                    txtCloseContent.Visibility = Visibility.Visible;
                    txtTag1Content.Visibility = Visibility.Visible;
                    txtTag2Content.Visibility = Visibility.Visible;
                    txtRiseRatioContent.Visibility = Visibility.Visible;
                    txtVolumnContent.Visibility = Visibility.Visible;
                    txtsettlementContent.Visibility = Visibility.Visible;

                    txtDate.Visibility = Visibility.Visible;
                    txtOpen.Visibility = Visibility.Visible;
                    txtMax.Visibility = Visibility.Visible;
                    txtMin.Visibility = Visibility.Visible;
                    txtClose.Visibility = Visibility.Visible;
                    txtTag1.Visibility = Visibility.Visible;
                    txtTag2.Visibility = Visibility.Visible;
                    txtRiseRatio.Visibility = Visibility.Visible;
                    txtVolumn.Visibility = Visibility.Visible;
                    txtsettlement.Visibility = Visibility.Visible;

                    Kline.DataStruct.StockData data = dataList[CurrentIndex];
                    txtsettlementContent.Text = (data.LastSettlement.ToString(formater));
                    txtDateContent.Text = data.Time.ToString("yyyy/MM/dd");
                    txtOpenContent.Text = data.Open.ToString(formater);
                    txtMaxContent.Text = data.MaxPrice.ToString(formater);
                    txtMinContent.Text = data.MinPrice.ToString(formater);
                    txtCloseContent.Text = data.Close.ToString(formater);
                    Brush greenBrush = new SolidColorBrush(green);
                    Brush redBrush = new SolidColorBrush(Colors.Red);

                    // Default foreground for every price field; the CZCE branch below overrides it
                    // only when a positive previous settlement exists.
                    Brush newColorBrush = new SolidColorBrush(fenshiCodeColor);
                    txtOpenContent.Foreground = newColorBrush;
                    txtMaxContent.Foreground = newColorBrush;
                    txtMinContent.Foreground = newColorBrush;
                    txtCloseContent.Foreground = newColorBrush;
                    txtRiseRatioContent.Foreground = newColorBrush;
                    double fluct = double.NaN;
                    // Percent change against the previous settlement. For example, LastSettlement
                    // 5000 and Close 5100 give 100 * 100 / 5000 = 2.00%. A non-positive settlement
                    // leaves fluct at NaN, which later shows "---".
                    if (CurrentCodeInfo.UpperMarket != null && CurrentCodeInfo.UpperMarket.MarketType == MARKET_TYPE.CZCE)
                    {
                        if (data.LastSettlement > 0)
                        {
                            fluct = 100 * (data.Close - data.LastSettlement) / data.LastSettlement;
                            // Each price is green when below the previous settlement and red
                            // otherwise, so a price equal to the settlement is red.
                            if (data.Open < data.LastSettlement)
                            {
                                txtOpenContent.Foreground = greenBrush;
                            }
                            else
                            {
                                txtOpenContent.Foreground = redBrush;
                            }

                            if (data.MaxPrice < data.LastSettlement)
                            {
                                txtMaxContent.Foreground = greenBrush;
                            }
                            else
                            {
                                txtMaxContent.Foreground = redBrush;
                            }

                            if (data.MinPrice < data.LastSettlement)
                            {
                                txtMinContent.Foreground = greenBrush;
                            }
                            else
                            {
                                txtMinContent.Foreground = redBrush;
                            }

                            if (data.Close < data.LastSettlement)
                            {
                                txtCloseContent.Foreground = greenBrush;
                            }
                            else
                            {
                                txtCloseContent.Foreground = redBrush;
                            }

                            // The change field is colored by the day's Settlement compared with
                            // LastSettlement, not by Close, so its color can differ from that of
                            // the close value.
                            if (data.Settlement < data.LastSettlement)
                            {
                                txtRiseRatioContent.Foreground = greenBrush;
                            }
                            else
                            {
                                txtRiseRatioContent.Foreground = redBrush;
                            }
                        }
                        txtTag1.Text = "持仓";
                        txtTag1Content.Text = data.PostionCnt.ToString();
                        // Collapsed rather than hidden, so row 8 takes no space and the settlement
                        // row moves up.
                        txtTag2.Visibility = System.Windows.Visibility.Collapsed;
                        txtTag2Content.Visibility = System.Windows.Visibility.Collapsed;
                    }
                    else
                    {
                        // Outside CZCE the change is measured against the previous close; a
                        // non-positive LastClose leaves it at NaN.
                        if (data.LastClose > 0)
                        {
                            fluct = 100 * (data.Close - data.LastClose) / data.LastClose;
                        }
                        txtTag1.Text = "金额";
                        // Truncates TotalMoney to whole units before printing.
                        txtTag1Content.Text = ((long)data.TotalMoney).ToString();
                        txtTag2.Visibility = System.Windows.Visibility.Visible;
                        txtTag2Content.Visibility = System.Windows.Visibility.Visible;
                        txtTag2.Text = "换手";
                        txtTag2Content.Text = "-";
                    }
                    if (double.IsNaN(fluct))
                    {
                        txtRiseRatioContent.Text = "---";
                    }
                    else
                    {
                        txtRiseRatioContent.Text = fluct.ToString("0.00") + "%";
                    }
                    txtVolumnContent.Text = data.Total.ToString();
                }
            }
           
        }

        /// <summary>
        /// Moves the crosshair to the mouse, clamped to the span of visible bars and the image
        /// height, then shows the value at the crosshair height and refreshes the time label and
        /// both info areas. As an example, with an image width of 600, BarTotalWidth 8,
        /// SingleBarWidth 6 and a candle count of 75, x is clamped between 600 - 74 * 8 - 6 = 2 and
        /// 600 - 4 + 2 = 598.
        /// </summary>
        public void MyMouseMove(System.Windows.Input.MouseEventArgs e)
        {
            System.Windows.Point mousePos = e.MouseDevice.GetPosition(realCandleImage);


            double maxX = realCandleImage.ActualWidth - Param.BarTotalWidth / 2.0 + 2.0;
            double maxY = realCandleImage.ActualHeight;
            double minY = 0;

            int maxCandleCount = Param.GetMaxCandleCount(realCandleImage.ActualWidth);
            // The left edge of the oldest visible bar, found by stepping candleCount - 1 bar
            // pitches back from the right edge and then one bar width more.
            double minX = realCandleImage.ActualWidth - (maxCandleCount - 1) * Param.BarTotalWidth - Param.SingleBarWidth;

            if (mousePos.X >= maxX)
            {
                verAxisLine.X1 = maxX;
                verAxisLine.X2 = maxX;
            }
            else if (mousePos.X <= minX)
            {
                verAxisLine.X1 = minX;
                verAxisLine.X2 = minX;
            }
            else
            {
                verAxisLine.X1 = mousePos.X;
                verAxisLine.X2 = mousePos.X;
            }

            if (mousePos.Y >= maxY) 
            {
                horAxisLine.Y1 = maxY;
                horAxisLine.Y2 = maxY;
            }
            else if (mousePos.Y <= minY) 
            {
                horAxisLine.Y1 = minY;
                horAxisLine.Y2 = minY;
            }
            else 
            {
                horAxisLine.Y1 = mousePos.Y;
                horAxisLine.Y2 = mousePos.Y;
            }
            string formater;
            if (graphType == GraphCP.GRAPH_TYPE.CANDLE_STICK)
            {
                formater = ComputeFluct();
                // Places the label 10 px below the horizontal crosshair line in a 50 by 20 box.
                txtLable.Arrange(new Rect(0, horAxisLine.Y1+10, 50, 20));
                if (double.IsNaN(max) || double.IsNaN(min))
                {
                    txtLable.Text = "0";
                    txtLable.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                }
                else
                {

                    // Maps Y linearly onto the price range, with the bottom edge at min and the
                    // top at max. For example, max 110, min 100, height 200 and Y 50 give 10 / 200
                    // * 150 + 100 = 107.5.
                    txtLable.Text = (((max - min) / realCandleGrid.ActualHeight * (realCandleGrid.ActualHeight - horAxisLine.Y1)) + min).ToString(formater);
                }
                txtLable.Visibility = Visibility.Visible;
            }
            else if (graphType == GraphCP.GRAPH_TYPE.VOLUMN)
            {
                txtLable1.Arrange(new Rect(0, horAxisLine.Y1 + 10, 50, 20));
                if (double.IsNaN(maxV) || double.IsNaN(minV))
                {
                    txtLable1.Text = "0";
                    txtLable1.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                }
                else
                {
                    // The same linear mapping over the volume range; negative results are clamped
                    // to 0 before display.
                    double middle = (maxV - minV) / realCandleGrid.ActualHeight * (realCandleGrid.ActualHeight - horAxisLine.Y1) + minV;
                    if (middle < 0)
                    {
                        middle = 0;
                    }
                    txtLable1.Text = middle.ToString("0");
                }
                txtLable1.Visibility = Visibility.Visible;

                // The position readout uses the position range and sits 8 px further right than
                // the volume readout, in the right-hand axis column.
                txtLable2.Arrange(new Rect(8, horAxisLine.Y1 + 10, 50, 20));
                if (double.IsNaN(maxP) || double.IsNaN(minP))
                {
                    txtLable2.Text = "0";
                    txtLable2.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                }
                else
                {
                    double middle = (maxP - minP) / realCandleGrid.ActualHeight * (realCandleGrid.ActualHeight - horAxisLine.Y1) + minP;
                    if (middle < 0)
                    {
                        middle = 0;
                    }
                    txtLable2.Text = middle.ToString("0");
                }
                txtLable2.Visibility = Visibility.Visible;
            }

            // At the very top or bottom edge, after truncation to int, the readouts are hidden in
            // every mode.
            if ((int)horAxisLine.Y1 >= (int)realCandleGrid.ActualHeight || (int)horAxisLine.Y1 <= 0)
            {
                txtLable.Visibility = Visibility.Hidden;
                txtLable1.Visibility = Visibility.Hidden;
                txtLable2.Visibility = Visibility.Hidden;
            }

            // The holder positions its date label from the crosshair x, so this call must follow
            // the clamping above.
            holder.RefreshTimeLabel(verAxisLine.X1);

            RefreshLeftInfoArea();
            RefreshRightInfoArea();
        }

        /// <summary>
        /// Moves the vertical crosshair onto the bar at CurrentIndex. Its x is the right edge minus
        /// one bar pitch per position from RightStartIndex, minus half a bar width. For example,
        /// width 600, CurrentIndex 12, RightStartIndex 10, pitch 8 and bar width 6 give 600 - 16 -
        /// 3 = 581, which is 1 px right of the bar centre DrawCandleToBitmap uses because of its
        /// extra -1.
        /// </summary>
        public void RefreshCurrentIndex(bool needRefreshRightArea)
        {
            double newX1 = realCandleImage.ActualWidth - (CurrentIndex - Param.RightStartIndex) * Param.BarTotalWidth;
            newX1 -= Param.SingleBarWidth / 2;
            verAxisLine.X1 = newX1;
            verAxisLine.X2 = newX1;
            // True refreshes only the text panels; false redraws the whole pane, and the
            // candlestick and volume redraws refresh the panels themselves when they finish.
            if (needRefreshRightArea == true)
            {
                RefreshLeftInfoArea();
                RefreshRightInfoArea();
            }
            else
            {
                RefreshGraph();
            }
            
            holder.RefreshTimeLabel(verAxisLine.X1);
        }
        #region drawing candle stick graph
        /// <summary>
        /// Redraws the candlestick pane. It copies the visible window into toSortList, finds the
        /// highest high and lowest low to set the six-band scale, and then, on the application
        /// dispatcher, clears the bitmap, draws the grid, the month separators and each candle, and
        /// refreshes both info areas and the holder's time panel. It returns early with no bitmap,
        /// code, Param, visible slot or data.
        /// </summary>
        void RefreshCandleStick()
        {
            if (writeableBitmap == null)
            {
                return;
            }
            if (CurrentCodeInfo == null)
            {
                return;
            }
            List<DataStruct.StockData> dataList = this.DataPool.GetData(CurrentCodeInfo);
            if (Param == null)
            {
                return;
            }
            int candleCount = Param.GetMaxCandleCount(realCandleImage.ActualWidth);
            if (candleCount == 0)
            {
                return;
            }
            if (dataList.Count == 0)
            {
                return;
            }
           

            int rightStartIndex = Param.RightStartIndex;

            max = double.NaN;
            min = double.NaN;
   
            if (toSortList == null)
            {
                toSortList = new List<DataStruct.StockData>();
            }
            toSortList.Clear();
            // The window runs from RightStartIndex for at most candleCount records and stops at
            // the end of the list.
            for (int i = rightStartIndex; i < rightStartIndex + candleCount && i < dataList.Count; i++)
            {
                DataStruct.StockData candle = dataList[i];
                toSortList.Add(candle);
            }

            // Separate copies are sorted so toSortList keeps the data order that the drawing loops
            // rely on.
            List<DataStruct.StockData> byMax = new List<DataStruct.StockData>();
            List<DataStruct.StockData> byMin = new List<DataStruct.StockData>();
            byMax.AddRange(toSortList);
            byMin.AddRange(toSortList);
            byMax.Sort(CompareMax);
            byMin.Sort(CompareMin);
            max = byMax[0].MaxPrice;
            min = byMin[0].MinPrice;

            // Splits the range into six equal bands. For example, min 100 and max 112 give per 2,
            // so one 102, two 104, middle 106, three 108 and four 110.
            double per = (max - min) / 6.0;
            one = min + per;
            two = one + per;
            middle = min + per * 3.0;
            three = middle + per;
            four = three + per;



            if (Application.Current != null)
            {
                // Invoke runs the drawing synchronously on the application dispatcher thread,
                // which owns the bitmap and the text blocks.
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    // Creates the bitmap at the grid's current pixel size when none exists; a
                    // zero-sized grid has no bitmap to draw on, so the whole pass is skipped.
                    if (writeableBitmap == null)
                    {
                        if (realCandleGrid.ActualWidth > 0 && realCandleGrid.ActualHeight > 0)
                        {
                            writeableBitmap = BitmapFactory.New((int)realCandleGrid.ActualWidth, (int)realCandleGrid.ActualHeight);
                            realCandleImage.Source = writeableBitmap;
                        }
                        else
                        {
                            return;
                        }
                    }
                    // Lock opens the back buffer for direct pixel writes; Unlock after the try
                    // shows the result, whether drawing finished or threw.
                    writeableBitmap.Lock();

                    try
                    {
                        writeableBitmap.Clear();

                        double horHeight = (realCandleGrid.ActualHeight - 1) / 2;
                        writeableBitmap.DrawLine(0, (int)horHeight, (int)realCandleGrid.ActualWidth, (int)horHeight, gray);

                        // Band lines measured from the top: height4 at 1/6 sits at price four,
                        // height3 at 2/6 at three, height1 at 4/6 at two and height2 at 5/6 at
                        // one. Each tick label is placed 10 px below its line.
                        double height1 = realCandleGrid.ActualHeight / 6*4;
                        double height2 = realCandleGrid.ActualHeight / 6*5;
                        double height3 = realCandleGrid.ActualHeight / 6*2;
                        double height4 = realCandleGrid.ActualHeight / 6*1;


                        txtTwoAxis.Margin = new Thickness(0, (int)height1 + 10, 0, 0);
                        txtOneAxis.Margin = new Thickness(0, (int)height2 + 10, 0, 0);
                        txtThreeAxis.Margin = new Thickness(0, (int)height3 + 10, 0, 0);
                        txtFourAxis.Margin = new Thickness(0, (int)height4 + 10, 0, 0);
                        {
                            writeableBitmap.DrawLine(0, (int)height4, (int)realCandleGrid.ActualWidth, (int)height4, gray);
                            writeableBitmap.DrawLine(0, (int)height3, (int)realCandleGrid.ActualWidth, (int)height3, gray);
                            writeableBitmap.DrawLine(0, (int)height1, (int)realCandleGrid.ActualWidth, (int)height1, gray);
                            writeableBitmap.DrawLine(0, (int)height2, (int)realCandleGrid.ActualWidth, (int)height2, gray);
                            // For each i from 1 up to the window length minus one, compares
                            // records i and i - 1 of the visible window by year, then by month, and on
                            // a change draws a full-height gray line at width - i * BarTotalWidth.
                            for (int i = 1; i < toSortList.Count; i++)
                            {
                                double pWidth = Param.BarTotalWidth;

                                if (toSortList.Count > 1)
                                {
                                    if (toSortList[i].Time.Year != toSortList[i - 1].Time.Year)
                                    {
                                        writeableBitmap.DrawLine((int)(realCandleGrid.ActualWidth - i * pWidth), 0, (int)(realCandleGrid.ActualWidth - i * pWidth), (int)(realCandleGrid.ActualHeight - 1), gray);
                                    }
                                    else
                                    {
                                        if (toSortList[i].Time.Month != toSortList[i - 1].Time.Month)
                                        {
                                            writeableBitmap.DrawLine((int)(realCandleGrid.ActualWidth - i * pWidth), 0, (int)(realCandleGrid.ActualWidth - i * pWidth), (int)(realCandleGrid.ActualHeight - 1), gray);
                                        }
                                    }
                                }
                            }
                        }
                        {
                            // Suspends dispatcher processing while candles are written into the
                            // locked buffer; Dispose in the finally block resumes it even if a
                            // draw throws.
                            System.Windows.Threading.DispatcherProcessingDisabled disabled =
                                    Dispatcher.DisableProcessing();
                            try
                            {
                                for (int i = rightStartIndex; i < rightStartIndex + candleCount && i < dataList.Count; i++)
                                {
                                    DataStruct.StockData candle = dataList[i];

                                    // The offset from RightStartIndex is the bar's slot counted
                                    // from the right edge.
                                    DrawCandleToBitmap(candle, i - rightStartIndex, writeableBitmap);
                                }
                            }
                            finally
                            {
                                disabled.Dispose();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Util.Log("exception:" + ex.Message);
                        Util.Log(ex.StackTrace);
                    }
                    writeableBitmap.Unlock();
                    RefreshLeftInfoArea();
                    RefreshRightInfoArea();
                    holder.RefreshTimePanel();
                }));
            }
        }
        #endregion

        /// <summary>
        /// Pixel width to the right of the plotting area: the info column plus the plot grid's 1 px
        /// right margin.
        /// </summary>
        public double GetRightInfoColWidth()
        {
            return rightInfoCol.ActualWidth + realCandleGrid.Margin.Right;
        }

        #region drawing candle stick graph
        /// <summary>
        /// Draws one candle in slot index, counted from the right, using the max and min set by
        /// RefreshCandleStick, which must run first. pixelsPerUnit is pixels per price unit, so for
        /// a height of 201, max 112 and min 100 it is 200 / 12 ≈ 16.67. With open 104 and close 108
        /// the body spans from y ≈ 66.7 to y ≈ 133.3, and the candle is an outlined rising one.
        /// </summary>
        void DrawCandleToBitmap(DataStruct.StockData d, int index, WriteableBitmap bitmap)
        {
            double horMaxHeight;

            horMaxHeight = realCandleGrid.ActualHeight - 1;


            double pixelsPerUnit = horMaxHeight / (max - min);

            // Slot 0 starts SingleBarWidth + 1 px left of the right edge, and each further slot
            // moves one BarTotalWidth to the left.
            double widthStart = realCandleImage.ActualWidth - Param.BarTotalWidth * index - Param.SingleBarWidth - 1;
            double widthEnd = widthStart + Param.SingleBarWidth;

            // Y of the high (top of the upper wick) and of the low (bottom of the lower wick),
            // measured down from the top, where y 0 is price max.
            double candleMaxHeight = (max - d.MaxPrice) * pixelsPerUnit;
            double candleMinHeight = horMaxHeight - (d.MinPrice - min) * pixelsPerUnit;

            double candleTopHeight = (max - d.Close) * pixelsPerUnit;
            double candleBottomHeight = (max - d.Open) * pixelsPerUnit;

            // The body's top is whichever of open and close is the higher price, that is, the
            // smaller y.
            double beginHeight = candleTopHeight < candleBottomHeight ? candleTopHeight : candleBottomHeight;
            double endHeight = candleTopHeight > candleBottomHeight ? candleTopHeight : candleBottomHeight;

            double middle = widthStart + (widthEnd - widthStart) / 2;

            Color border = downColor;
            // A flat window has no price range, so the body's top and bottom are forced to y 0.
            if (max == min)
            {
                beginHeight = 0;
                endHeight = 0;
            }
            // A falling day (open above close) is a filled body in downColor; any other day,
            // including open equal to close, is an outline in upColor.
            if (d.Open > d.Close)
            {
                bitmap.FillRectangle((int)widthStart, (int)beginHeight, (int)widthEnd, (int)endHeight, downColor);
                border = downColor;
            }
            else
            {
                bitmap.DrawRectangle((int)widthStart, (int)beginHeight, (int)widthEnd, (int)endHeight, upColor);
                border = upColor;
            }
            // Wicks are zero-width rectangles at the bar centre: the upper one from the high to
            // the body top, the lower one from the body bottom to the low.
            bitmap.DrawRectangle((int)middle, (int)candleMaxHeight, (int)middle, (int)beginHeight, border);
            bitmap.DrawRectangle((int)middle, (int)endHeight, (int)middle, (int)candleMinHeight, border);
        }
        #endregion



        /// <summary>
        /// Reloads the five colors from application resources by converting each resource's string
        /// form, then redraws the pane for its type. If a lookup or conversion throws, the error is
        /// logged and the colors not yet reached keep their earlier values.
        /// </summary>
        public void RefreshGraph()
        {
            try
            {
                Object s = Application.Current.FindResource("KlineDownColor");
                downColor = (Color)ColorConverter.ConvertFromString(s.ToString());
                Object up = Application.Current.FindResource("KlineUpColor");
                upColor = (Color)ColorConverter.ConvertFromString(up.ToString());
                Object others = Application.Current.FindResource("fenshiGraphBorderBrush");
                gray = (Color)ColorConverter.ConvertFromString(others.ToString());
                Object cRed = Application.Current.FindResource("KlinePositionBrush");
                red = (Color)ColorConverter.ConvertFromString(cRed.ToString());
                Object cFenshiCodeColor = Application.Current.FindResource("foregroundColor");
                fenshiCodeColor = (Color)ColorConverter.ConvertFromString(cFenshiCodeColor.ToString());
            }
            catch (Exception ex)
            {
                Util.Log("exception:" + ex.Message);
            }
            if (graphType == GraphCP.GRAPH_TYPE.CANDLE_STICK)
            {
                RefreshCandleStick();
            }
            else if (graphType == GraphCP.GRAPH_TYPE.VOLUMN)
            {
                RefreshVolumnBar();
            }

        }

        #region drawing volumn graph
        /// <summary>
        /// Redraws the volume pane. It copies the visible window, takes the largest volume as maxV
        /// with minV 0, and takes the position range from the largest and smallest PostionCnt.
        /// Then, on the application dispatcher, it draws the frame, the mid line, the month
        /// separators, the bars and a red position line, and refreshes both info areas. Guard
        /// returns match RefreshCandleStick.
        /// </summary>
        void RefreshVolumnBar()
        {
            if (writeableBitmap == null)
            {
                return;
            }
            if (CurrentCodeInfo == null)
            {
                return;
            }
            List<DataStruct.StockData> dataList = this.DataPool.GetData(CurrentCodeInfo);

            if (Param == null)
            {
                return;
            }
            int candleCount = Param.GetMaxCandleCount(realCandleImage.ActualWidth);
            if (candleCount == 0)
            {
                return;
            }
            if (dataList.Count == 0)
            {
                return;
            }
            int rightStartIndex = Param.RightStartIndex;

            maxV = double.NaN;
            minV = double.NaN;
            if (toSortList == null)
            {
                toSortList = new List<DataStruct.StockData>();
            }
            toSortList.Clear();
            for (int i = rightStartIndex; i < rightStartIndex + candleCount && i < dataList.Count; i++)
            {
                DataStruct.StockData candle = dataList[i];
                toSortList.Add(candle);
            }

            List<DataStruct.StockData> byVolumn = new List<DataStruct.StockData>();
            byVolumn.AddRange(toSortList);
            byVolumn.Sort(CompareByVolumn);

            maxV = byVolumn[0].Total;
            minV = 0;
            // For example, a tallest bar of 5000 gives a middle label of 2500.
            middleV = (maxV+minV)/2;
            double positionStep = double.NaN;
            List<DataStruct.StockData> byPosition = new List<DataStruct.StockData>();
            byPosition.AddRange(toSortList);
            byPosition.Sort(CompareByPosition);

            maxP = byPosition[0].PostionCnt;
         

            minP = byPosition[byPosition.Count -1].PostionCnt;
            // A top position count of 0, or one equal to the lowest, sets the vertical step to 0,
            // so every position point lies on the bottom row.
            if (maxP==0 || maxP==minP)
            {
                positionStep = 0;
            }
            else
            {
                 // Pixels per position unit; maxP 1200, minP 1000 and a height of 201 give 200 /
                 // 200 = 1 px per contract.
                 positionStep = (realCandleGrid.ActualHeight - 1) / (maxP - minP);
            }
           
            middleP = (maxP + minP) / 2;

            if (Application.Current != null)
            {
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {

                    if (writeableBitmap == null)
                    {
                        if (realCandleGrid.ActualWidth > 0 && realCandleGrid.ActualHeight > 0)
                        {
                            writeableBitmap = BitmapFactory.New((int)realCandleGrid.ActualWidth, (int)realCandleGrid.ActualHeight);
                            realCandleImage.Source = writeableBitmap;
                        }
                        else
                        {
                            return;
                        }
                    }
                    writeableBitmap.Lock();

                    try
                    {

                        writeableBitmap.Clear();

                       
                        
                        // A full gray frame and a horizontal line at half height; the volume pane
                        // has no other band lines.
                        writeableBitmap.DrawRectangle(0, 0,(int)realCandleGrid.ActualWidth, (int)realCandleGrid.ActualHeight, gray);
                        writeableBitmap.DrawLine(0, (int)(realCandleGrid.ActualHeight / 2), (int)realCandleGrid.ActualWidth, (int)(realCandleGrid.ActualHeight / 2), gray);                   

                        System.Windows.Point lastPoints;
                        lastPoints = new System.Windows.Point();

                        // Same year and month separator rule as the candlestick pane, with lines
                        // running to the full grid height.
                        for (int i = 1; i < toSortList.Count; i++)
                        {
                            double pWidth = Param.BarTotalWidth;
                          

                            if (toSortList.Count > 1)
                            {
                                if (toSortList[i].Time.Year != toSortList[i-1].Time.Year)
                                {
                                    writeableBitmap.DrawLine((int)(realCandleGrid.ActualWidth - i * pWidth), 0, (int)(realCandleGrid.ActualWidth - i * pWidth), (int)(realCandleGrid.ActualHeight), gray);
                                }
                                else
                                {
                                    if (toSortList[i].Time.Month != toSortList[i - 1].Time.Month)
                                    {
                                        writeableBitmap.DrawLine((int)(realCandleGrid.ActualWidth - i * pWidth), 0, (int)(realCandleGrid.ActualWidth - i * pWidth), (int)(realCandleGrid.ActualHeight), gray);
                                    }
                                }
                            }
                        }
                        {
                            System.Windows.Threading.DispatcherProcessingDisabled disabled =
                                    Dispatcher.DisableProcessing();
                            try
                            {
                                // Each record draws its bar at slot i - RightStartIndex and adds a
                                // point to the position line at that bar's left edge.
                                for (int i = 0; i < rightStartIndex + candleCount && i < dataList.Count; i++)
                                {
                                    BrarozaCommon.Util.Log("rightStarIndex=" + rightStartIndex);
                                    DataStruct.StockData candle = dataList[i];

                                    DrawVolumnBarToBitmap(candle, i - rightStartIndex, writeableBitmap);

                                    System.Windows.Point newPoints = new System.Windows.Point();


                                    newPoints.X = realCandleImage.ActualWidth - Param.BarTotalWidth * (i - rightStartIndex) - Param.SingleBarWidth - 1;
                                    // The point's Y rises from one pixel above the bottom in
                                    // proportion to the count's distance above minP.
                                    newPoints.Y = realCandleGrid.ActualHeight - (candle.PostionCnt-minP)*positionStep - 1;

                                    // The point for record 0 is marked with a small circle; every
                                    // later point is joined to the previous one by a red DDA line.
                                    if (i == 0)
                                    {
                                        writeableBitmap.DrawEllipseCentered((int)newPoints.X, (int)newPoints.Y, 1, 1, red);
                                    }
                                    else
                                    {
                                        writeableBitmap.DrawLineDDA((int)lastPoints.X, (int)lastPoints.Y, (int)newPoints.X, (int)newPoints.Y, red);
                                    }
                                    lastPoints = newPoints; 
                                }
                            }          
                            finally
                            {
                                disabled.Dispose();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Util.Log("exception:" + ex.Message);
                        Util.Log(ex.StackTrace);
                    }
                    writeableBitmap.Unlock();
                    RefreshLeftInfoArea();
                    RefreshRightInfoArea();
                }));
            }
        }

        /// <summary>
        /// Draws one volume bar in slot index from the bottom of the image up to a height
        /// proportional to Total. For example, an image height of 200, maxV 5000 and Total 2500
        /// give pixelsPerUnit 0.04 and a 100 px bar from y 100 to 200. Falling days are filled in downColor
        /// and others are outlined in upColor.
        /// </summary>
        void DrawVolumnBarToBitmap(DataStruct.StockData d, int index, WriteableBitmap bitmap)
        {
            double horMaxHeight;

            horMaxHeight = realCandleImage.ActualHeight;

            double pixelsPerUnit = horMaxHeight / (maxV - minV);

            double value = pixelsPerUnit * (d.Total - minV);

            double widthStart = realCandleImage.ActualWidth - Param.BarTotalWidth * index - Param.SingleBarWidth - 1;
            double widthEnd = widthStart + Param.SingleBarWidth;

            double topLeftY = realCandleImage.ActualHeight - value;
            double bottomRightY = realCandleImage.ActualHeight;

            Color border = downColor;
            if (d.Open > d.Close)
            {
                border =downColor;
                bitmap.FillRectangle((int)widthStart, (int)topLeftY, (int)widthEnd, (int)bottomRightY, border);
            }
            else
            {
                border =upColor;
                bitmap.DrawRectangle((int)widthStart, (int)topLeftY, (int)widthEnd, (int)bottomRightY, border);
            }            
        }
        #endregion


        #region Event handler
      
       

        /// <summary>
        /// Each resize replaces the bitmap with one matching the new grid size and then redraws, so
        /// the pane always draws at 1:1 pixel scale.
        /// </summary>
        private void Image_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (realCandleGrid.ActualWidth > 0 && realCandleGrid.ActualHeight > 0)
            {
                writeableBitmap = BitmapFactory.New((int)realCandleGrid.ActualWidth, (int)realCandleGrid.ActualHeight);
                realCandleImage.Source = writeableBitmap;
            }
            RefreshGraph();
        }

        /// <summary>
        /// Creates the first bitmap only if none exists yet and the grid is at least 1 px in each
        /// direction, then draws the pane.
        /// </summary>
        private void realCandleImage_Loaded(object sender, RoutedEventArgs e)
        {
            if (writeableBitmap == null)
            {
                if ((int)realCandleGrid.ActualWidth > 0 && (int)realCandleGrid.ActualHeight > 0)
                {
                    writeableBitmap = BitmapFactory.New((int)realCandleGrid.ActualWidth, (int)realCandleGrid.ActualHeight);
                    realCandleImage.Source = writeableBitmap;
                }
            }
            RefreshGraph();
        }
        #endregion


        /// <summary>
        /// Hides the three crosshair readouts and the holder's time label; the crosshair lines stay
        /// where they were.
        /// </summary>
        protected override void OnMouseLeave(System.Windows.Input.MouseEventArgs e)
        {
            txtLable.Visibility = Visibility.Hidden;
            txtLable1.Visibility = Visibility.Hidden;
            txtLable2.Visibility = Visibility.Hidden;
            holder.TimeLabel.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Widens bars by 1 px up to 20 px, has the holder redraw every graph, then lets Param
        /// apply the new width. At 20 px a click leaves the width unchanged but still redraws.
        /// </summary>
        private void big_Click(object sender, RoutedEventArgs e)
        {
            if (big.IsEnabled == false)
            {
                return;
            }
            if (Param.SingleBarWidth < 20)
            {
                Param.SingleBarWidth += 1;
            }       
            holder.RefreshAllGraphs();
            if(Param==null)
            {
                return;
            }
            Param.ModifyBarWidth();
        }

        /// <summary>
        /// Narrows bars by 1 px down to 4 px, with the same redraw order as big_Click.
        /// </summary>
        private void small_Click(object sender, RoutedEventArgs e)
        {
            if (small.IsEnabled == false)
            {
                return;
            }
            if (Param.SingleBarWidth > 4)
            {
                Param.SingleBarWidth -= 1;
            }
            holder.RefreshAllGraphs();
            if (Param == null)
            {
                return;
            }
            Param.ModifyBarWidth();
        }

        /// <summary>
        /// Wipes the bitmap, logging any failure. When the holder has a current code, it also shows
        /// that code's name and sets every scale value and its label to 0, so a later left-area
        /// refresh prints zeros instead of NaN placeholders.
        /// </summary>
        public void Clear()
        {
            if (writeableBitmap != null)
            {
                try
                {
                    writeableBitmap.Lock();
                    writeableBitmap.Clear();
                    writeableBitmap.Unlock();
                }
                catch (Exception ex)
                {
                    Util.Log("exception:"+ex.Message);
                    Util.Log(ex.StackTrace);
                }
            }
            if (holder.CurrentCodeInfo != null)
            {
                CodeName.Text = holder.CurrentCodeInfo.Name;
                max = min = middle = maxV = minV = middleV = maxP = minP = middleP = one = two = three = four = 0;
                txtOneAxis.Text = "0";
                txtTwoAxis.Text = "0";
                txtThreeAxis.Text = "0";
                txtFourAxis.Text = "0";
           
                txtMaxAxis.Text = "0";
                txtMinAxis.Text = "0";
                txtMiddleAxis.Text = "0";
                txtMiddleYAxis.Text = "0";
                txtMaxYAxis.Text = "0";
                txtMinYAxis.Text = "0";
            }

        }
    }
}
