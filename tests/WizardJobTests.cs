/*
 * Drives the interactive selection job, which opens a PortSelectWizard, and steers that form from
 * callbacks. RunWizard registers the steps with WizardDriver.WhenShown before making the
 * interactive call, records any exception, closes the wizard so the call can return, and rethrows
 * afterward. The steps copy page dumps, button texts and selected elements into locals, and the
 * assertions run only after the wizard has closed. The last test instead polls the open forms with
 * a timer, because a question dialog appears before any wizard.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using IoHwAbExample;
using torneTec.CmnEcuConfigBaseServices;
using torneTec.SystemDesk.Components.AutomationFacade;
using torneTec.SystemDesk.Plugins.BasicSw.IoHwAb;
using Xunit;

namespace IoHwAbTests
{
    /// <summary>Job 2: Select Interface Elements in interactive mode, through the port selection wizard (under Xvfb).</summary>
    public class WizardJobTests
    {
        /// <summary>Runs the interactive entry point while the steps drive the wizard; their failure closes it.</summary>
        private static void RunWizard(ExampleProject example, Action<Form> steps)
        {
            // Written inside the callback and read after the interactive call returns.
            Exception failure = null;
            // Must be registered before GenerateOrUpdateSignals, which does not return while the
            // wizard is open.
            WizardDriver.WhenShown(wizard =>
            {
                try
                {
                    steps(wizard);
                }
                catch (Exception e)
                {
                    failure = e;
                    // Without this, a failed assertion inside the steps would leave the form open
                    // and the interactive call would not return.
                    wizard.Close();
                }
            });
            IoHwAbConfigGenerator.GenerateOrUpdateSignals(PluginMessageMode.Interactive, example.IoHwAb, example.ModuleConfig);
            // Rethrown only after the call returns, with the step's exception kept as the inner
            // exception.
            if (failure != null)
            {
                throw new Exception("wizard step failed", failure);
            }
        }

        [Fact]
        public void FinishingWithACheckedElementCreatesItsSignal()
        {
            ExampleProject example = Jobs.NewProject();
            string page1 = null, page2 = null, finish = null;
            List<IAutomationBase> selected = null;
            RunWizard(example, wizard =>
            {
                // Page 1 lists interfaces under Library / Interfaces; the dump records which ones
                // are offered.
                page1 = WizardDriver.Dump(WizardDriver.Tree(wizard, 1));
                WizardDriver.Node(WizardDriver.Tree(wizard, 1), "Library", "Interfaces", "If_Speed").Checked = true;
                // Leaving page 1 with If_Speed checked makes page 2 show only that interface's
                // elements, as the page2 assertion confirms.
                WizardDriver.Click(wizard, "buttonNext");
                page2 = WizardDriver.Dump(WizardDriver.Tree(wizard, 2));
                // On the last page the Next button is labelled "&Finish", so the second click ends
                // the wizard.
                finish = WizardDriver.Find<Button>(wizard, "buttonNext").Text;
                WizardDriver.Node(WizardDriver.Tree(wizard, 2), "SensorSwc", "RP_Speed", "If_Speed", "Speed").Checked = true;
                WizardDriver.Click(wizard, "buttonNext");
                // Read while the wizard instance is still in hand, before the callback returns.
                selected = ((torneTec.SystemDesk.Plugins.BasicSw.IoHwAb.Presentation.PortSelectWizard)wizard).SelectedElements;
            });

            Assert.Contains("If_Lamp", page1);
            Assert.DoesNotContain("If_Status", page1);
            // Each non-empty line is trimmed and its first four characters are dropped, leaving
            // the node texts in tree order.
            Assert.Equal(new[] { "SensorSwc", "RP_Speed", "If_Speed", "Speed" }, page2.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0).Select(l => l.Substring(4)));
            Assert.Equal("&Finish", finish);
            Assert.Equal(example.Speed, ((AutomationEntityBase)selected.Single()).EntityObject);
            Assert.Equal("SensorSwc_RP_Speed_Speed", example.IoHwAb.IoHwAbSignal.SenderReceiver.Single().GetName());
        }

        [Fact]
        public void NextWithNothingCheckedKeepsThePageAndCancelSkips()
        {
            ExampleProject example = Jobs.NewProject();
            // This earlier batch selection is why If_Speed is already checked when the wizard
            // opens.
            Jobs.Select(example, example.Speed);
            string error = null;
            bool speedPrechecked = false;
            int page = -1;
            RunWizard(example, wizard =>
            {
                speedPrechecked = WizardDriver.Node(WizardDriver.Tree(wizard, 1), "Library", "Interfaces", "If_Speed").Checked;
                // Leaves no interface checked, so Next must be refused.
                WizardDriver.Node(WizardDriver.Tree(wizard, 1), "Library", "Interfaces", "If_Speed").Checked = false;
                WizardDriver.Click(wizard, "buttonNext");
                // Index 0 means the wizard stayed on the first page.
                page = WizardDriver.Find<TabControl>(wizard, "tabControlWizard").SelectedIndex;
                // The validation text sits in the wizard's private errorProvider field, read by
                // reflection and keyed to the page 1 tree.
                error = ((ErrorProvider)typeof(torneTec.SystemDesk.Plugins.BasicSw.IoHwAb.Presentation.PortSelectWizard)
                    .GetField("errorProvider", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .GetValue(wizard)).GetError(WizardDriver.Tree(wizard, 1));
                WizardDriver.Click(wizard, "buttonCancel");
            });

            Assert.True(speedPrechecked);
            Assert.Equal(0, page);
            Assert.Equal("Select at least one interface.", error);
            // Cancelling logs only the skip and keeps the Speed signal from the batch run.
            Assert.Equal(new[] { "InfoSkipSignalGeneration" }, Jobs.Logged());
            Assert.Equal(1, example.IoHwAb.IoHwAbSignal.SenderReceiver.Count);
        }

        [Fact]
        public void UnresolvedReferenceIsAskedFirstAndNoSkips()
        {
            ExampleProject example = Jobs.NewProject();
            Jobs.Select(example, example.Speed);
            // Breaks the existing reference and adds a second one, so two references fail to
            // resolve.
            Jobs.SpeedSignal(example).DataElementRef[0] = "/System/Gone";
            Jobs.SpeedSignal(example).DataElementRef.Add("/System/AlsoGone");
            bool wizardOpened = false;
            // A Windows Forms timer ticks through the message loop that the open dialog runs, so
            // it fires while the interactive call is still blocked.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                // Set on any tick, so a wizard shown before the question would still be caught.
                wizardOpened |= Application.OpenForms.OfType<torneTec.SystemDesk.Plugins.BasicSw.IoHwAb.Presentation.PortSelectWizard>().Any();
                // The question dialog is recognised only by its visible caption "IoHwAbPlugin".
                Form question = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Text == "IoHwAbPlugin");
                if (question != null)
                {
                    // Stopped before the click so a later tick cannot answer twice.
                    timer.Stop();
                    // The ampersand is removed because button texts may carry a mnemonic marker.
                    question.Controls.OfType<Button>().Single(b => b.Text.Replace("&", "") == "No").PerformClick();
                }
            };
            timer.Start();
            IoHwAbConfigGenerator.GenerateOrUpdateSignals(PluginMessageMode.Interactive, example.IoHwAb, example.ModuleConfig);
            timer.Dispose();

            Assert.False(wizardOpened);
            // Answering No skips the run: the error is logged first, then the skip, and the wizard
            // never opens.
            Assert.Equal(new[] { "ErrReferencesNotResolved", "InfoSkipSignalGeneration" }, Jobs.Logged());
            // The error message holds one child per unresolved reference, two here.
            Assert.Equal(2, torneTec.SystemDesk.Core.RawMessage.Log[0].Children.Count);
        }
    }
}
