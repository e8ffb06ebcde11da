/*
 * Keeps the chart's bar series: a list of Klinedata pairs, one per CodeInfo, plus a current
 * dataCollection that codes seen for the first time are attached to. RequestDataFromServer starts
 * a fresh collection for the requested code and asks the window for snapshot updates and about 400 days of daily bars.
 * History packets go to OnReceiveKLineCallBack and live quotes to
 * OnReceiveSnapShotOrUpdateCallBack; each either updates the series already registered for that
 * code or inserts into the current collection and registers it. Readers get sorted copies, newest
 * first. lockObject guards the request and the read methods, while the two callbacks and
 * GetSomeTimeData write without it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Kline.DataStruct;
using plc;

namespace Kline
{
    public class DataPool
    {
        private NewKLine klineWnd;
        /// <summary>
        /// This is the current series. It starts without a window and is replaced by
        /// RequestDataFromServer, and a code seen for the first time in a callback is registered
        /// against whichever collection is current at that moment.
        /// </summary>
        private DataCollection dataCollection=new DataCollection();
        /// <summary>
        /// Each callback searches this list before adding to it, so a code is added once; every
        /// lookup takes the first match.
        /// </summary>
        private List<Klinedata> dataCollectionlist;
        private Object lockObject;

        public DataPool(NewKLine aKlineWnd)
        {
            this.klineWnd = aKlineWnd;
            //每次生成一个实例
            lockObject = new Object();

            dataCollectionlist = new List<Klinedata>();
        }

        //向服务器请求数据
        public void RequestDataFromServer(CodeInfo codeInfo)
        {
            // Replacing dataCollection means the next callback for an unregistered code fills this
            // new collection; the requested code's old series is dropped so that its bars arrive
            // there afresh, while other registered series keep their own collections.
            lock (lockObject)
            {
                dataCollectionlist.RemoveAll(k => k.CodeInfo == codeInfo);
                DateTime starttime;
                DateTime endtime;

                endtime=DateTime.Now;
                // The range runs from 400 days before now up to now.
                starttime =DateTime.Now.AddDays(-400);

                dataCollection = new DataCollection(klineWnd);
                klineWnd.RequestSnapShotPlusUpdate(
               new List<CodeInfo>() { codeInfo }
               );
                dataCollection.GetData(codeInfo, klineWnd, starttime,endtime);
            }
        }
        /// <summary>
        /// Appends a slice of data to the current collection, comparing days as yyyyMMdd strings so
        /// the time of day is ignored. It starts at the first item whose day equals endtime's day
        /// and copies items up to and including one whose day equals starttime's day, or to the end
        /// of data. If no item falls on endtime's day, nothing is added.
        /// </summary>
        public void GetSomeTimeData(DataCollection data,DateTime starttime,DateTime endtime)
        {
            string startDay = starttime.ToString("yyyyMMdd");
            string endDay = endtime.ToString("yyyyMMdd");
            for (int i = 0; i < data.Count; i++)
            {
                DateTime today = data[i].Time;
                string strtoday = today.ToString("yyyyMMdd");
                if (string.Compare(strtoday, endDay) == 0)
                {
                    int j=i;
                    while(j < data.Count)
                        {
                            
                            dataCollection.Add(data[j]);
                              
                            if (string.Compare(data[j].Time.ToString("yyyyMMdd"), startDay) == 0)
                            {
                                return;
                            }
                            j++;
                        }
                    return;
                }
               
            }
        }
        //数据个数（包括现在成交的数据）
        public int GetTotalCount()
        {
            // Counts the current collection only, whichever code it holds.
            int n = 0;
            lock (lockObject)
            {
                n = dataCollection.Count;
            }

            return n;
        }
   

        /// <summary>
        /// Returns the bar count of the first registered series whose CodeInfo equals codeInfo
        /// under ==, or 0 when none matches.
        /// </summary>
        public int GetTotalCount(CodeInfo codeInfo)
        {
            int n = 0;
            lock (lockObject)
            {
                for (int i = 0; i < dataCollectionlist.Count; i++)
                {
                    if (dataCollectionlist[i].CodeInfo == codeInfo)
                    {
                        n = dataCollectionlist[i].Adata.Count;
                        break;
                    }
                }
            }

            return n;
        }
        //拿数据
        public List<StockData> GetData()
        {
            // Copies under the lock and sorts the copy outside it, so the caller gets its own list
            // and the collection keeps its insertion order.
            List<StockData> hisData = new List<StockData>();
            lock (lockObject)
            {
                hisData.AddRange(dataCollection);
            }
            hisData.Sort(CompareByTime);
            return hisData;
        }
        /// <summary>
        /// Returns an empty list when no series is registered for codeInfo.
        /// </summary>
        public List<StockData> GetData(CodeInfo codeInfo)
        {
            List<StockData> hisData = new List<StockData>();
            lock (lockObject)
            {
                for (int i = 0; i < dataCollectionlist.Count; i++)
                {
                    if (dataCollectionlist[i].CodeInfo == codeInfo)
                    {

                        hisData.AddRange(dataCollectionlist[i].Adata);
                        break;
                    }
                }
            }
            hisData.Sort(CompareByTime);
            return hisData;
        }


        //按时间降序比较
        public static int CompareByTime(StockData d1, StockData d2)
        {
            // Newer times sort first: for bars at t1 earlier than t2, CompareByTime(bar1, bar2) is
            // t2.CompareTo(t1) = 1, which places bar1 after bar2. Null entries sort before every
            // bar.
            if (d1 == null && d2 == null)
            {
                return 0;
            }
            else if (d2 == null)
            {
                return 1;
            }
            else if (d1 == null)
            {
                return -1;
            }
            else
            {
                return d2.Time.CompareTo(d1.Time);
            }
        }

        //接收所有的回调函数
        public void OnReceiveKLineCallBack(KLineDataPacket kLineDataList)
        {
            // A null packet skips storing but still reaches the notification at the end.
            if (kLineDataList != null)
            {
                bool hascodeinfo=false;
                Klinedata klinedata=new Klinedata();
                klinedata.CodeInfo=kLineDataList.codeInfo;
                Klinedata foundKlinedata=new Klinedata();
                 // This finds the series already registered for the packet's code; foundKlinedata
                 // is used below only when one was found.
                 for(int i=0;i<dataCollectionlist.Count;i++)
                {
                    foundKlinedata=dataCollectionlist[i];
                    if(foundKlinedata.CodeInfo==klinedata.CodeInfo)
                    {
                        hascodeinfo=true;
                        break;
                    }
                }
                    
                for (int i = 0; i < kLineDataList.klineDataList.Count; i++)
                {
                    StockData data = new StockData();
                    data.Open = kLineDataList.klineDataList[i].Open;
                    data.Close = kLineDataList.klineDataList[i].Close;
                    data.MaxPrice = kLineDataList.klineDataList[i].MaxPrice;
                    data.MinPrice = kLineDataList.klineDataList[i].MinPrice;
                    data.Time = kLineDataList.klineDataList[i].Time;
                    data.Total = kLineDataList.klineDataList[i].Total;
                    data.PostionCnt = kLineDataList.klineDataList[i].PostionCnt;
                    data.Settlement = kLineDataList.klineDataList[i].Settlement;
                    data.TotalMoney = kLineDataList.klineDataList[i].TotalMoney;
                    

                    // A bar with no volume is drawn flat: open, high and low all take the close.
                    if (data.Total == 0)
                    {
                        data.Open = data.Close;
                        data.MaxPrice = data.Close;
                        data.MinPrice = data.Close;
                    }
                    // The previous settlement and close come from the packet item before this one;
                    // the first item keeps the default 0 of a new StockData.
                    if (i > 0)
                    {
                        data.LastSettlement = kLineDataList.klineDataList[i - 1].Settlement;
                        data.LastClose = kLineDataList.klineDataList[i - 1].Close;
                    }
                    // Each bar goes to index 0, so packet order is reversed in the series; an
                    // unknown code fills the current collection, which is then registered for it
                    // below.
                    if (!hascodeinfo )
                    {
                        dataCollection.Insert(0, data);
                    }
                    else
                    {
                        foundKlinedata.Adata.Insert(0, data);
                    }
                }
                if (!hascodeinfo)
                {
                    klinedata.Adata = this.dataCollection;
                    dataCollectionlist.Add(klinedata);
                }
            }
            // Notifies through the current collection's window, even when the bars went to another
            // registered series.
            dataCollection.OnGotData(kLineDataList);
        }

        /// <summary>
        /// Merges one live quote into its code's series: a bar for the same day is replaced, and
        /// otherwise the quote becomes a new bar at index 0.
        /// </summary>
        public void OnReceiveSnapShotOrUpdateCallBack(RealData realData)
        {
            bool hascodeinfo = false;  //这个是内存里面的codeinfo
            bool dayExists = false;   //该品种的序列里已有这一天的K线
            
                Klinedata klinedata=new Klinedata();
                klinedata.CodeInfo=realData.codeInfo;

                StockData data = new StockData();
                data.Open = realData.openPrice;
                data.Close = realData.newprice;
                data.MaxPrice = realData.maxPrice;
                data.MinPrice = realData.minPrice;
                // Only the part of the time string before the first '-' is used, parsed as
                // yyyyMMdd, so the bar is keyed by day.
                string[] tmp = realData.time.Split('-');
                data.Time = DateTime.ParseExact(tmp[0], "yyyyMMdd", CultureInfo.CurrentCulture);
                data.Total = Convert.ToInt64(realData.volumn);
                data.PostionCnt = Convert.ToInt64(realData.position);

                data.Settlement = realData.settlmentPrice;
                data.TotalMoney = realData.sum;
                data.LastSettlement = realData.prevSettlementPrice;
                data.LastClose = realData.prevClose;

                // With no volume, all four prices take realData.closePrice rather than the latest
                // price.
                if (data.Total == 0)
                {
                    data.Open = realData.closePrice;
                    data.Close = realData.closePrice;
                    data.MaxPrice = realData.closePrice;
                    data.MinPrice = realData.closePrice;
                }
                // Quotes whose open, close, high and low are all 0 are dropped before any series
                // is touched; the test reads realData, so the flat-bar step above does not affect
                // it.
                if (realData.openPrice == 0 && realData.closePrice == 0 && realData.maxPrice == 0 && realData.minPrice == 0)
                {
                    return;
                }

                for (int i = 0; i < dataCollectionlist.Count; i++)
                {
                    if (dataCollectionlist[i].CodeInfo == realData.codeInfo)
                    {
                        hascodeinfo = true;

                        int j=0;
                        // Scans the whole series for a bar on the same day; j stops at that bar's
                        // index, or at Count when there is none.
                        for (; j < dataCollectionlist[i].Adata.Count; j++)
                        {
                            DateTime drealtime = dataCollectionlist[i].Adata[j].Time;
                            if (string.Compare(drealtime.ToString("yyyyMMdd"), data.Time.ToString("yyyyMMdd")) == 0)
                            {
                                dayExists = true;
                                break;
                            }
                        }
                        if (!dayExists)
                        {
                            // A day not yet in the series goes to index 0, the same place where
                            // the loaders put each bar they add.
                            dataCollectionlist[i].Adata.Insert(0, data);
                           
                        }
                        else
                        {
                            //放在最近的一个日期中来进行更新
                            dataCollectionlist[i].Adata[j] = data;
                        }
                        // klinedata is rebound to the found series so the notification below goes
                        // through that series.
                        klinedata.Adata = dataCollectionlist[i].Adata;
                        break;
                    }
                    
                }
                // For the first quote of a code, the quote starts out in the current collection,
                // which is then registered for that code.
                if (!hascodeinfo)
                {
                    dataCollection.Insert(0, data);
                    klinedata.Adata = this.dataCollection;
                    dataCollectionlist.Add(klinedata);
                    dayExists = false;
                }
                
                // Notifies through the series that received the quote, so that collection must
                // have a window set.
                klinedata.Adata.OnGotTick(realData);
           
        }




    }
}
