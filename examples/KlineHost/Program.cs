/*
 * Example host: does only the host program's part. It creates the plug-in, puts its chart in a
 * window, selects an instrument (or restores the saved layout), passes key presses on, and on
 * closing saves the layout and closes the chart. Quotes come from the stand-in host SDK in stubs/.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Xml;
using plc;

namespace KlineHost
{
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            Application app = new Application();
            // The colors the chart reads from the host's application resources.
            app.Resources["fenshiForegroundColor"] = Colors.LightGray;
            app.Resources["fenshiGraphBorderBrush"] = Colors.DimGray;
            app.Resources["KlineUpColor"] = Colors.Red;
            app.Resources["KlineDownColor"] = Colors.LimeGreen;
            app.Resources["KlinePositionBrush"] = Colors.Red;
            app.Resources["foregroundColor"] = Colors.Yellow;

            Kline.Plugin plugin = new Kline.Plugin();
            PluginUC chart = plugin.GetPluginUserControl();
            Window window = new Window() { Title = chart.WindowTitle, Content = chart, Width = 1000, Height = 700, Background = Brushes.Black };
            window.PreviewKeyDown += (sender, e) => e.Handled = chart.OnKeyDownFromParent(e);

            string layoutPath = Path.Combine(AppContext.BaseDirectory, "layout.xml");
            if (File.Exists(layoutPath))
            {
                XmlDocument layout = new XmlDocument();
                layout.Load(layoutPath);
                chart.LoadLayout(layout.DocumentElement);
            }
            else
            {
                CodeInfo[] selected = new CodeInfo[] { API.GetCodeInfo("ru1109", MARKET_TYPE.SHFE) };
                plugin.Notify((int)NotifyType.NotifyOnSelected, new object[] { selected });
            }

            window.Closed += (sender, e) =>
            {
                using (XmlWriter writer = XmlWriter.Create(layoutPath))
                {
                    writer.WriteStartElement("Layout");
                    chart.SaveLayout(writer);
                    writer.WriteEndElement();
                }
                chart.Close();
            };
            app.Run(window);
        }
    }
}
