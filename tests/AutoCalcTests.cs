/*
 * Drives WinAutoPlan and the AutoPlanResultView plug-in end to end with xUnit. Each dialog they
 * open is answered by a WinForms timer, because the code under test blocks in ShowDialog.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Allabex.Revizor.DomainControllers;
using Allabex.Revizor.DomainControllers.AutoCalc;
using AutoCalc.Win.Plugins;
using DAG.Views.Gantt.Windows.Forms;
using DAG.Views.Windows.Forms;
using Xunit;

namespace AutoCalc.Win.Tests
{
    public class AutoCalcTests
    {
        /// <summary>
        /// Two organisations, so a finished plan holds two rows.
        /// </summary>
        private static PlanListController TwoOrgs()
        {
            return new PlanListController
                       {
                           Parameters = new Parameters { Orgs = new[] { "ООО Ромашка", "АО Вектор" }, Start = DateTime.Today, Days = 5 }
                       };
        }

        /// <summary>
        /// Runs the call while a timer answers every modal form that shows up.
        /// </summary>
        private static T Answer<T>(DialogResult answer, Func<T> call)
        {
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 })
            {
                timer.Tick += (sender, e) =>
                {
                    // LastOrDefault picks the newest shown modal form, so nested dialogs are
                    // answered one after another. Setting DialogResult on a modal form closes it.
                    Form modal = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                    if (modal != null)
                        modal.DialogResult = answer;
                };
                timer.Start();
                // The timer only ticks while a message loop runs, here the loop of each ShowDialog
                // inside call. It is disposed once call returns.
                return call();
            }
        }

        [Theory]
        [InlineData(DialogResult.OK, AutoPlanResultState.Save)]
        [InlineData(DialogResult.Yes, AutoPlanResultState.NoSaveAndView)]
        [InlineData(DialogResult.Cancel, AutoPlanResultState.NoSave)]
        public void RunSetsStateFromTheAnswer(DialogResult answer, AutoPlanResultState state)
        {
            PlanListController plc = TwoOrgs();

            // Answering OK, Yes or Cancel must map to Save, NoSaveAndView or NoSave, with both
            // rows planned either way.
            AutoPlanResult result = Answer(answer, () => WinAutoPlan.Run(plc.Parameters, plc));

            Assert.Equal(state, result.State);
            Assert.Equal(2, result.Orgs.Rows.Count);
        }

        [Fact]
        public void RunLogsAFailedCalculationAndReturnsNull()
        {
            TextWriter stderr = Console.Error;
            StringWriter log = new StringWriter();
            // The host logger writes to Console.Error, so swapping in a StringWriter captures the
            // log. The finally block puts the real stream back for later tests.
            Console.SetError(log);
            try
            {
                // Null parameters make the calculation fail, and Run must then return null instead
                // of throwing.
                Assert.Null(WinAutoPlan.Run(null, new PlanListController()));
            }
            finally
            {
                Console.SetError(stderr);
            }

            Assert.Contains("Ошибка", log.ToString());
        }

        [Fact]
        public void CustomizePlanChartsSetsTheStylesOfBothCharts()
        {
            GanttChart gantt = new GanttChart();
            ScheduleChart schedule = new ScheduleChart();
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // Under ru-RU a culture-dependent date would come out day first with dots. The
            // Contains check on styles[1] therefore shows that the invariant M/d/yyyy form is
            // used.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("ru-RU");
            try
            {
                WinAutoPlan.CustomizePlanCharts(gantt, schedule);
                // Calling it twice and still finding 11 styles shows the second call does not pile
                // its styles onto the first call's.
                WinAutoPlan.CustomizePlanCharts(gantt, schedule);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }

            Assert.True(gantt.GanttTable.HideChilds);
            string today = "#" + DateTime.Today.ToString("M/d/yyyy", CultureInfo.InvariantCulture) + "#";
            foreach (HierarchyChart chart in new HierarchyChart[] { gantt, schedule })
            {
                ActivityBarStyle[] styles = chart.ActivityBarStyles.Cast<ActivityBarStyle>().ToArray();
                Assert.Equal(11, styles.Length);
                Assert.Equal("Normal && PLANSTATUSVALUE == 3", styles[0].StyleFor);
                Assert.Contains(today, styles[1].StyleFor);
                Assert.Equal(chart.ActivityToolTip, styles[0].ToolTip);
                Assert.Equal(DockStyle.Fill, chart.Dock);
            }

            // The timeline chart writes text to the right of a bar, and the schedule chart writes
            // it inside the bar.
            Assert.Equal("Reservations", ((ActivityBarStyle)gantt.ActivityBarStyles[0]).RightText.Value);
            Assert.Equal("Name", ((ActivityBarStyle)schedule.ActivityBarStyles[0]).InsideText.Value);
            Assert.Equal(System.Drawing.Color.Red, ((ActivityBarStyle)gantt.ActivityBarStyles[1]).RightText.TextColor);
            Assert.Equal(System.Drawing.Color.Red, ((ActivityBarStyle)schedule.ActivityBarStyles[1]).InsideText.TextColor);
        }

        [Theory]
        [InlineData(DialogResult.OK, 2)]
        [InlineData(DialogResult.Yes, 0)]
        [InlineData(DialogResult.Cancel, 0)]
        public void PluginSavesThePlanOnlyWhenAsked(DialogResult answer, int rows)
        {
            PlanListController plc = TwoOrgs();

            // Only OK merges the two planned rows into the plan list. Yes shows the plan and
            // Cancel drops it, leaving the list empty.
            Answer(answer, () => new AutoPlanResultView().Exec(new ArrayList { plc }));

            Assert.Equal(rows, plc.Plans.Rows.Count);
        }

        [Fact]
        public void PluginRejectsAnythingButAPlanList()
        {
            // The argument count matches, so the failure comes from the string not being a
            // PlanListController.
            Assert.Throws<InvalidCastException>(() => new AutoPlanResultView().Exec(new ArrayList { "CONTROLLER" }));
        }
    }
}
