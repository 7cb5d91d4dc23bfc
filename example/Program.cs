// Does the host's part: makes a plan list that plans the organisations named on the command line,
// runs the AutoPlanResultView plug-in on it and prints how many rows the plan list then holds.
using System;
using System.Collections;
using Allabex.Revizor.DomainControllers;
using Allabex.Revizor.DomainControllers.AutoCalc;
using AutoCalc.Win.Plugins;

namespace Example
{
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            PlanListController plc = new PlanListController
                                         {
                                             Parameters = new Parameters { Orgs = args, Start = DateTime.Today, Days = 5 }
                                         };
            new AutoPlanResultView().Exec(new ArrayList { plc });
            Console.WriteLine(plc.Plans.Rows.Count);
        }
    }
}
