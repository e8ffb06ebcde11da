/*
 * Stand-in for the host program's market data packets (plc.KLineDataPacket, plc.RealData) and
 * notify ids; the host program is not rebuilt. Only the members the plug-in reads are here.
 */
using System;
using System.Collections.Generic;

namespace plc
{
    public enum NotifyType
    {
        NotifySelectStkChanged = 1,
        NotifyOnSelected = 2,
        CHNotifyOnSelected = 3
    }

    public enum CODEINFOUPDATE_ID
    {
        ID_REFRESHDATA = 100
    }

    /// <summary>One day bar of a history answer.</summary>
    public class KLineData
    {
        public double Open { get; set; }
        public double Close { get; set; }
        public double MaxPrice { get; set; }
        public double MinPrice { get; set; }
        public DateTime Time { get; set; }
        public long Total { get; set; }
        public long PostionCnt { get; set; }
        public double Settlement { get; set; }
        public double TotalMoney { get; set; }
    }

    /// <summary>History answer to RequestKLine: the instrument and its day bars, oldest first.</summary>
    public class KLineDataPacket
    {
        public CodeInfo codeInfo;
        public List<KLineData> klineDataList = new List<KLineData>();
    }

    /// <summary>A real-time quote; time is "yyyyMMdd-HHmmss".</summary>
    public class RealData
    {
        public CodeInfo codeInfo;
        public string time;
        public double openPrice;
        public double newprice;
        public double maxPrice;
        public double minPrice;
        public double closePrice;
        public double volumn;
        public double position;
        public double settlmentPrice;
        public double sum;
        public double prevSettlementPrice;
        public double prevClose;
    }
}
