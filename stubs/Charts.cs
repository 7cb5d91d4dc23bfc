// Stand-in for the DAG.Views chart controls: the charts show their bound rows as a plain grid and
// keep the bar styles they are given, but draw no bars.
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DAG.Views.Windows.Forms
{
    /// <summary>
    /// A chart of bound rows with bar styles.
    /// </summary>
    public class HierarchyChart : DataGridView
    {
        /// <summary>The tooltip expression of a bar.</summary>
        public string ActivityToolTip { get; set; }

        /// <summary>Holds ActivityBarStyle items.</summary>
        public ArrayList ActivityBarStyles { get; } = new ArrayList();
    }

    public class ScheduleChart : HierarchyChart
    {
    }

    /// <summary>
    /// How the bars of the rows that fit StyleFor look.
    /// </summary>
    public class ActivityBarStyle
    {
        public string ToolTip { get; set; }

        /// <summary>The condition on the row's fields.</summary>
        public string StyleFor { get; set; }

        public ActivityBar Bar { get; set; }

        public ActivityBarText RightText { get; } = new ActivityBarText();

        public ActivityBarText InsideText { get; } = new ActivityBarText();
    }

    public class ActivityBarText
    {
        /// <summary>The row's field shown.</summary>
        public string Value { get; set; }

        public Color TextColor { get; set; }
    }

    public class ActivityBar
    {
        public Color BorderColor { get; set; }

        public Color Color { get; set; }

        public HatchStyle HatchStyle { get; set; }

        public ActivityBarFillStyle FillStyle { get; set; }
    }

    public enum ActivityBarFillStyle
    {
        Vertical
    }
}

namespace DAG.Views.Gantt.Windows.Forms
{
    public class GanttChart : DAG.Views.Windows.Forms.HierarchyChart
    {
        public GanttTable GanttTable { get; } = new GanttTable();
    }

    /// <summary>
    /// The table part of the timeline chart.
    /// </summary>
    public class GanttTable
    {
        public bool HideChilds { get; set; }
    }
}
