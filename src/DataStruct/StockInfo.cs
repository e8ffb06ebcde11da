/*
 * A plain bar record with date, open, high, low, close and volume, and no change notification.
 */
using System;

namespace Kline.DataStruct
{
    public class StockInfo
    {
        public DateTime date { get; set; }
        public double open { get; set; }
        public double high { get; set; }
        public double low { get; set; }
        public double close { get; set; }
        public double volume { get; set; }
    }
}
