// Stand-in for the domain layer of the host program (Allabex.Revizor): statuses with their colours,
// the plan list and a plain planning engine, with only the members that AutoCalc.Win calls.
using System;
using System.Data;
using System.Drawing;
using Allabex.Revizor.DomainControllers.AutoCalc;

namespace Allabex.Revizor.Misc
{
    /// <summary>
    /// The background colour that an enum value is shown with.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class VisibleBackgroundColorAttribute : Attribute
    {
        public VisibleBackgroundColorAttribute(string colorName)
        {
            Color = Color.FromName(colorName);
        }

        public Color Color { get; private set; }
    }

    public static class Attributes
    {
        /// <summary>
        /// Reads the attribute off the field <paramref name="name"/> of <paramref name="type"/>.
        /// </summary>
        public static VisibleBackgroundColorAttribute GetVisibleBackgroundColorAttribute(Type type, string name)
        {
            return (VisibleBackgroundColorAttribute)Attribute.GetCustomAttribute(type.GetField(name), typeof(VisibleBackgroundColorAttribute));
        }
    }

    public enum PlanOrgStatus
    {
        Planned = 0,
        Finished = 1,
        [VisibleBackgroundColor("Khaki")]
        Manually = 3
    }

    public enum RevizStatus
    {
        [VisibleBackgroundColor("LightSalmon")]
        Start,
        [VisibleBackgroundColor("LightGray")]
        Act
    }
}

namespace Allabex.Revizor.DomainControllers.AutoCalc
{
    /// <summary>
    /// Settings of automatic planning.
    /// </summary>
    public class Parameters
    {
        /// <summary>Names of the organisations to plan.</summary>
        public string[] Orgs { get; set; }

        public DateTime Start { get; set; }

        /// <summary>The days one audit takes.</summary>
        public int Days { get; set; }
    }

    public enum AutoPlanResultState
    {
        NoSave,
        Save,
        NoSaveAndView
    }

    public class AutoPlanResult
    {
        public DataTable Orgs { get; set; }

        public AutoPlanResultState State { get; set; }
    }

    /// <summary>
    /// A plain stand-in for the planning engine.
    /// </summary>
    public static class AutoPlanController
    {
        /// <summary>
        /// Lays one audit per organisation one after another from Start, each Days long.
        /// </summary>
        public static AutoPlanResult Get(Parameters parameters)
        {
            DataTable orgs = new DataTable("Orgs");
            orgs.Columns.Add("ID", typeof(int));
            orgs.Columns.Add("Name", typeof(string));
            orgs.Columns.Add("StartTime", typeof(DateTime));
            orgs.Columns.Add("DT2", typeof(DateTime));

            DateTime start = parameters.Start;
            for (int i = 0; i < parameters.Orgs.Length; i++)
            {
                orgs.Rows.Add(i + 1, parameters.Orgs[i], start, start.AddDays(parameters.Days));
                start = start.AddDays(parameters.Days);
            }

            return new AutoPlanResult { Orgs = orgs };
        }
    }
}

namespace Allabex.Revizor.DomainControllers
{
    /// <summary>
    /// The host's plan list.
    /// </summary>
    public class PlanListController
    {
        /// <summary>The auto-plan settings the host holds for the list.</summary>
        public Parameters Parameters { get; set; }

        public DataTable Plans { get; } = new DataTable("Plans");

        public void Save(AutoPlanResult result)
        {
            Plans.Merge(result.Orgs);
        }
    }
}
