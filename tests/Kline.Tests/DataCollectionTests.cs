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
        private static DataCollection LoadShippedDatabase()
        {
            // The build copies the shipped database to setting/HQData.db; DataCollection asks for
            // BaseDirectory + "setting\HQData.db", which on Linux is one file name.
            string dbPath = AppDomain.CurrentDomain.BaseDirectory + "setting\\HQData.db";
            File.Copy(Path.Combine(AppContext.BaseDirectory, "setting", "HQData.db"), dbPath, true);
            DataCollection collection = new DataCollection();
            collection.GetData(new CodeInfo() { Code = "ru1109", UpperMarket = new Market() { MarketType = MARKET_TYPE.SHFE } });
            return collection;
        }

        [Fact]
        public void Job11_GetData_LoadsTheRowsNewestFirst_CarryingTheLastSettlementAndClose()
        {
            DataCollection collection = LoadShippedDatabase();

            Assert.Equal(9, collection.Count);
            Assert.False(collection.IsGettingData);
            Assert.Equal(new DateTime(2011, 4, 7), collection[0].Time);
            StockData first = collection[8];
            Assert.Equal(new DateTime(2011, 1, 4), first.Time);
            Assert.Equal(33500, first.Open);
            Assert.Equal(33880, first.Close);
            Assert.Equal(412000, first.Total);
            Assert.Equal(69500000000.0, first.TotalMoney);
            Assert.True(double.IsNaN(first.LastSettlement));
            Assert.True(double.IsNaN(first.LastClose));
            Assert.Equal(33720, collection[7].LastSettlement);
            Assert.Equal(33880, collection[7].LastClose);
        }

        [Fact]
        public void GetData_NullColumns_FollowTheGapRules()
        {
            DataCollection collection = LoadShippedDatabase();

            // ru1105 20110106: only the close is known.
            StockData closeOnly = collection[6];
            Assert.Equal(34020, closeOnly.Open);
            Assert.Equal(34020, closeOnly.MaxPrice);
            Assert.Equal(34020, closeOnly.MinPrice);
            Assert.True(double.IsNaN(closeOnly.Settlement));
            Assert.True(double.IsNaN(closeOnly.TotalMoney));
            Assert.Equal(int.MaxValue, closeOnly.Total);
            Assert.Equal(int.MaxValue, closeOnly.PostionCnt);
            // The next row takes the NULL settlement on as NaN.
            Assert.True(double.IsNaN(collection[5].LastSettlement));
            Assert.Equal(34020, collection[5].LastClose);
            // ru1109 20110303: a NULL settlement with known prices.
            Assert.True(double.IsNaN(collection[3].Settlement));
            Assert.Equal(36480, collection[3].Close);
            // ru1110 20110407: no close, so open, high and low stay NaN.
            Assert.True(double.IsNaN(collection[0].Open));
            Assert.True(double.IsNaN(collection[0].MaxPrice));
            Assert.True(double.IsNaN(collection[0].MinPrice));
            Assert.Equal(0, collection[0].Total);
        }
    }
}
