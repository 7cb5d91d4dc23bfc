using System.Windows.Forms;
using Allabex.Revizor.DomainControllers;
using Allabex.Revizor.DomainControllers.AutoCalc;
using DAG.Views.Gantt.Windows.Forms;
using DAG.Views.Windows.Forms;

namespace AutoCalc.Win
{
    /// <summary>
    /// Runs automatic planning for a plan list and shows its result in the timeline and schedule
    /// charts, each on a tab page of its own.
    /// </summary>
    public class FormDialogAutoView : Form
    {
        private readonly PlanListController plc;
        private readonly GanttChart ganttChart = new GanttChart();
        private readonly ScheduleChart scheduleChart = new ScheduleChart();

        /// <param name="tab">The page shown first: 0 the timeline chart, 1 the schedule chart.</param>
        public FormDialogAutoView(PlanListController plc, int tab)
        {
            this.plc = plc;
            Text = "Автоматическое планирование";
            Width = 800;
            Height = 500;

            WinAutoPlan.CustomizePlanCharts(ganttChart, scheduleChart);

            TabPage ganttPage = new TabPage("Диаграмма Ганта");
            ganttPage.Controls.Add(ganttChart);
            TabPage schedulePage = new TabPage("Расписание");
            schedulePage.Controls.Add(scheduleChart);

            TabControl tabs = new TabControl { Dock = DockStyle.Fill };
            tabs.TabPages.Add(ganttPage);
            tabs.TabPages.Add(schedulePage);
            tabs.SelectedIndex = tab;
            Controls.Add(tabs);
        }

        /// <summary>
        /// Plans, saves the plan to the list when asked and shows it unless it was dropped.
        /// </summary>
        public void Run()
        {
            AutoPlanResult result = WinAutoPlan.Run(plc.Parameters, plc);
            if (result == null || result.State == AutoPlanResultState.NoSave)
                return;

            if (result.State == AutoPlanResultState.Save)
                plc.Save(result);

            ganttChart.DataSource = scheduleChart.DataSource = result.Orgs;
            ShowDialog();
        }
    }
}
