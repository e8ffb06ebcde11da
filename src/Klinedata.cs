/*
 * Pairs a CodeInfo with its DataCollection; DataPool keeps a list of these pairs and looks series
 * up by CodeInfo.
 */
using Kline.DataStruct;
using plc;

namespace Kline
{
    public class Klinedata
    {
        private CodeInfo codeInfo;
        public CodeInfo CodeInfo
        {
            get { return codeInfo; }
            set { codeInfo = value; }
        }

        private DataCollection adata;
        public DataCollection Adata
        {
            get { return adata; }
            set { adata = value; }
        }
    }
}
