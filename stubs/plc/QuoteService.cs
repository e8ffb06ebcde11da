/*
 * Stand-in for the host program's quote service; the host program is not rebuilt. It answers from
 * daybars.csv beside the program: one day bar a line, each instrument's lines oldest first.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace plc
{
    /// <summary>
    /// Reads daybars.csv once, on the first use of Rows, skipping its header line, and keeps the
    /// split rows for every later call. GetDayBars keeps a code's rows whose date text sorts
    /// ordinally between start and end. GetLatestQuote, which PluginUC calls on each update,
    /// rebuilds all of the instrument's bars each time and stamps the newest one at 15:00:00.
    /// </summary>
    internal static class QuoteService
    {
        private static List<string[]> rows;

        private static List<string[]> Rows
        {
            get
            {
                if (rows == null)
                {
                    // Columns: Code,Date(yyyyMMdd),Open,High,Low,Close,Volume,OpenInterest,Settlement,Money
                    rows = File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "daybars.csv"))
                        .Skip(1).Select(line => line.Split(',')).ToList();
                }
                return rows;
            }
        }

        /// <summary>The instrument's day bars from start to end (yyyyMMdd, both included), oldest first.</summary>
        public static KLineDataPacket GetDayBars(CodeInfo codeInfo, string start, string end)
        {
            KLineDataPacket packet = new KLineDataPacket() { codeInfo = codeInfo };
            foreach (string[] r in Rows)
            {
                if (r[0] == codeInfo.Code && string.CompareOrdinal(r[1], start) >= 0 && string.CompareOrdinal(r[1], end) <= 0)
                {
                    packet.klineDataList.Add(new KLineData()
                    {
                        Time = DateTime.ParseExact(r[1], "yyyyMMdd", CultureInfo.InvariantCulture),
                        Open = Number(r[2]),
                        MaxPrice = Number(r[3]),
                        MinPrice = Number(r[4]),
                        Close = Number(r[5]),
                        Total = (long)Number(r[6]),
                        PostionCnt = (long)Number(r[7]),
                        Settlement = Number(r[8]),
                        TotalMoney = Number(r[9])
                    });
                }
            }
            return packet;
        }

        /// <summary>A quote of the instrument's latest bar, against the bar before it; null without bars.</summary>
        public static RealData GetLatestQuote(CodeInfo codeInfo)
        {
            List<KLineData> bars = GetDayBars(codeInfo, "", "99999999").klineDataList;
            if (bars.Count == 0)
            {
                return null;
            }
            KLineData last = bars[bars.Count - 1];
            KLineData prev = bars.Count > 1 ? bars[bars.Count - 2] : last;
            return new RealData()
            {
                codeInfo = codeInfo,
                time = last.Time.ToString("yyyyMMdd") + "-150000",
                openPrice = last.Open,
                newprice = last.Close,
                maxPrice = last.MaxPrice,
                minPrice = last.MinPrice,
                closePrice = last.Close,
                volumn = last.Total,
                position = last.PostionCnt,
                settlmentPrice = last.Settlement,
                sum = last.TotalMoney,
                prevSettlementPrice = prev.Settlement,
                prevClose = prev.Close
            };
        }

        private static double Number(string text)
        {
            return double.Parse(text, CultureInfo.InvariantCulture);
        }
    }
}
