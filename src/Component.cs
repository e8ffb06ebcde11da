/*
 * Base UserControl for chart parts: DataPool, Param and CurrentCodeInfo read straight through to
 * the owning NewKLine, so they can only be used once holder is set. The parameterless constructor
 * leaves holder null and makes the control focusable without a focus outline.
 */
using System.Windows.Controls;
using Kline.DataStruct;
using plc;

namespace Kline
{
    /// <summary>
    /// 组件的父类，提供与设置属性有关的功能
    /// </summary>
    public class Component : UserControl
    {
        protected NewKLine holder;
        public DataPool DataPool
        {
            get
            {
                return holder.DataPool;
            }
        }
        public GraphParam Param
        {
            get
            {
                return holder.GraphParam;
            }
        }

        public CodeInfo CurrentCodeInfo
        {
            get { return holder.CurrentCodeInfo; }
        }
        public Component()
        {
            holder = null;
            Focusable = true;
            FocusVisualStyle = null;
        }

        public Component(NewKLine aHolder)
        {
            holder = aHolder;
        }
    }
}
