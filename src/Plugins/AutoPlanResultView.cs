/*
 * Plugin that takes one controller argument, checks it is a PlanListController, shows
 * FormDialogAutoView for it modally with a second argument of 0, disposes the form, then returns
 * the base result.
 */
using System.Collections;
using Allabex.Core.Plugins;
using DC = Allabex.Revizor.DomainControllers;

namespace AutoCalc.Win.Plugins
{
	[PluginArguments("CONTROLLER")]
	public class AutoPlanResultView : Plugin
	{
		protected override void CheckArguments(ArrayList argumentsList)
		{
            // Only the first argument is type-checked here, and this happens before the base
            // checks run.
            if (!(argumentsList[0] is DC.PlanListController))
				throw new System.InvalidCastException("Ошибка приведения к PlanListController.");
		
			base.CheckArguments(argumentsList);
		}

		protected override object InternalExec(ArrayList argumentsList)
		{
            FormDialogAutoView form = new FormDialogAutoView((DC.PlanListController)argumentsList[0], 0);
            form.Run();
            form.Dispose();
			
			return base.InternalExec(argumentsList);
		}
	}
}
