/*
 * Tests DataPool's date-range copy, its per-code lookup and its time comparer without WPF. Each
 * pool is made with its constructor skipped and three private fields set by reflection, then
 * filled from small hand-built collections. Results are checked as lists of day-of-month numbers,
 * newest first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Kline;
using Kline.DataStruct;
using plc;
using Xunit;

namespace Kline.Tests
{
    public class DataPoolTests
    {
        private static readonly DateTime Jan2 = new DateTime(2011, 1, 2);

        // Bars newest first, as the pool keeps them: Jan 5, 4, 3, 2, each at 15:00.
        private static DataCollection Days()
        {
            DataCollection days = new DataCollection();
            for (int day = 5; day >= 2; day--)
            {
                days.Add(new StockData(day, day, day, day, new DateTime(2011, 1, day, 15, 0, 0), day));
            }
            return days;
        }

        // DataPool's constructor takes a NewKLine, which cannot load without WPF, so the pool is
        // built with the same empty fields that constructor and its initializer give it.
        private static DataPool NewPool()
        {
            // GetUninitializedObject runs no constructor or field initializer, so every other
            // field of the pool stays null or zero. A test of a member that reads another field
            // must set that field here too.
            DataPool pool = (DataPool)RuntimeHelpers.GetUninitializedObject(typeof(DataPool));
            SetField(pool, "lockObject", new object());
            SetField(pool, "dataCollection", new DataCollection());
            SetField(pool, "dataCollectionlist", new List<Klinedata>());
            return pool;
        }

        private static void SetField(DataPool pool, string name, object value)
        {
            // GetField returns null when the name no longer matches a private instance field, and
            // SetValue on that null then throws NullReferenceException, so renaming one of these
            // fields in DataPool breaks these tests here.
            typeof(DataPool).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(pool, value);
        }

        private static List<int> DaysOf(List<StockData> bars)
        {
            return bars.Select(bar => bar.Time.Day).ToList();
        }

        [Fact]
        public void GetSomeTimeData_CopiesFromTheEndDayToTheStartDay_AndGetDataReturnsNewestFirst()
        {
            DataPool pool = NewPool();

            // Days are compared as yyyyMMdd, so the time of day does not matter.
            pool.GetSomeTimeData(Days(), new DateTime(2011, 1, 3), new DateTime(2011, 1, 4, 9, 0, 0));

            Assert.Equal(2, pool.GetTotalCount());
            Assert.Equal(new List<int> { 4, 3 }, DaysOf(pool.GetData()));
        }

        [Fact]
        public void GetSomeTimeData_StartDayMissing_CopiesToTheEnd_EndDayMissing_CopiesNothing()
        {
            DataPool pool = NewPool();
            // The start day Dec 1 is not in the source, so the copy runs from Jan 4 down to the
            // oldest bar, Jan 2.
            pool.GetSomeTimeData(Days(), new DateTime(2010, 12, 1), new DateTime(2011, 1, 4));
            Assert.Equal(new List<int> { 4, 3, 2 }, DaysOf(pool.GetData()));

            DataPool other = NewPool();
            // The start day exists here but the end day Feb 1 does not, and the pool stays empty.
            other.GetSomeTimeData(Days(), Jan2, new DateTime(2011, 2, 1));
            Assert.Equal(0, other.GetTotalCount());
            Assert.Empty(other.GetData());
        }

        [Fact]
        public void GetDataOfCode_SortsNewestFirst_AndAnUnknownCodeGetsNothing()
        {
            CodeInfo ru1109 = new CodeInfo() { Code = "ru1109" };
            DataCollection series = new DataCollection();
            series.Add(new StockData(1, 1, 1, 1, Jan2, 0));
            series.Add(new StockData(3, 3, 3, 3, new DateTime(2011, 1, 3), 0));
            DataPool pool = NewPool();
            // The pool registers a series only in its WPF callbacks, so the test adds one as they do.
            SetField(pool, "dataCollectionlist", new List<Klinedata>() { new Klinedata() { CodeInfo = ru1109, Adata = series } });

            // The series was added oldest first, so the order 3, 2 comes from the lookup sorting
            // it, not from the input.
            Assert.Equal(new List<int> { 3, 2 }, DaysOf(pool.GetData(ru1109)));
            Assert.Equal(2, pool.GetTotalCount(ru1109));
            // A separate CodeInfo with the same Code string finds nothing, so the lookup does not
            // match on the code text.
            CodeInfo unknown = new CodeInfo() { Code = "ru1109" };
            Assert.Empty(pool.GetData(unknown));
            Assert.Equal(0, pool.GetTotalCount(unknown));
        }

        [Fact]
        public void CompareByTime_PutsNewerFirst_AndNullsBeforeEveryBar()
        {
            StockData older = new StockData() { Time = Jan2 };
            StockData newer = new StockData() { Time = Jan2.AddDays(1) };

            // A positive result for (older, newer) places the older bar later in a sort, so the
            // sorted order is newest first.
            Assert.Equal(1, DataPool.CompareByTime(older, newer));
            Assert.Equal(-1, DataPool.CompareByTime(newer, older));
            // Two nulls compare equal, and a null compares below any bar, so a sort places nulls
            // at the front.
            Assert.Equal(0, DataPool.CompareByTime(null, null));
            Assert.Equal(1, DataPool.CompareByTime(older, null));
            Assert.Equal(-1, DataPool.CompareByTime(null, older));
        }
    }
}
