/*
 * Stand-in for the host program's plug-in control (plc.PluginUC); the host program is not rebuilt.
 * The request calls go to the stand-in quote service, whose answers come back through the
 * callbacks on the control's dispatcher after the call returns, as a server's answer would: the
 * history first, then the snapshot, then an update every 3 seconds until ClearUpdate.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using System.Xml;

namespace plc
{
    public class PluginUC : UserControl
    {
        private readonly List<CodeInfo> updateCodes = new List<CodeInfo>();
        private DispatcherTimer updateTimer;

        public string WindowTitle { get; set; }

        public virtual bool OnKeyDownFromParent(KeyEventArgs e)
        {
            return false;
        }

        public virtual bool OnKeyUpFromParent(KeyEventArgs e)
        {
            return false;
        }

        public virtual void OnActivate()
        {
        }

        public virtual void Close()
        {
        }

        public virtual void SaveLayout(XmlWriter storeWriter)
        {
        }

        public virtual void LoadLayout(XmlElement documentContentElement)
        {
        }

        public virtual void OnReceiveKLineCallBack(KLineDataPacket kLineDataList)
        {
        }

        public virtual void OnReceiveSnapShotOrUpdateCallBack(RealData realData)
        {
        }

        /// <summary>Asks for the day bars of codeInfo from start to end, both yyyyMMdd.</summary>
        public void RequestKLine(CodeInfo codeInfo, string start, string end)
        {
            KLineDataPacket packet = QuoteService.GetDayBars(codeInfo, start, end);
            Dispatcher.BeginInvoke(new Action(() => OnReceiveKLineCallBack(packet)));
        }

        /// <summary>Asks for a snapshot of each instrument and its updates from then on.</summary>
        public void RequestSnapShotPlusUpdate(List<CodeInfo> codeInfos)
        {
            foreach (CodeInfo codeInfo in codeInfos)
            {
                if (!updateCodes.Contains(codeInfo))
                {
                    updateCodes.Add(codeInfo);
                }
            }
            if (updateTimer == null)
            {
                updateTimer = new DispatcherTimer(DispatcherPriority.Background, Dispatcher);
                updateTimer.Interval = TimeSpan.FromSeconds(3);
                updateTimer.Tick += (sender, e) => SendUpdates();
            }
            updateTimer.Start();
            // Background priority runs after the history answers already queued at Normal.
            Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(SendUpdates));
        }

        /// <summary>Stops the updates of these instruments.</summary>
        public void ClearUpdate(List<CodeInfo> codeInfos)
        {
            updateCodes.RemoveAll(c => codeInfos.Contains(c));
            if (updateCodes.Count == 0 && updateTimer != null)
            {
                updateTimer.Stop();
            }
        }

        private void SendUpdates()
        {
            foreach (CodeInfo codeInfo in updateCodes.ToArray())
            {
                RealData realData = QuoteService.GetLatestQuote(codeInfo);
                if (realData != null)
                {
                    OnReceiveSnapShotOrUpdateCallBack(realData);
                }
            }
        }
    }
}
