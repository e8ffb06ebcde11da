/*
 * Defines the bindable data items the chart uses: Value pairs a y value with a label, and
 * StockData holds one bar with its prices, time, volume, open interest, settlement figures and
 * turnover. Every property setter raises PropertyChanged with its own name, even when the value is
 * unchanged, so bound views refresh on each assignment.
 */
using System;
using System.ComponentModel;

namespace Kline.DataStruct
{
    /// <summary>
    /// 数值
    /// </summary>
    public class Value : INotifyPropertyChanged
    {
        private double _yValue;

        public double YValue
        {
            get { return _yValue; }
            set
            {
                _yValue = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("YValue"));
                }
            }
        }

        private string _label;

        public string Label
        {
            get { return _label; }
            set
            {
                _label = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Label"));
                }
            }
        }

        /// <summary>
        /// Raised by the YValue and Label setters, which check it for null first.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }
    /// <summary>
    /// 股票数据
    /// </summary>
    public class StockData : INotifyPropertyChanged
    {
        private double _open;
        /// <summary>
        /// NaN when a database row had neither an open nor a close price.
        /// </summary>
        public double Open
        {
            get { return _open; }
            set { _open = value; OnPropertyChanged("Open"); }
        }

        private double _close;
        public double Close
        {
            get { return _close; }
            set { _close = value; OnPropertyChanged("Close"); }
        }

        private double _maxPrice;
        public double MaxPrice
        {
            get { return _maxPrice; }
            set { _maxPrice = value; OnPropertyChanged("MaxPrice"); }
        }

        private double _minPrice;
        public double MinPrice
        {
            get { return _minPrice; }
            set { _minPrice = value; OnPropertyChanged("MinPrice"); }
        }

        private DateTime _time;
        public DateTime Time
        {
            get { return _time; }
            set { _time = value; OnPropertyChanged("Time"); }
        }

        private long _total;
        /// <summary>
        /// Volume. DataCollection uses Int32.MaxValue for a missing value, and 0 makes the DataPool
        /// callbacks draw a flat bar.
        /// </summary>
        public long Total
        {
            get { return _total; }
            set { _total = value; OnPropertyChanged("Total"); }
        }

        private long _postionCnt;
        /// <summary>
        /// Open interest, with the same Int32.MaxValue marker for a missing value.
        /// </summary>
        public long PostionCnt
        {
            get { return _postionCnt; }
            set { _postionCnt = value; OnPropertyChanged("PostionCnt"); }
        }

        private double settlement;
        public double Settlement
        {
            get { return settlement; }
            set { settlement = value; OnPropertyChanged("Settlement"); }
        }
        private double lastSettlement;
        /// <summary>
        /// The previous bar's settlement. It is NaN for the first database row, 0 for the first bar
        /// of a history packet, and the quote's previous settlement for live updates; LastClose
        /// follows the same pattern.
        /// </summary>
        public double LastSettlement
        {
            get { return lastSettlement; }
            set { lastSettlement = value; OnPropertyChanged("LastSettlement"); }
        }
        private double lastClose;
        public double LastClose
        {
            get { return lastClose; }
            set { lastClose = value; OnPropertyChanged("LastClose"); }
        }

        private DateTime _showTime;
        /// <summary>
        /// The six-argument constructor sets it equal to Time; the empty constructor leaves it at
        /// DateTime.MinValue.
        /// </summary>
        public DateTime ShowTime
        {
            get { return _showTime; }
            set { _showTime = value; OnPropertyChanged("ShowTime"); }
        }

        private double totalMoney;
        public double TotalMoney
        {
            get { return totalMoney; }
            set { totalMoney = value; OnPropertyChanged("TotalMoney"); }
        }

        private double newPrice;
        public double NewPrice
        {
            get { return newPrice; }
            set { newPrice = value; OnPropertyChanged("NewPrice"); }
        }

        /// <summary>
        /// The loaders use this constructor and then set each property, raising one PropertyChanged
        /// per assignment.
        /// </summary>
        public StockData()
        {
        }

        /// <summary>
        /// postionCnt is an int here, while the property is a long, so the value is widened on
        /// assignment.
        /// </summary>
        public StockData(double open, double close, double max, double min, DateTime time, int postionCnt)
        {
            this.Open = open;
            this.Close = close;
            this.MaxPrice = max;
            this.MinPrice = min;
            this.Time = time;
            this.PostionCnt = postionCnt;
            this.ShowTime = time;
        }

        #region INotifyPropertyChanged 成员

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Does nothing when no handler has subscribed.
        /// </summary>
        private void OnPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        #endregion
    }
}
