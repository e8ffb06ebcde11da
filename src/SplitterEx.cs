/*
 * The row splitter NewKLine places between the chart panes: a GridSplitter that the user drags to
 * share the height between the pane above and the pane below.
 */
using System.Windows.Controls;

namespace Kline
{
    public class SplitterEx : GridSplitter
    {
        public SplitterEx()
        {
            ResizeDirection = GridResizeDirection.Rows;
            ResizeBehavior = GridResizeBehavior.PreviousAndNext;
        }
    }
}
