/*
 * Supports the automatic planning UI. Run computes a plan result behind a wait cursor, shows it in
 * FormAPInfo, and turns the user's dialog choice into a state on that result. CustomizePlanCharts
 * prepares a Gantt chart and a schedule chart as a pair. It docks both, clears their bar styles,
 * and gives them one shared tooltip expression. It then adds conditional bar styles whose
 * condition strings are built from plan and revision status values and from today's date.
 * AddActivityBarStyle and CreateActBar build each style and its bar.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Allabex.Core.Logging;
using Allabex.Core.WinViews.Forms;
using Allabex.Revizor.DomainControllers.AutoCalc;
using Allabex.Revizor.Misc;
using DAG.Views.Gantt.Windows.Forms;
using DAG.Views.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Globalization;
using Allabex.Revizor.DomainControllers;

namespace AutoCalc.Win
{
    public static class WinAutoPlan
    {
        /// <summary>
        /// Returns null if AutoPlanController.Get throws. If the dialog throws after that, it
        /// returns the result with whatever State it already had.
        /// </summary>
        public static AutoPlanResult Run(Parameters parameters, PlanListController plc)
        {
            AutoPlanResult apr = null;

            try
            {
                // The wait cursor covers only the computation and is restored before the dialog
                // opens.
                using (new WaitCursor())
                {
                    apr = AutoPlanController.Get(parameters);
                }

                FormAPInfo f = new FormAPInfo(apr.Orgs, plc);
                DialogResult dr = f.ShowDialog();
                // Only the DialogResult is needed after this, so the form is disposed before the
                // branching.
                f.Dispose();
                // OK maps to Save and Yes maps to NoSaveAndView. Every other result, such as
                // Cancel, No or closing the window, falls through to NoSave.
                if (dr == DialogResult.OK)
                {
                    apr.State = AutoPlanResultState.Save;
                    return apr;
                }

                if (dr == DialogResult.Yes)
                {
                    apr.State = AutoPlanResultState.NoSaveAndView;
                    return apr;
                }

                apr.State = AutoPlanResultState.NoSave;
                return apr;
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so callers must cope with a null or
                // partly set result.
                Loggers.Main.Error("Ошибка", ex);
            }

            return apr;
        }

        /// <summary>
        /// Copies the chart's current ActivityToolTip string into the style, so the tooltip must be
        /// set on the chart before styles are added. Gantt charts label the right side of the bar
        /// with "Reservations". Schedule charts label inside the bar with "Name". Any other chart
        /// type gets no label text. Passing Color.Empty keeps the default text colour. The return
        /// value comes from ActivityBarStyles.Add, and the callers here ignore it.
        /// </summary>
        private static int AddActivityBarStyle(HierarchyChart chart, string style, Color color, Color textColor)
        {
            ActivityBarStyle activityBarStyle = new ActivityBarStyle
                                                    {
                                                        ToolTip = chart.ActivityToolTip,
                                                        StyleFor = style,
                                                        Bar = CreateActBar(color)
                                                    };

            ActivityBarText text = null;
            if (chart is GanttChart)
            {
                text = activityBarStyle.RightText;
            }
            else if (chart is ScheduleChart)
            {
                text = activityBarStyle.InsideText;
            }

            if (text != null)
            {
                text.Value = chart is GanttChart ? "Reservations" : "Name";
                if (textColor != Color.Empty)
                    text.TextColor = textColor;
            }

            return chart.ActivityBarStyles.Add(activityBarStyle);
        }

        /// <summary>
        /// Every bar gets a black border, a 50 percent hatch and a vertical fill, so styles differ
        /// only by fill colour and text.
        /// </summary>
        private static ActivityBar CreateActBar(Color color)
        {
            return new ActivityBar
                       {
                           BorderColor = Color.Black,
                           Color = color,
                           HatchStyle = HatchStyle.Percent50,
                           FillStyle = ActivityBarFillStyle.Vertical
                       };
        }

        /// <summary>
        /// Clearing both style lists first keeps styles from piling up when this is called again on
        /// the same charts.
        /// </summary>
        public static void CustomizePlanCharts(GanttChart ganttChart, ScheduleChart scheduleChart)
        {
            ganttChart.Dock = scheduleChart.Dock = DockStyle.Fill;
            ganttChart.ActivityBarStyles.Clear();
            scheduleChart.ActivityBarStyles.Clear();

            // Assigned before any AddActivityBarStyle call, because each style copies this value
            // when it is created.
            scheduleChart.ActivityToolTip =
                ganttChart.ActivityToolTip =
                "'Плановое мероприятие: ' + ((Name != '')? Name : ID) + '\\n' + $startTime + ' : ' + StartTime + '\\n' + $endTime + ' : ' + DT2" +
                "+ '     ' + $duration + ' : ' + Duration";

            // цвета
            Color
                colorManually = Attributes.GetVisibleBackgroundColorAttribute(typeof(PlanOrgStatus), PlanOrgStatus.Manually.ToString()).Color,
                colorStarted = Attributes.GetVisibleBackgroundColorAttribute(typeof(RevizStatus), RevizStatus.Start.ToString()).Color,
                colorAct = Attributes.GetVisibleBackgroundColorAttribute(typeof(RevizStatus), RevizStatus.Act.ToString()).Color,
                colorPlanActive = Color.FromArgb(255, 230, 230),
                colorPlannedActive = Color.FromArgb(210, 255, 210),
                colorStartActive = Color.FromArgb(255, 255, 235),
                colorActActive = Color.FromArgb(245, 245, 245),
                colorActiveFont = Color.FromArgb(95, 95, 95),
                colorActiveFontExpired = Color.FromArgb(150, 150, 150),
                colorPlanActiveExpired = Color.FromArgb(255, 125, 125),
                colorPlannedActiveExpired = Color.FromArgb(255, 140, 140);

            string style;

            // Three base colours come from the visible-background attributes on the status enums,
            // and the rest are fixed RGB values. This first pair covers manually planned rows on
            // both charts.
            style = string.Format("Normal && PLANSTATUSVALUE == {0}", (int)PlanOrgStatus.Manually);
            AddActivityBarStyle(ganttChart, style, colorManually, Color.Empty);
            AddActivityBarStyle(scheduleChart, style, colorManually, Color.Empty);


            // просроченные как реальные, так и запланированные - красные
            style = string.Format(
                "(DTR1 <= #{0}# && REVIZSTATUS < {1}) || (DTR2 <= #{0}# && REVIZSTATUS < {2}) || (StartTime <= #{0}# && REVIZSTATUS == -1)",
                DateTime.Now.ToString("M/d/yyyy", CultureInfo.InvariantCulture),
                (int)RevizStatus.Start,
                (int)RevizStatus.Act
                );
            // Dates are written with the invariant culture as month/day/year inside #…# literals,
            // so the expression does not depend on the user's locale. Today is read once per
            // string, which fixes the overdue test to the day this method runs. On the Gantt chart
            // a row is overdue if DTR1 has passed before it started, DTR2 has passed before it
            // reached Act, or StartTime has passed with REVIZSTATUS -1.
            AddActivityBarStyle(ganttChart, style, colorManually, Color.Red);

            style = string.Format(
                "(StartTime <= #{0}# && REVIZSTATUS < {1}) || (DT2 <= #{0}# && REVIZSTATUS < {2})",
                DateTime.Now.ToString("M/d/yyyy", CultureInfo.InvariantCulture),
                (int)RevizStatus.Start,
                (int)RevizStatus.Act);
            // The schedule chart tests StartTime and DT2 instead of DTR1 and DTR2. Overdue bars
            // keep the manual colour and get red text.
            AddActivityBarStyle(scheduleChart, style, colorManually, Color.Red);


            // запланированные ревизии - зелёные
            style = string.Format("Normal && PLANSTATUSVALUE == {0}", (int)PlanOrgStatus.Planned);
            // Planned rows share a green fill, but the Gantt text is the lighter grey and the
            // schedule text the darker grey.
            AddActivityBarStyle(ganttChart, style, colorPlannedActive, colorActiveFontExpired);
            AddActivityBarStyle(scheduleChart, style, colorPlannedActive, colorActiveFont);


            // просроченные ревизии - красный
            style = string.Format(
                "((DTR1 <= #{0}# && REVIZSTATUS < {1}) || (DTR2 <= #{0}# && REVIZSTATUS < {2}) || (StartTime <= #{0}# && REVIZSTATUS == -1)) && PLANSTATUSVALUE == {3}",
                DateTime.Now.ToString("M/d/yyyy", CultureInfo.InvariantCulture),
                (int)RevizStatus.Start,
                (int)RevizStatus.Act,
                (int)PlanOrgStatus.Planned
                );
            // Same overdue test as above, limited to Planned rows, with a pink-red text colour on
            // the green bar.
            AddActivityBarStyle(ganttChart, style, colorPlannedActive, colorPlannedActiveExpired);


            style = string.Format(
                "((StartTime <= #{0}# && REVIZSTATUS < {1}) || (DT2 <= #{0}# && REVIZSTATUS < {2})) && PLANSTATUSVALUE == {3}",
                DateTime.Now.ToString("M/d/yyyy", CultureInfo.InvariantCulture),
                (int)RevizStatus.Start,
                (int)RevizStatus.Act,
                (int)PlanOrgStatus.Planned);
            // Schedule variant of the planned-and-overdue style, using the schedule date fields.
            AddActivityBarStyle(scheduleChart, style, colorPlannedActive, colorPlanActiveExpired);


            // начатые ревизии
            style = string.Format("REVIZSTATUS == {0}", (int)RevizStatus.Start);
            AddActivityBarStyle(ganttChart, style, colorStarted, Color.Empty);
            AddActivityBarStyle(scheduleChart, style, colorStarted, Color.Empty);

            // Started revisions get a general style, plus a Planned-only variant with a lighter
            // fill and grey text.
            style = string.Format("REVIZSTATUS == {0} && PLANSTATUSVALUE == {1}", (int)RevizStatus.Start, (int)PlanOrgStatus.Planned);
            AddActivityBarStyle(ganttChart, style, colorStartActive, colorActiveFontExpired);
            AddActivityBarStyle(scheduleChart, style, colorStartActive, colorActiveFont);


            // законченные ревизии с актом
            style = string.Format("REVIZSTATUS == {0}", (int)RevizStatus.Act);
            AddActivityBarStyle(ganttChart, style, colorAct, Color.Empty);
            AddActivityBarStyle(scheduleChart, style, colorAct, Color.Empty);

            // The Act styles repeat the Started pattern: a general style and a Planned-only
            // variant.
            style = string.Format("REVIZSTATUS == {0} && PLANSTATUSVALUE == {1}", (int)RevizStatus.Act, (int)PlanOrgStatus.Planned);
            AddActivityBarStyle(ganttChart, style, colorActActive, colorActiveFontExpired);
            AddActivityBarStyle(scheduleChart, style, colorActActive, colorActiveFont);


            // законченные ревизии без акта
            style = string.Format("PLANSTATUSVALUE == {0}", (int)PlanOrgStatus.Finished);
            AddActivityBarStyle(ganttChart, style, colorPlanActive, colorActiveFontExpired);
            AddActivityBarStyle(scheduleChart, style, colorPlanActive, colorActiveFont);


            // текущие активности и события: голубой цвет
            AddActivityBarStyle(ganttChart, "IsCurrent", Color.SkyBlue, Color.Empty);
            AddActivityBarStyle(scheduleChart, "IsCurrent", Color.SkyBlue, Color.Empty);

            // A current item whose StartTime has passed while REVIZSTATUS is still -1 keeps the
            // blue fill but gets red text.
            style = string.Format("IsCurrent && (StartTime <= #{0}# && REVIZSTATUS == -1)", DateTime.Now.ToString("M/d/yyyy", CultureInfo.InvariantCulture));
            AddActivityBarStyle(ganttChart, style, Color.SkyBlue, Color.Red);
            AddActivityBarStyle(scheduleChart, style, Color.SkyBlue, Color.Red);

            ganttChart.GanttTable.HideChilds = true;
        }
    }
}
