/*
 * Stand-in for the host program's instrument types (plc.CodeInfo and its market); the host
 * program is not rebuilt. Only the members the plug-in reads are here.
 */
namespace plc
{
    public enum MARKET_TYPE
    {
        SHFE,
        DCE,
        CZCE,
        CFFEX
    }

    public class Market
    {
        public MARKET_TYPE MarketType { get; set; }
    }

    public class CodeInfo
    {
        public string Code { get; set; }
        public string Name { get; set; }
        /// <summary>Smallest price step; its decimals set how prices are printed.</summary>
        public double Fluct { get; set; }
        public Market UpperMarket { get; set; }
    }
}
