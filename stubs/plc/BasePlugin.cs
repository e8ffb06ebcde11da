/*
 * Stand-in for the host program's plug-in base class (plc.BasePlugin); the host program is not
 * rebuilt. A plug-in counts as loaded once it is created, so API.NotifyAllLoadedPlugin reaches it.
 */
using System.Windows;

namespace plc
{
    public abstract class BasePlugin
    {
        protected BasePlugin()
        {
            API.LoadedPlugins.Add(this);
        }

        public abstract PluginUC GetPluginUserControl();

        public abstract void Notify(int typeVal, object[] paramArray);

        public abstract CodeInfo[] GetCurrentCodeInfos();

        /// <summary>Shows and activates the window that holds the plug-in's control, once it has one.</summary>
        public void ShowPluginWindow()
        {
            Window window = Window.GetWindow(GetPluginUserControl());
            if (window != null)
            {
                window.Show();
                window.Activate();
            }
        }
    }
}
