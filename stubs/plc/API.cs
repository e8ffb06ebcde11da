/*
 * Stand-in for the host program's API (plc.API); the host program is not rebuilt. It keeps the
 * loaded plug-ins and the host's instrument list.
 */
using System.Collections.Generic;

namespace plc
{
    public static class API
    {
        internal static readonly List<BasePlugin> LoadedPlugins = new List<BasePlugin>();

        private static readonly List<CodeInfo> codeInfos = new List<CodeInfo>()
        {
            NewCodeInfo("ru1105", "橡胶1105", 5, MARKET_TYPE.SHFE),
            NewCodeInfo("ru1109", "橡胶1109", 5, MARKET_TYPE.SHFE),
            NewCodeInfo("ru1110", "橡胶1110", 5, MARKET_TYPE.SHFE),
            NewCodeInfo("SR1109", "白糖1109", 1, MARKET_TYPE.CZCE)
        };

        private static CodeInfo NewCodeInfo(string code, string name, double fluct, MARKET_TYPE market)
        {
            return new CodeInfo() { Code = code, Name = name, Fluct = fluct, UpperMarket = new Market() { MarketType = market } };
        }

        /// <summary>Hands the notification, with param as its only argument, to every loaded plug-in.</summary>
        public static void NotifyAllLoadedPlugin(int typeVal, object param)
        {
            foreach (BasePlugin plugin in LoadedPlugins.ToArray())
            {
                plugin.Notify(typeVal, new object[] { param });
            }
        }

        /// <summary>The listed instrument with that code on that market, or null.</summary>
        public static CodeInfo GetCodeInfo(string code, MARKET_TYPE market)
        {
            return codeInfos.Find(c => c.Code == code && c.UpperMarket.MarketType == market);
        }
    }
}
