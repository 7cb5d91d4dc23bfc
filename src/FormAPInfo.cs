/*
 * Shows the planned organisations in a read-only grid and hands the user's choice back only
 * through the form's DialogResult. It keeps no state and handles no click events, because a button
 * with a DialogResult closes a form shown with ShowDialog and sets that result.
 */
using System.Data;
using System.Windows.Forms;
using Allabex.Revizor.DomainControllers;

namespace AutoCalc.Win
{
    /// <summary>
    /// Lists the planned organisations and asks what to do with the plan: OK saves it, Yes shows it
    /// without saving, Cancel drops it.
    /// </summary>
    public class FormAPInfo : Form
    {
        public FormAPInfo(DataTable orgs, PlanListController plc)
        {
            Text = "Результат автоматического планирования";
            Width = 640;
            Height = 400;
            StartPosition = FormStartPosition.CenterParent;

            // Turning off AllowUserToAddRows keeps the empty new-row line out of this read-only
            // grid.
            DataGridView grid = new DataGridView
                                    {
                                        Dock = DockStyle.Fill,
                                        ReadOnly = true,
                                        AllowUserToAddRows = false,
                                        DataSource = orgs
                                    };

            FlowLayoutPanel buttons = new FlowLayoutPanel
                                          {
                                              Dock = DockStyle.Bottom,
                                              AutoSize = true,
                                              FlowDirection = FlowDirection.RightToLeft
                                          };
            // With RightToLeft flow the first button added sits rightmost, so from the right the
            // row reads Cancel, view, save.
            buttons.Controls.Add(new Button { Text = "Отмена", DialogResult = DialogResult.Cancel, AutoSize = true });
            buttons.Controls.Add(new Button { Text = "Просмотр без сохранения", DialogResult = DialogResult.Yes, AutoSize = true });
            buttons.Controls.Add(new Button { Text = "Сохранить", DialogResult = DialogResult.OK, AutoSize = true });

            // The grid goes in before the button panel, so the panel, added last, takes the bottom
            // strip first and the Fill grid gets what is left; swapped, the grid would lie under
            // the buttons.
            Controls.Add(grid);
            Controls.Add(buttons);
        }
    }
}
