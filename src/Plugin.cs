/*
 * Keeps one NewKLine view and shares it across the host's calls. GetPluginUserControl hands the
 * view out, and the two selection notifications load the chosen CodeInfo into it and then call
 * ShowPluginWindow. Whichever of those calls comes first creates the view. GetCurrentCodeInfos
 * only reads from the view and never creates it.
 */
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using plc;

namespace Kline
{
    public class Plugin : BasePlugin
    {
        /// <summary>
        /// Stays null until the first GetPluginUserControl call or selection notification.
        /// </summary>
        protected NewKLine singleInstance;

        public Plugin()
        {
            singleInstance = null;
        }

        public override PluginUC GetPluginUserControl()
        {
            if (null == singleInstance)
            {
                singleInstance = new NewKLine();
            }
            return singleInstance;
        }

        public override void Notify(int typeVal, object[] paramArray)
        {
            if ((int)NotifyType.NotifySelectStkChanged == typeVal)
            {
                // Stock-change notifications are ignored, so only the two selection types change
                // the chart.
                return;
            }
            else if ((int)NotifyType.NotifyOnSelected == typeVal)
            {
                CodeInfo[] codeInfos = paramArray[0] as CodeInfo[];
                // Only the first instrument in the array is shown, and a null or empty array
                // leaves the view untouched.
                if (null == codeInfos || 0 == codeInfos.Length)
                {
                    return;
                }
                if (null == singleInstance)
                {
                    singleInstance = new NewKLine();
                }
                singleInstance.SetCodeInfo(codeInfos[0]);
                ShowPluginWindow();
            }
            else if ((int)NotifyType.CHNotifyOnSelected == typeVal)
            {
                // This notification carries a single CodeInfo rather than an array.
                CodeInfo codeInfo = paramArray[0] as CodeInfo;
                if (null == singleInstance)
                {
                    singleInstance = new NewKLine();
                }
                singleInstance.SetCodeInfo(codeInfo);
                ShowPluginWindow();
            }
        }

        public override CodeInfo[] GetCurrentCodeInfos()
        {
            if (null != singleInstance)
            {
                List<CodeInfo> cs = new List<CodeInfo>();
                cs.Add(singleInstance.CurrentCodeInfo);
                return cs.ToArray();
            }
            // Returns null, not an empty array, while no view has been created.
            return null;
        }
    }
}
