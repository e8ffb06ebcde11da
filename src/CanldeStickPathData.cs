/*
 * Holds one StockData value behind a read-only property and carries a PropertyChanged event with a
 * helper that raises it for a named property.
 */
using System.ComponentModel;
using Kline.DataStruct;

namespace Kline
{
    public class CanldeStickPathData : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string info)
        {
            // The handler is copied to a local first, so a subscriber detaching between the null
            // check and the call can't cause a null call.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(info));
            }
        }
        private StockData stockData;

        public StockData StockData
        {
            get
            {
                return stockData;
            }
        }

    }
}
