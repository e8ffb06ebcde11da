/*
 * Checks DataCollection.GetData against the shipped quote database. Each test copies the database
 * to the path DataCollection opens, loads one SHFE code, and reads the bars by index, with index 0
 * the newest. The first test covers order, filtering by code, and how each bar carries the
 * previous bar's settlement and close. The second covers how empty columns are filled and that a
 * second load replaces the rows.
 */
using System;
using System.IO;
using Kline;
using Kline.DataStruct;
using plc;
using Xunit;

namespace Kline.Tests
{
    public class DataCollectionTests
    {
        private static DataCollection LoadShippedDatabase(string code)
        {
            // The build copies the shipped database to setting/HQData.db; DataCollection asks for
            // BaseDirectory + "setting\HQData.db", which on Linux is one file name.
            string dbPath = AppDomain.CurrentDomain.BaseDirectory + "setting\\HQData.db";
            // Overwrite is on, so a copy left by an earlier test or run does not make File.Copy
            // throw.
            File.Copy(Path.Combine(AppContext.BaseDirectory, "setting", "HQData.db"), dbPath, true);
            DataCollection collection = new DataCollection();
            LoadCode(collection, code);
            return collection;
        }

        private static void LoadCode(DataCollection collection, string code)
        {
            collection.GetData(new CodeInfo() { Code = code, UpperMarket = new Market() { MarketType = MARKET_TYPE.SHFE } });
        }

        [Fact]
        public void GetData_LoadsTheCodesRowsNewestFirst_CarryingTheLastSettlementAndClose()
        {
            // The shipped table also holds ru1105 and ru1110, which must not be mixed in.
            DataCollection collection = LoadShippedDatabase("ru1109");

            Assert.Equal(3, collection.Count);
            // GetData has finished loading when it returns, so the test reads the rows without
            // waiting.
            Assert.False(collection.IsGettingData);
            Assert.Equal(new DateTime(2011, 3, 3), collection[0].Time);
            StockData first = collection[2];
            Assert.Equal(new DateTime(2011, 3, 1), first.Time);
            Assert.Equal(36200, first.Open);
            Assert.Equal(35840, first.Close);
            Assert.Equal(305000, first.Total);
            Assert.Equal(54900000000.0, first.TotalMoney);
            // The oldest bar has no earlier row to carry from, so both values are NaN. The next
            // bar, collection[1], carries 35840, which is the oldest bar's close.
            Assert.True(double.IsNaN(first.LastSettlement));
            Assert.True(double.IsNaN(first.LastClose));
            Assert.Equal(35990, collection[1].LastSettlement);
            Assert.Equal(35840, collection[1].LastClose);
        }

        [Fact]
        public void GetData_NullColumns_FollowTheGapRules()
        {
            DataCollection collection = LoadShippedDatabase("ru1105");

            // ru1105 20110106: only the close is known.
            StockData closeOnly = collection[0];
            Assert.Equal(34020, closeOnly.Open);
            Assert.Equal(34020, closeOnly.MaxPrice);
            Assert.Equal(34020, closeOnly.MinPrice);
            Assert.True(double.IsNaN(closeOnly.Settlement));
            Assert.True(double.IsNaN(closeOnly.TotalMoney));
            // A missing volume or open interest reads as int.MaxValue here, while a missing
            // settlement or money reads as NaN.
            Assert.Equal(int.MaxValue, closeOnly.Total);
            Assert.Equal(int.MaxValue, closeOnly.PostionCnt);
            Assert.Equal(34150, closeOnly.LastSettlement);

            // ru1110 20110407: no close, so open, high and low stay NaN; the reload replaces ru1105.
            LoadCode(collection, "ru1110");
            // The count is still three after the second load, so GetData drops the previous code's
            // bars instead of adding to them.
            Assert.Equal(3, collection.Count);
            Assert.True(double.IsNaN(collection[0].Open));
            Assert.True(double.IsNaN(collection[0].MaxPrice));
            Assert.True(double.IsNaN(collection[0].MinPrice));
            Assert.Equal(0, collection[0].Total);
        }
    }
}
