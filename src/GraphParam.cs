/*
 * Holds the candle layout numbers the chart draws with and keeps the candle body width in an XML
 * settings file. Gap and SingleBarWidth add up to BarTotalWidth, the horizontal step per candle.
 * That step sets how many candles fit in a width and how far the drawing shifts for
 * RightStartIndex. The setters also raise PropertyChanged for the derived properties, so bindings
 * to Offset and BarTotalWidth follow. The constructor applies defaults and then calls
 * LoadBarWidth, while ModifyBarWidth writes the current width back.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Xml;
using BrarozaCommon;

namespace Kline
{
    /// <summary>
    /// 绘图常量类
    /// </summary>
    public class GraphParam : INotifyPropertyChanged
    {
        #region INotifyPropertyChanged 成员

        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        #endregion

        private int rightStartIndex;
        /// <summary>
        /// Changing it also notifies Offset, which is derived from it.
        /// </summary>
        public int RightStartIndex
        {
            get { return rightStartIndex; }
            set { rightStartIndex = value; OnPropertyChanged("RightStartIndex"); OnPropertyChanged("Offset"); }
        }

        private double gap;
        /// <summary>
        /// Space between candles; changing it also notifies BarTotalWidth and Offset.
        /// </summary>
        public double Gap
        {
            get { return gap; }
            set { gap = value; OnPropertyChanged("Gap"); OnPropertyChanged("BarTotalWidth"); OnPropertyChanged("Offset"); }
        }

        private double singleBarWidth;
        /// <summary>
        /// Candle body width, read from the settings file at construction; changing it also
        /// notifies BarTotalWidth and Offset.
        /// </summary>
        public double SingleBarWidth
        {
            get { return singleBarWidth; }
            set { singleBarWidth = value; OnPropertyChanged("SingleBarWidth"); OnPropertyChanged("BarTotalWidth"); OnPropertyChanged("Offset"); }
        }

        /// <summary>
        /// The left margin is RightStartIndex candle steps; for example, index 10 with width 4 and
        /// gap 3 gives 10 × 7 = 70.
        /// </summary>
        public Thickness Offset
        {
            get
            {
                return new Thickness(rightStartIndex * BarTotalWidth, 0, 0, 0);
            }
        }

        /// <summary>
        /// 蜡烛宽度 = 间距+柱体宽度
        /// </summary>
        public double BarTotalWidth
        {
            get
            {
                return (singleBarWidth + gap);
            }
        }

        /// <summary>
        /// Counts the whole candles that fit in width, truncating the result: 100 / 7 gives 14 with
        /// the defaults, and a zero or negative width gives 0.
        /// </summary>
        public int GetMaxCandleCount(double width)
        {
            int num = (int)(width / (singleBarWidth + gap));
            if (num <= 0)
            {
                return 0;
            }
            return num;
        }

        public GraphParam()
        {
            // Defaults are written to the fields directly, so no PropertyChanged is raised during
            // construction; LoadBarWidth may then replace the width.
            rightStartIndex = 0;
            gap = 3;
            singleBarWidth = 4;
            LoadBarWidth();
        }
        /// <summary>
        /// Writes config/Kline/Kline, the path LoadBarWidth reads, with a value attribute of 4, the
        /// same as the default width; failures are passed to Util.Log and not rethrown.
        /// </summary>
        private static void GenerateXMLFile(string xmlFilePath)
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                XmlElement configElement = xmlDoc.CreateElement("config");
                xmlDoc.AppendChild(configElement);
                //创建一个存储配置项信息的节点
                XmlElement Kline_Node = xmlDoc.CreateElement("Kline");//key节点  
                Kline_Node.SetAttribute("value", "4");
                XmlElement sectionElement = xmlDoc.CreateElement("Kline");
                configElement.AppendChild(sectionElement);
                sectionElement.AppendChild(Kline_Node);
                //保存XML文件  
                xmlDoc.Save(xmlFilePath);
            }
            catch (Exception ex)
            {
                Util.Log("创建Kline配置文件出错" + ex.Message);
            }
        }
        /// <summary>
        /// When the file is missing, it is created and the defaults stay. Otherwise each node at
        /// config/Kline/Kline with an integer value attribute sets the width, so the last valid
        /// node wins, and any other node is only logged. The width is set on the field, so no
        /// PropertyChanged is raised, and Load errors from a malformed file are not caught here.
        /// </summary>
        public void LoadBarWidth()
        {
            string strFileName = AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "Plugins\\Kline\\setting\\ServerInfo.xml";
           
            if (!File.Exists(strFileName))
            {
                GenerateXMLFile(strFileName);
                return;
            }

            XmlDocument xmlDoc = new XmlDocument();
            // A null XmlResolver stops the loader from fetching external DTDs or entities.
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(strFileName);
            XmlNodeList KlineNode = xmlDoc.SelectNodes("config/Kline/Kline");
            if(KlineNode!=null)
            {
                foreach (XmlNode node in KlineNode)
                {
                    int n;
                    if (node.Attributes["value"] != null && int.TryParse(node.Attributes["value"].Value, out n))
                    {
                        singleBarWidth = n;
                        Util.Log("配置蜡柱宽度为:"+singleBarWidth);
                    }
                    else
                    {
                        Util.Log("无法解析Kline配置文件:" + node.OuterXml);
                        
                    }
                }
            }
        }
        /// <summary>
        /// Writes SingleBarWidth into the value attribute of each node found by the same path
        /// LoadBarWidth reads, then saves the file. With no file it does nothing, since only
        /// LoadBarWidth creates the file.
        /// </summary>
        public void ModifyBarWidth()
        {
           
            string strFileName = AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "Plugins\\Kline\\setting\\ServerInfo.xml";
            if (!File.Exists(strFileName))
            {
                return;
            }

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(strFileName);
            XmlNodeList KlineNode = xmlDoc.SelectNodes("config/Kline/Kline");
            if (KlineNode != null)
            {
                foreach (XmlNode node in KlineNode)
                {
                    
                    if (node.Attributes["value"] != null)
                    {
                        node.Attributes["value"].Value = SingleBarWidth.ToString();
                        Util.Log("修改蜡柱宽度为:" + SingleBarWidth);
                    }
                    else
                    {
                        Util.Log("无法解析Kline配置文件:" + node.OuterXml);

                    }
                }
                // The document is saved even when no node matched, which leaves its content
                // unchanged.
                xmlDoc.Save(strFileName);
            }
        }
    }
}
