/*
 * Holds one contract's daily bars as an observable collection, filled in two ways.
 * GetData(CodeInfo) reads rows from a local SQLite file and rebuilds the collection synchronously,
 * while the four-argument GetData loads nothing itself and only forwards a yyyyMMdd date range to
 * the window's RequestKLine. OnGotData and OnGotTick are called by DataPool after it has changed a
 * series, and each just calls the window's OnGotData. Bars are inserted at index 0, so the row
 * read last ends up first. The window reference must be set, through the constructor or the range
 * request, before either callback runs.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Data;
using System.Data.SQLite;
using Kline.DataStruct;
using plc;

namespace Kline
{
    /// <summary>
    /// 实时行情数据
    /// </summary>
    public class DataCollection : ObservableCollection<StockData>
    {
        //用引用类型类暴露CodeInfo属性
        private CodeInfo codeInfo;
        //取数据是否完成
        private bool isGettingData;
        //集合长度
        private int lastCount;
        //实例
        private NewKLine aklineWnd;
        //数据库连接
        SQLiteConnection conn = new SQLiteConnection();
        public CodeInfo CodeInfo
        {
            get { return codeInfo; }
            set { codeInfo = value; }
        }
        /// <summary>
        /// True from the start of GetData(CodeInfo) until its loop ends; the range request does not
        /// touch it.
        /// </summary>
        public bool IsGettingData { get { return isGettingData; } }


        /// <summary>
        /// Leaves the window reference null, so OnGotData and OnGotTick work only after the
        /// four-argument GetData has supplied a window; DataPool's initial collection is built this
        /// way.
        /// </summary>
        public DataCollection()
        {
            codeInfo = null;
            isGettingData = false;
            lastCount = 0;
            // Keeps lastCount equal to Count after every add, insert, replace, remove or clear.
            CollectionChanged += new NotifyCollectionChangedEventHandler(DataCollection_CollectionChanged);
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="klineWnd"></param>
        public DataCollection(NewKLine klineWnd)
        {
            // Same start state as the parameterless constructor, but tied to a window so the
            // callbacks can reach it; DataPool.RequestDataFromServer uses this one.
            codeInfo = null;
            aklineWnd = klineWnd;
            isGettingData = false;
            lastCount = 0;
            CollectionChanged += new NotifyCollectionChangedEventHandler(DataCollection_CollectionChanged);
        }
        void DataCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            lastCount = Count;
        }

        /// <summary>
        /// Selects the rows of newCodeInfo's code and stores newCodeInfo in CodeInfo.
        /// </summary>
        public void GetData(CodeInfo newCodeInfo)
        {           
            this.isGettingData = true;
            codeInfo = newCodeInfo;
        
            
           
            SQLiteConnectionStringBuilder sb = new SQLiteConnectionStringBuilder();
            // The database file sits in a setting folder under the application base directory; the
            // shared conn is opened here and closed as soon as the table is filled, so the loop
            // works on the in-memory DataTable; a failed read closes it too and ends IsGettingData.
            sb.DataSource = AppDomain.CurrentDomain.BaseDirectory+ "setting\\HQData.db";
            conn.ConnectionString = sb.ToString();
            String sql = "select * from Futures2011 where CName=@CName";
           
            DataTable Result;
            try
            {
                conn.Open();
                Result = ExecuteDataTable(sql, new SQLiteParameter[] { new SQLiteParameter("@CName", newCodeInfo.Code) });
            }
            catch
            {
                this.isGettingData = false;
                throw;
            }
            finally
            {
                conn.Close();
            }
            // Clear runs only after the read succeeds, so an exception from the query leaves the
            // old bars in place.
            Clear();
            // These carry the previous row's settlement and close into the next bar; the first row
            // gets NaN for both.
            double lastsettlement = double.NaN;
            double lastprice=double.NaN;
            foreach (DataRow row in Result.Rows)
            {
                StockData data = new StockData();
                
                long rowTime = row.Field<long>("Date");
                // Date is stored as a yyyyMMdd number: dividing by 10000 gives the year, the
                // remainder of 10000 divided by 100 gives the month, and the remainder of 100
                // gives the day.
                data.Time = new DateTime((int)(rowTime / 10000), (int)((rowTime%10000)/100), (int)(rowTime % 100));
                if (row.IsNull("OpenPrice"))
                {
                    data.Open = Double.NaN;
                }
                else
                {
                    // Prices are read as integers and widened to double; a null column becomes
                    // NaN.
                    data.Open = row.Field<int>("OpenPrice");
                }
                if (row.IsNull("ClosePrice"))
                {
                    data.Close = Double.NaN;
                }
                else
                {
                    data.Close = row.Field<int>("ClosePrice");
                }
                if (row.IsNull("MaxPrice"))
                {
                    data.MaxPrice = Double.NaN;
                }
                else
                {
                    data.MaxPrice = row.Field<int>("MaxPrice");
                }
                if (row.IsNull("MinPrice"))
                {
                    data.MinPrice = Double.NaN;
                }
                else
                {
                    data.MinPrice = row.Field<int>("MinPrice");
                }
                if (row.IsNull("Total"))
                {
                    // A missing volume is marked with Int32.MaxValue, since Total is a long and
                    // cannot hold NaN.
                    data.Total =Int32.MaxValue;
                }
                else
                {
                    data.Total = row.Field<long>("Total");
                }

                // Gaps are filled from what is known: a missing open takes the close, then a
                // missing high or low takes the larger or smaller of open and close. For example,
                // open 100 and close 105 give high 105 and low 100. If the close is NaN, all three
                // stay NaN.
                if (!Double.IsNaN(data.Close)&& Double.IsNaN(data.Open))
                {
                   data.Open=data.Close;
                }
                if (Double.IsNaN(data.MaxPrice) && !Double.IsNaN(data.Close) && !Double.IsNaN(data.Open))
                {
                    data.MaxPrice = (data.Close > data.Open) ? data.Close : data.Open;
                }
                if (Double.IsNaN(data.MinPrice) && !Double.IsNaN(data.Close) && !Double.IsNaN(data.Open))
                {
                data.MinPrice = (data.Close < data.Open) ? data.Close : data.Open;
                }
                if (row.IsNull("Settlement"))
                {
                    data.Settlement = Double.NaN;
                }
                else
                {
                    data.Settlement = row.Field<int>("Settlement");
                }
                data.LastSettlement = lastsettlement;
                data.LastClose = lastprice;
                if (row.IsNull("TotalMoney"))
                {
                    data.TotalMoney = Double.NaN;
                }
                else
                {
                    data.TotalMoney =  row.Field<double>("TotalMoney");
                }
                
                if (row.IsNull("OpenInterest"))
                {
                    // A missing open interest uses the same Int32.MaxValue marker as volume.
                    data.PostionCnt = Int32.MaxValue;
                }
                else
                {
                    data.PostionCnt = row.Field<long>("OpenInterest");
                }

                // Inserting at the front reverses row order: the last row read becomes item 0,
                // which the comment below treats as the latest quote.
                Insert(0,data);
                lastprice=data.Close;
                lastsettlement=data.Settlement;

                 //作为第一个元素，所以代表最近行情

            }
            this.isGettingData = false;
        }
        /// <summary>
        /// Runs the query on the shared conn, which must already be open, and buffers every row in
        /// a new DataTable; parameters may be null.
        /// </summary>
        private DataTable ExecuteDataTable(string sql, SQLiteParameter[] parameters)
        {
            DataTable data = new DataTable();
            using SQLiteCommand command = new SQLiteCommand(sql, conn);
            if (parameters != null)
                command.Parameters.AddRange(parameters);
            using SQLiteDataAdapter adapter = new SQLiteDataAdapter(command);
            adapter.Fill(data);
            return data;
        }

        /// <summary>
        /// Stores klineWnd so the callbacks can reach the window, then converts the range into
        /// yyyyMMdd strings for the window's request.
        /// </summary>
        public void GetData(CodeInfo newCodeInfo, NewKLine klineWnd, DateTime starttime, DateTime endtime)
        {

            aklineWnd = klineWnd;
            
            
            String endyear = endtime.Year.ToString();
            String endmonth;
            String endday;
            // Months and days below 10 get a leading zero so each part has two digits; for
            // example, month 3 becomes 03 and day 15 stays 15.
            if (endtime.Month < 10)
            {
                endmonth = "0" + endtime.Month;
            }
            else
            {
                endmonth = endtime.Month.ToString();
            }
            if (endtime.Day < 10)
            {
                endday = "0" + endtime.Day;
            }
            else
            {
                endday = endtime.Day.ToString();
            }

            string snEnd = endyear + endmonth + endday;  //结束时间
            String startmonth;
            String startday;
            if (starttime.Month < 10)
            {
                startmonth = "0" + starttime.Month;
            }
            else
            {
                startmonth = starttime.Month.ToString();
            }
            if (starttime.Day < 10)
            {
                startday = "0" + starttime.Day;
            }
            else
            {
                startday = starttime.Day.ToString();
            }
            String snStartTime = starttime.Year.ToString() + startmonth + startday; //开始时间

            // newCodeInfo is passed on but is not stored in CodeInfo here.
            aklineWnd.RequestKLine(newCodeInfo, snStartTime, snEnd);
        }
        /// <summary>
        /// The packet argument is not read; the call only forwards to the window's OnGotData.
        /// </summary>
        public void OnGotData(KLineDataPacket kLineDataList)
        {
            aklineWnd.OnGotData();
        }

        /// <summary>
        /// Ticks reach the window through the same OnGotData call; realData is not read.
        /// </summary>
        public void OnGotTick(RealData realData)
        {
            aklineWnd.OnGotData();
        }


    }

}
