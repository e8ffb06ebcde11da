/*
 * Lays out a candlestick pane, an optional volume pane and any indicator panes in one grid, fills
 * them from a DataPool, and draws month ticks and labels on the time strip below. SetCodeInfo
 * clears the panes and asks the pool for data, and OnGotData redraws them. All panes and the time
 * strip read one shared GraphParam: RightStartIndex picks the list index drawn at the right edge,
 * and bar width and gap decide how many bars fit. Mouse moves set currentIndex from the pointer,
 * while arrow keys step it and shift RightStartIndex when it leaves the visible window. The file
 * also holds five one-way converters that turn a value into a double or a dash.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using plc;
using Kline.DataStruct;
using System.Xml;
using BrarozaCommon;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;

namespace Kline
{
    /// <summary>
    /// NewKLine.xaml 的交互逻辑
    /// </summary>
    public partial class NewKLine : PluginUC
    {
        /// <summary>
        /// Pool of month labels for the time strip; RefreshTimePanel reuses them by position and
        /// creates a new one only when a pass needs more than the pool holds.
        /// </summary>
        List<TextBlock> timeTextBlockList = new List<TextBlock>();

        private DataPool dataPool;
        public DataPool DataPool
        {
            get { return dataPool; }
            set { dataPool = value; }
        }
        private GraphParam graphParam;

        public GraphParam GraphParam
        {
            get { return graphParam; }
        }

        private CodeInfo currentCodeInfo;
        public CodeInfo CurrentCodeInfo
        {
            get { return currentCodeInfo; }
            set { currentCodeInfo = value; }
        }

        private GraphCP candleStickGraph;//蜡烛图
        private GraphCP volumnBarGraph;  //成交量柱状图
        private List<GraphCP> otherTechGraphList;//指标图list集合
        List<GraphCP> oldTechGraphList;

        private bool bShowVolumnBar;     //是否显示成交量柱状图
        /// <summary>
        /// Bitmap behind timeGridImage; it is replaced on each non-zero resize of the time strip
        /// and cleared at the start of each time-strip redraw.
        /// </summary>
        private WriteableBitmap timeImageWritableBitmap;

        /// <summary>
        /// Set once ArrangeGraph has built the rows; PluginUC_Loaded rebuilds while it is false or
        /// while the first row has zero weight.
        /// </summary>
        private bool isArranged;
        /// <summary>
        /// Selected bar position passed to the panes through RefreshCurrentIndex and MyMouseMove;
        /// the shown code never lets it go below 0.
        /// </summary>
        protected int currentIndex;
        /// <summary>
        /// Number of bars for the shown instrument; -1 means not yet fetched, and RefreshTimePanel
        /// or MoveLeft fills it in.
        /// </summary>
        int totalCount = -1;
        public int CurrentIndex
        {
            get
            {
                return currentIndex;
            }
        }

        /// <summary>
        /// These two colors come from application resources; if the lookup fails they keep their
        /// default value.
        /// </summary>
        Color gray;
        Color timeColor;
        /// <summary>
        /// Crosshair toggle state: true means the axis lines are hidden, so the next double-click
        /// shows them.
        /// </summary>
        bool crosshairHidden = true;
        public NewKLine()
        {
            InitializeComponent();

            WindowTitle = "K线";

            this.dataPool = new DataPool(this);
            graphParam = new GraphParam();
            try
            {
                // Resource values are converted through their string form; a missing key or a
                // string that isn't a color throws, is logged, and leaves the colors unset.
                object v = System.Windows.Application.Current.FindResource("fenshiForegroundColor");
                this.timeColor = (Color)System.Windows.Media.ColorConverter.ConvertFromString(v.ToString());
                object v2 = System.Windows.Application.Current.FindResource("fenshiGraphBorderBrush");
                this.gray = (Color)System.Windows.Media.ColorConverter.ConvertFromString(v2.ToString());
            }
            catch (System.Exception ee)
            {
                Util.Log("exception:" + ee.Message);
            }

            // Nearest-neighbour scaling and aliased edges keep the one-pixel tick lines of the
            // time strip sharp instead of blurred.
            RenderOptions.SetBitmapScalingMode(timeGridImage, BitmapScalingMode.NearestNeighbor);
            RenderOptions.SetEdgeMode(timeGridImage, EdgeMode.Aliased);
            currentIndex = 0;
            isArranged = false;

            this.candleStickGraph = new GraphCP(this, GraphCP.GRAPH_TYPE.CANDLE_STICK);
            this.volumnBarGraph = new GraphCP(this, GraphCP.GRAPH_TYPE.VOLUMN);

            otherTechGraphList = new List<GraphCP>();
            oldTechGraphList = new List<GraphCP>();
            bShowVolumnBar = true;
        }

        private void PluginUC_Loaded(object sender, RoutedEventArgs e)
        {
            // The first test short-circuits, so RowDefinitions[0] is only read once ArrangeGraph
            // has created it; a first-row weight of 0 means ArrangeGraph ran before the grid had a
            // height, so it runs again now.
            if (!isArranged || this.mainKLineGrid.RowDefinitions[0].Height.Value == 0)
            {
                ArrangeGraph();
            }
            // Keyboard focus moves to the panel once it has loaded.
            Keyboard.Focus(this);
        }

        //根据蜡烛图和成交量柱状图布局
        private void ArrangeGraph()
        {
            if (candleStickGraph == null)
            {
                return;
            }

            // Rebuilds the grid from scratch: row 0 holds the candle pane, then each further pane
            // gets an Auto row with a one-pixel SplitterEx followed by a star row holding the
            // pane, so panes sit at rows 0, 2, 4 and so on.
            mainKLineGrid.Children.Clear();
            mainKLineGrid.ColumnDefinitions.Clear();
            mainKLineGrid.RowDefinitions.Clear();

            //放置Candle Stick Image
            Grid layOutGrid = mainKLineGrid;

            int gridIndex = 0;

            RowDefinition rowDefinition = new RowDefinition();

            layOutGrid.RowDefinitions.Add(rowDefinition);

            double actualHeight;
            // Star weights are scaled from the current height, and only their ratios matter; if
            // the height is still 0, every weight below becomes 0, which PluginUC_Loaded detects.
            actualHeight = layOutGrid.ActualHeight;


            this.candleStickGraph.VerticalAlignment = VerticalAlignment.Stretch;
            this.candleStickGraph.HorizontalAlignment = HorizontalAlignment.Stretch;

            this.candleStickGraph.SetValue(Grid.RowProperty, gridIndex);
            gridIndex++;

            layOutGrid.Children.Add(this.candleStickGraph);

            if (bShowVolumnBar)
            {
                rowDefinition = new RowDefinition();
                rowDefinition.Height = GridLength.Auto;
                layOutGrid.RowDefinitions.Add(rowDefinition);

                SplitterEx spliter;

                spliter = new SplitterEx();
                spliter.Height = 1;
                spliter.SetValue(Grid.RowProperty, gridIndex);
                spliter.ShowsPreview = true;
                spliter.VerticalAlignment = VerticalAlignment.Center;
                spliter.HorizontalAlignment = HorizontalAlignment.Stretch;

                layOutGrid.Children.Add(spliter);
                gridIndex++;

                rowDefinition = new RowDefinition();
                layOutGrid.RowDefinitions.Add(rowDefinition);

                this.volumnBarGraph.VerticalAlignment = VerticalAlignment.Stretch;
                this.volumnBarGraph.HorizontalAlignment = HorizontalAlignment.Stretch;

                this.volumnBarGraph.SetValue(Grid.RowProperty, gridIndex);
                layOutGrid.Children.Add(this.volumnBarGraph);
                gridIndex++;
            }

            // remain is the weight given to each indicator row; with volume and no indicators it
            // stays 100 and is never used.
            double remain = 100;
            if (bShowVolumnBar && otherTechGraphList.Count == 0)
            {
                //设置K线，成交量占比
                layOutGrid.RowDefinitions[0].Height = new GridLength(actualHeight * 2.0 / 3.0, GridUnitType.Star);
                layOutGrid.RowDefinitions[2].Height = new GridLength(actualHeight * 1.0 / 3.0, GridUnitType.Star);
            }
            else if (bShowVolumnBar && otherTechGraphList.Count > 0)
            {
                //设置K线，成交量占比
                layOutGrid.RowDefinitions[0].Height = new GridLength(actualHeight * 1.0 / 2.0, GridUnitType.Star);

                // With volume and n indicators, the candle gets half, and volume and each
                // indicator share the other half equally: for n = 2 each gets h/2/3 = h/6.
                remain = actualHeight * 1.0 / 2.0 / (1 + otherTechGraphList.Count);
                layOutGrid.RowDefinitions[2].Height = new GridLength(remain, GridUnitType.Star);

            }
            else if (!bShowVolumnBar && otherTechGraphList.Count == 0)
            {
                // With neither volume nor indicators, row 0 keeps its default 1* weight and fills
                // the grid.
                this.candleStickGraph.VerticalAlignment = VerticalAlignment.Stretch;
            }
            else
            {
                // Without volume but with n indicators, the candle takes two thirds and each
                // indicator gets h/3/n.
                layOutGrid.RowDefinitions[0].Height = new GridLength(actualHeight * 2.0 / 3.0, GridUnitType.Star);
                remain = actualHeight * 1.0 / 3.0 / (otherTechGraphList.Count);
            }

            //放置其他指标图
            for (int i = 0; i < otherTechGraphList.Count; i++)
            {
                GraphCP graph = otherTechGraphList[i];

                rowDefinition = new RowDefinition();
                rowDefinition.Height = GridLength.Auto;
                layOutGrid.RowDefinitions.Add(rowDefinition);

                SplitterEx spliter;

                spliter = new SplitterEx();
                spliter.Height = 1;
                spliter.SetValue(Grid.RowProperty, gridIndex);
                spliter.ShowsPreview = true;
                spliter.VerticalAlignment = VerticalAlignment.Center;
                spliter.HorizontalAlignment = HorizontalAlignment.Stretch;
                layOutGrid.Children.Add(spliter);
                gridIndex++;

                rowDefinition = new RowDefinition();
                layOutGrid.RowDefinitions.Add(rowDefinition);

                graph.VerticalAlignment = VerticalAlignment.Stretch;
                graph.HorizontalAlignment = HorizontalAlignment.Stretch;
                graph.SetValue(Grid.RowProperty, gridIndex);
                // Every indicator row gets the same weight, remain, from the branch above.
                rowDefinition.Height = new GridLength(remain, GridUnitType.Star);
                layOutGrid.Children.Add(graph);
                gridIndex++;
            }
            isArranged = true;
            // Forcing a layout pass gives the panes their final ActualWidth and ActualHeight
            // before RefreshGraphs draws into them.
            UpdateLayout();

            RefreshGraphs();
        }

        //每次查看新的K线图必须调用
        public void SetCodeInfo(CodeInfo newCodeInfo)
        {
            // A null instrument is ignored, and the current one stays shown.
            if (newCodeInfo == null)
            {
                return;
            }
            this.currentCodeInfo = newCodeInfo;

            // Panes are cleared before the request, so the previous instrument's bars don't stay
            // on screen while the new data is fetched.
            if (candleStickGraph != null)
            {
                candleStickGraph.Clear();
            }

            if (bShowVolumnBar && volumnBarGraph != null)
            {
                volumnBarGraph.Clear();
            }

            for (int i = 0; i < otherTechGraphList.Count; i++)
            {
                if (otherTechGraphList[i] != null)
                {
                    otherTechGraphList[i].Clear();
                }
            }

            this.dataPool.RequestDataFromServer(newCodeInfo);

            // Resetting RightStartIndex puts list index 0 at the right edge for the new
            // instrument.
            this.graphParam.RightStartIndex = 0;
        }

        public void OnGotData()
        {
            // Redraws every pane once data is available.
            RefreshGraphs();
        }

        //刷新k线与成交量柱状图
        private void RefreshGraphs()
        {
            // Unlike RefreshAllGraphs, each pane here is null-checked before it is redrawn.
            if (candleStickGraph != null)
            {
                this.candleStickGraph.RefreshGraph();
            }
            if (bShowVolumnBar && volumnBarGraph != null)
            {
                this.volumnBarGraph.RefreshGraph();
            }
            for (int i = 0; i < otherTechGraphList.Count; i++)
            {
                if (otherTechGraphList[i] != null)
                {
                    otherTechGraphList[i].RefreshGraph();
                }
            }
        }

        /// <summary>
        /// Redraws the time strip: a top border line, then a tick and a label at each month change
        /// among the visible bars, walking from RightStartIndex leftwards for as many bars as fit.
        /// </summary>
        public void RefreshTimePanel()
        {
            if (graphParam == null)
            {
                return;
            }

            if (this.CurrentCodeInfo == null)
            {
                return;
            }


            // Creates the bitmap here only if no SizeChanged has done so yet and the strip has a
            // size; with a zero size it stays null.
            if (timeImageWritableBitmap == null && (int)this.timeGridOuter.ActualWidth > 0 && (int)this.timeGridOuter.ActualHeight > 0)
            {
                this.timeImageWritableBitmap = BitmapFactory.New((int)this.timeGridOuter.ActualWidth, (int)this.timeGridOuter.ActualHeight);
                this.timeGridImage.Source = this.timeImageWritableBitmap;
            }
            bool locked = false;
            try
            {
                //强制清空图表
                timeImageWritableBitmap.Clear();
                List<StockData> kLineDataList = dataPool.GetData(CurrentCodeInfo);
                totalCount = kLineDataList.Count;
                // The visible bars are list indices RightStartIndex up to RightStartIndex +
                // maxCandleStickCount - 1, capped by the list length, as the loop bounds below
                // show.
                int maxCandleStickCount = this.graphParam.GetMaxCandleCount( this.candleStickGraph.realCandleImage.ActualWidth);
                timeImageWritableBitmap.Lock();
                locked = true;
                timeImageWritableBitmap.DrawLine(53, 0, (int)this.timeGridOuter.ActualWidth, 0, gray);

                int lastMonth = -1;
                int lastYear = -1;
                int count;
                count = 0;
               // Every pooled label is hidden first, so only those reused in this pass show again.
               foreach(System.Windows.Controls.TextBlock ts in timeTextBlockList)
                {
                    ts.Visibility = Visibility.Hidden;
                }

                for (int i =this.graphParam.RightStartIndex;
                            i < totalCount && i < maxCandleStickCount
                                            + this.graphParam.RightStartIndex; i++)
                {
                   
                    StockData data = kLineDataList[i];
                       // A month change between bar i-1 and bar i puts the tick at bar i-1's slot;
                       // the first visible bar only seeds lastMonth and lastYear.
                       if (data.Time.Month != lastMonth && lastMonth!=-1)
                        {
                        // Slot of bar i-1 counted from the right edge; the bar at RightStartIndex
                        // is slot 0.
                        int index = i - 1 - this.graphParam.RightStartIndex;
                        double rightInfoColWidth = candleStickGraph.GetRightInfoColWidth();
                        // left and right are the two edges of bar i-1's body, and middle is its
                        // centre. With ActualWidth 800, a right info column of 60, BarTotalWidth
                        // 8, SingleBarWidth 6 and slot 2, the edges are 800-60-16-6-1 = 717 and
                        // 723, so middle is 720.
                        double left = this.candleStickGraph.ActualWidth - rightInfoColWidth - this.graphParam.BarTotalWidth * index
                            - this.graphParam.SingleBarWidth - 1;
                        double right = left + this.graphParam.SingleBarWidth;
                        double middle = (left + right) / 2;

                        // A rectangle whose two x edges are equal draws as a vertical line from y
                        // 0 to 6.
                        timeImageWritableBitmap.DrawRectangle((int)middle, 0, (int)middle, 6, gray);

                        TextBlock tb = null;

                        // count is the number of labels used so far in this pass, so a new label
                        // is created only when it equals the pool size.
                        if(timeTextBlockList.Count == count)
                        {
                            tb = new TextBlock();
                            this.timeGrid.Children.Add(tb);
                            timeTextBlockList.Add(tb);
                         
                        }
                        else
                        {
                            tb = timeTextBlockList[count];
                        }
                        tb.Visibility = Visibility.Visible;
                            

                        count++;
                        tb.VerticalAlignment = VerticalAlignment.Stretch;
                        tb.HorizontalAlignment = HorizontalAlignment.Right;
                       // The label is right-aligned, and its right margin shrinks as middle grows,
                       // so it follows the tick; with ActualWidth 800 and middle 720 the margin is
                       // 800+45-720+2 = 127.
                       tb.Margin = new Thickness(0, 0, candleStickGraph.ActualWidth+45-middle+2, 0);
                        tb.Foreground = new System.Windows.Media.SolidColorBrush(
                            this.timeColor);
                        // Shows the month number of bar i-1, or that bar's year when the month is
                        // 1, so January boundaries read as the year.
                        if (lastMonth != 1)
                        {
                            tb.Text = lastMonth.ToString();
                        }
                        else
                        {
                            tb.Text = lastYear.ToString();
                        }
                    }

                    lastMonth = data.Time.Month;
                    lastYear = data.Time.Year;

                }
            }
            catch (Exception ex)
            {
                // Any failure while drawing is logged with its stack trace, and the strip keeps
                // whatever was drawn before it.
                Util.Log("exception:" + ex.Message );
                Util.Log(ex.StackTrace);

            }
            // Unlock runs after the catch, so an exception inside the loop doesn't leave the
            // bitmap locked; a bitmap that was never locked, or is missing, is not unlocked.
            if (locked)
                timeImageWritableBitmap.Unlock();
            
        }

        //向右移动
        public void MoveRight(int count)
        {
            // Steps toward index 0 by count and clamps at 0; when already at 0 it does nothing.
            if (currentIndex == 0)
            {
                return;
            }
            currentIndex -= count;
            if (currentIndex < 0)
            {
                currentIndex = 0;
            }
            //已经到了当前显示的右侧
            int maxCandleStickCount = this.graphParam.GetMaxCandleCount( this.candleStickGraph.realCandleImage.ActualWidth);
            bool bSilent = true;
            // When the selection passes the right edge of the window, RightStartIndex follows it
            // so the selection becomes the rightmost bar: with both at 10, MoveRight(1) makes both
            // 9.
            if (currentIndex < this.graphParam.RightStartIndex)
            {
                this.graphParam.RightStartIndex = currentIndex; //设置K线右侧开始的位置
                bSilent = false;
            }
            // bSilent is false only when the window moved, and the same value goes to every pane.
            this.candleStickGraph.RefreshCurrentIndex(bSilent);
            if (bShowVolumnBar)
            {
                this.volumnBarGraph.RefreshCurrentIndex(bSilent);
            }
            for (int i = 0; i < otherTechGraphList.Count; i++)
            {
                this.otherTechGraphList[i].RefreshCurrentIndex(bSilent);
            }
        }

        //向左移动
        public void MoveLeft(int count)
        {
            Util.Log("MOVELEFTrightStarIndex=" + graphParam.RightStartIndex);
            // A totalCount of -1 means it is not yet known, so it is fetched from the pool here.
            if (this.totalCount < 0)
            {
                totalCount = dataPool.GetTotalCount(this.currentCodeInfo);
            }
            // At or past the last index nothing moves; with an empty list totalCount - 1 is -1, so
            // it returns.
            if (currentIndex >= totalCount - 1)
            {
                return;
            }
            currentIndex += count;
            if (currentIndex >= totalCount - 1)
            {
                currentIndex = totalCount - 1;
            }
            //已经到了当前显示的左侧
            int maxCandleStickCount = this.graphParam.GetMaxCandleCount( this.candleStickGraph.realCandleImage.ActualWidth);
            bool bSilent = true;
            // The window shifts once currentIndex reaches RightStartIndex + maxCandleStickCount,
            // one past the leftmost bar shown, and is then placed so currentIndex is the leftmost
            // bar shown. With RightStartIndex 0 and 100 bars fitting, reaching 100 sets
            // RightStartIndex to 1, showing indices 1 to 100.
            if (currentIndex >= this.graphParam.RightStartIndex + maxCandleStickCount)
            {
                this.graphParam.RightStartIndex = currentIndex - maxCandleStickCount + 1; //设置K线右侧开始的位置
                bSilent = false;
            }
            this.candleStickGraph.RefreshCurrentIndex(bSilent);
            if (bShowVolumnBar)
            {
                this.volumnBarGraph.RefreshCurrentIndex(bSilent);
            }
            for (int i = 0; i < otherTechGraphList.Count; i++)
            {
                this.otherTechGraphList[i].RefreshCurrentIndex(bSilent);
            }
        }

        //增大蜡烛图间距
        public void IncreaseGap()
        {
            // The gap has no upper bound.
            this.graphParam.Gap += 1;
            RefreshAllGraphs();
        }

        //减少蜡烛图间距
        public void DecreaseGap()
        {
            // The gap decrements only from 3 or more, so it can't go below 2 this way; the panes
            // are redrawn even when nothing changed.
            if (graphParam.Gap >= 3)
            {
                this.graphParam.Gap -= 1;
            }
            RefreshAllGraphs();
        }

        //增大蜡烛图宽度
        public void IncreaseBarWidth()
        {
            this.graphParam.SingleBarWidth += 1;
            RefreshAllGraphs();
        }

        //减少蜡烛图宽度
        public void DecreaseBarWidth()
        {
            // The bar width decrements only from 4 or more, so it can't go below 3 this way.
            if (graphParam.SingleBarWidth >= 4)
            {
                this.graphParam.SingleBarWidth -= 1;
            }
            RefreshAllGraphs();
        }

        public void RefreshAllGraphs()
        {
            // Only the candle pane is null-checked, so the volume pane, when shown, and every
            // indicator pane must exist.
            if (this.candleStickGraph == null)
            {
                return;
            }
            this.candleStickGraph.RefreshGraph();
            if (bShowVolumnBar)
            {
                this.volumnBarGraph.RefreshGraph();
            }
            for (int i = 0; i < otherTechGraphList.Count; i++)
            {
                this.otherTechGraphList[i].RefreshGraph();
            }
        }

        public Int32 GetIndexByXIndex(MouseEventArgs e)
        {
            // Returns the bar slot under the pointer, counted from the right edge of the candle
            // image, or -1 when the pointer is beside the image or above it. With width 800, X 780
            // and BarTotalWidth 8, (800-780)/8 = 2.5 truncates to slot 2. The slot is
            // screen-relative and does not add RightStartIndex.
            Point pp = e.MouseDevice.GetPosition(this.candleStickGraph.realCandleImage);
            if (pp.X >= 0 && pp.X < this.candleStickGraph.realCandleImage.ActualWidth && pp.Y >= 0)
            {
                int index = (int)((this.candleStickGraph.realCandleImage.ActualWidth - pp.X) / this.graphParam.BarTotalWidth);
                return index;
            }
            return -1;
        }

        public void RefreshTimeLabel(double X)
        {
            // Places the floating date label in the time strip at pointer X, copying the date text
            // the candle pane already shows.
            if (graphParam == null)
            {
                return;
            }
            if (this.CurrentCodeInfo == null)
            {
                return;
            }
            List<StockData> kLineDataList = this.DataPool.GetData(CurrentCodeInfo);
            // x at which all bars of the list would begin if drawn edge to edge from the right:
            // with width 900, 50 bars, SingleBarWidth 6 and Gap 2 this is 900-300-98 = 502.
            double barsStartX = timeGridOuter.ActualWidth - graphParam.SingleBarWidth * kLineDataList.Count - graphParam.Gap * (kLineDataList.Count - 1);
            int index = (int)((timeGridOuter.ActualWidth - X-200) / this.graphParam.BarTotalWidth);
           // The label is arranged directly at X in a fixed 68 by 20 box.
           TimeLabel.Arrange(new Rect(X, 0, 68, 20));
            // The label shows only while X is right of that start and inside the strip.
            if ((X > barsStartX) && (X < (timeGridOuter.ActualWidth)))
            {
                TimeLabel.Visibility = Visibility.Visible;
            }
            else {
                TimeLabel.Visibility = Visibility.Hidden;
            }
            // When the computed slot lies within the list, the label is shown with a gray
            // background even if the test above hid it.
            if ((index >= 0) && (index < kLineDataList.Count))
            {
                TimeLabel.Background = new System.Windows.Media.SolidColorBrush(Colors.Gray);
                TimeLabel.Text = candleStickGraph.txtDateContent.Text;
                TimeLabel.Visibility = Visibility.Visible;
            }
        }

        public override bool OnKeyDownFromParent(System.Windows.Input.KeyEventArgs e)
        {
            // Left and Right step the selection by one bar and mark the key handled; F5 broadcasts
            // a refresh for the current instrument but still returns false, as every other key
            // does.
            if (e.Key == Key.Left)
            {
                MoveLeft(1);
                return true;
            }
            else if (e.Key == Key.Right)
            {
                MoveRight(1);
                return true;
            }
            else if (e.Key == Key.F5)
            {
                if (currentCodeInfo != null)
                {
                    API.NotifyAllLoadedPlugin((int)CODEINFOUPDATE_ID.ID_REFRESHDATA, currentCodeInfo);
                }
            }
            return false;
        }

        public override bool OnKeyUpFromParent(System.Windows.Input.KeyEventArgs e)
        {

            // No key-up is handled here.
            return false;

        }
        private void OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Shows or hides the crosshair lines on the candle pane, the volume pane when it is
            // shown, and every indicator pane together, then flips crosshairHidden.
            if (crosshairHidden)
            {
                candleStickGraph.verAxisLine.Visibility = Visibility.Visible;
                candleStickGraph.horAxisLine.Visibility = Visibility.Visible;
                if (bShowVolumnBar)
                {
                    volumnBarGraph.verAxisLine.Visibility = Visibility.Visible;
                    volumnBarGraph.horAxisLine.Visibility = Visibility.Visible;
                }
                for (int i = 0; i < otherTechGraphList.Count; i++)
                {
                    otherTechGraphList[i].verAxisLine.Visibility = Visibility.Visible;
                    otherTechGraphList[i].horAxisLine.Visibility = Visibility.Visible;
                }
                crosshairHidden = false;
                
            }
            else
            {
                candleStickGraph.verAxisLine.Visibility = Visibility.Hidden;
                candleStickGraph.horAxisLine.Visibility = Visibility.Hidden;
                if (bShowVolumnBar)
                {
                    volumnBarGraph.verAxisLine.Visibility = Visibility.Hidden;
                    volumnBarGraph.horAxisLine.Visibility = Visibility.Hidden;
                }
                for (int i = 0; i < otherTechGraphList.Count; i++)
                {
                    otherTechGraphList[i].verAxisLine.Visibility = Visibility.Hidden;
                    otherTechGraphList[i].horAxisLine.Visibility = Visibility.Hidden;
                }
                crosshairHidden = true;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // A pointer outside the candle image leaves currentIndex unchanged; otherwise it
            // becomes the list index of the bar under the pointer, its slot plus RightStartIndex,
            // and each pane gets the event.
            int index = GetIndexByXIndex(e);
            if (index == -1)
            {
                return;
            }
            currentIndex = index + this.graphParam.RightStartIndex;
            this.candleStickGraph.MyMouseMove(e);
            if (bShowVolumnBar)
            {
                this.volumnBarGraph.MyMouseMove(e);
            }
            for (int i = 0; i < otherTechGraphList.Count; i++)
            {
                this.otherTechGraphList[i].MyMouseMove(e);
            }
        }

        public override void OnActivate()
        {
            
        }

        private void timeGridOuter_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The bitmap has fixed pixel dimensions, so each non-zero resize replaces it with one
            // of the new size and redraws the strip.
            if ((int)this.timeGridOuter.ActualWidth > 0 && (int)this.timeGridOuter.ActualHeight > 0)
            {
                    {
                    this.timeImageWritableBitmap = BitmapFactory.New((int)this.timeGridOuter.ActualWidth, (int)this.timeGridOuter.ActualHeight);
                    this.timeGridImage.Source = this.timeImageWritableBitmap;
                   this.RefreshTimePanel();
                }
            }
        }

        public override void Close()
        {
            // Hands the current instrument, in a one-item list, to the base ClearUpdate.
            List<CodeInfo> codeList = new List<CodeInfo>() { currentCodeInfo};
            base.ClearUpdate(codeList);
        }

        public override void SaveLayout(System.Xml.XmlWriter storeWriter)
        {
            if (storeWriter == null)
            {
                return;
            }

            // Writes one CodeInfo element holding the code and the numeric market type; without an
            // instrument nothing is written, and LoadLayout then finds nothing to restore.
            if (currentCodeInfo != null)
            {
                storeWriter.WriteStartElement("CodeInfo");
                storeWriter.WriteAttributeString("code", currentCodeInfo.Code);
                storeWriter.WriteAttributeString("market", ((int)currentCodeInfo.UpperMarket.MarketType).ToString());
                storeWriter.WriteEndElement();
            }

        }

        public override void LoadLayout(System.Xml.XmlElement documentContentElement)
        {
            if (documentContentElement == null)
            {
                return;
            }

            foreach (System.Xml.XmlElement child in documentContentElement.ChildNodes)
            {
                // Uses the first child named codeinfo, compared case-insensitively, that has both
                // attributes; market must parse as an integer or Int32.Parse throws, and a null
                // lookup result is ignored by SetCodeInfo.
                if (child.Name.ToLower().Equals("codeinfo") && child.HasAttribute("code") && child.HasAttribute("market"))
                {
                    string code = child.Attributes["code"].Value;
                    string market = child.Attributes["market"].Value;

                    CodeInfo temp = API.GetCodeInfo(code, (MARKET_TYPE)(Int32.Parse(market)));
                    this.SetCodeInfo(temp);
                    break;
                }
            }
        }


        public override void OnReceiveKLineCallBack(KLineDataPacket kLineDataList)
        {
            // Incoming bar packets and snapshot updates are both handed straight to the data pool.
            dataPool.OnReceiveKLineCallBack(kLineDataList);
        }

        public override void OnReceiveSnapShotOrUpdateCallBack(RealData realData)
        {
            dataPool.OnReceiveSnapShotOrUpdateCallBack(realData);
        }
    }


    /// <summary>
    /// Shows the value as a double, or "-" when it is null or its text does not parse; double.Parse
    /// uses the current thread culture, not the culture argument.
    /// </summary>
    public class OpenPriceConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            double v;
            try
            {
                v = double.Parse(value.ToString());
            }
            catch (System.Exception)
            {
                return "-";
            }
            return v;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The converter works in one direction only.
            throw new System.NotImplementedException();
        }
    }

    /// <summary>
    /// Same parse-or-dash rule as OpenPriceConverter, used for the close price.
    /// </summary>
    public class ClosePriceConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            double v;
            try
            {
                v = double.Parse(value.ToString());
            }
            catch (System.Exception)
            {
                return "-";
            }
            return v;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new System.NotImplementedException();
        }
    }

    /// <summary>
    /// Same parse-or-dash rule, used for the high price.
    /// </summary>
    public class MaxPriceConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            double v;
            try
            {
                v = double.Parse(value.ToString());
            }
            catch (System.Exception)
            {
                return "-";
            }
            return v;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new System.NotImplementedException();
        }
    }

    /// <summary>
    /// Same parse-or-dash rule, used for the low price.
    /// </summary>
    public class MinPriceConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            double v;
            try
            {
                v = double.Parse(value.ToString());
            }
            catch (System.Exception)
            {
                return "-";
            }
            return v;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new System.NotImplementedException();
        }
    }

    /// <summary>
    /// Same parse-or-dash rule, used for the settlement value.
    /// </summary>
    public class SettlementConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            double v;
            try
            {
                v = double.Parse(value.ToString());
            }
            catch (System.Exception)
            {
                return "-";
            }
            return v;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new System.NotImplementedException();
        }
    }
}
