/*
 * Defines DisplayHistoryData, a row object for one day of a contract's history, with properties
 * named like the columns of the daily table that DataCollection.GetData reads. Each setter stores
 * the value and then raises PropertyChanged with the property's own name, so a view bound to the
 * row updates as each field is assigned.
 */
using System.Windows;
using System.Windows.Controls;

namespace Kline
{
    public class DisplayHistoryData : System.ComponentModel.INotifyPropertyChanged
    {
        private string cname;
        /// <summary>
        /// Contract name, matching the CName column filtered on by the query in
        /// DataCollection.GetData.
        /// </summary>
        public string CName
        {
            get { return cname; }
            set { cname = value; OnPropertyChanged("CName"); }
        }
        
        
        private long date;
        /// <summary>
        /// Held as a long, like the database Date column, which DataCollection.GetData splits into
        /// year, month and day as a yyyyMMdd number.
        /// </summary>
        public long Date
        {
            get { return date;}
            set { date = value; OnPropertyChanged("Date");}
        }

        private double openprice;
        public double OpenPrice
        {
            get { return openprice; }
            set { openprice = value; OnPropertyChanged("OpenPrice");}
        }

        private double closeprice;
        public double ClosePrice
        {
            get { return closeprice;}
            set { closeprice = value; OnPropertyChanged("ClosePrice");}
        }

        private double maxprice;
        public double MaxPrice
        {
            get { return maxprice; }
            set { maxprice = value; OnPropertyChanged("MaxPrice"); }
        }

        private double minprice;
        public double MinPrice
        {
            get { return minprice; }
            set { minprice = value; OnPropertyChanged("MinPrice");}
        }

        private double settlement;
        public double Settlement
        {
            get { return settlement; }
            set { settlement = value; OnPropertyChanged("Settlement");}
        }

        private long total;
        /// <summary>
        /// Volume as a whole number, unlike the double prices.
        /// </summary>
        public long Total
        {
            get { return total; }
            set { total = value; OnPropertyChanged("Total");}
        }

        private double totalmoney;
        public double TotalMoney
        {
            get { return totalmoney; }
            set { totalmoney = value; OnPropertyChanged("TotalMoney");}
        }

        private long openinterest;
        /// <summary>
        /// Open interest, the OpenInterest column that DataCollection stores in
        /// StockData.PostionCnt.
        /// </summary>
        public long OpenInterest
        {
            get { return openinterest; }
            set { openinterest = value; OnPropertyChanged("OpenInterest");}
        }
        #region INotifyPropertyChanged 成员

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Called by every setter, even when the new value equals the old one; it does nothing when
        /// no handler is attached.
        /// </summary>
        private void OnPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(info));
            }
        }

        #endregion

        
    }
}
