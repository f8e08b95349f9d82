using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// One window at a time: the tests share the display.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MatrixGrower.Tests
{
	// Drives frmInput on an STA thread of its own, as Program.Main does, and closes every
	// message box that a step shows, so that no modal box is left open.
	internal static class Ui
	{
		public static void WithForm(Action<frmInput> p_act)
		{
			Exception oError = null;
			Thread oThread = new Thread(() => {
				frmInput oForm = new frmInput();
				try {
					oForm.Show();
					Application.DoEvents();
					p_act(oForm);
				}
				catch (Exception e) {
					oError = e;
				}
				finally {
					oForm.Close();
					oForm.Dispose();
				}
			});
			oThread.SetApartmentState(ApartmentState.STA);
			oThread.Start();
			oThread.Join();
			if (oError != null) ExceptionDispatchInfo.Capture(oError).Throw();
		}

		// Runs the step and gives the text of each message box it showed, each closed at once.
		public static List<string> Boxes(Action p_act)
		{
			List<string> astrText = new List<string>();
			System.Windows.Forms.Timer oTimer = new System.Windows.Forms.Timer();
			oTimer.Interval = 50;
			oTimer.Tick += delegate {
				foreach (Form oBox in Application.OpenForms) {
					if (oBox.GetType().Name == "MessageBoxForm") {
						FieldInfo oText = oBox.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
						astrText.Add(oText == null ? oBox.Text : (string)oText.GetValue(oBox));
						oBox.Close();
						break;
					}
				}
			};
			oTimer.Start();
			try {
				p_act();
			}
			finally {
				oTimer.Stop();
				oTimer.Dispose();
			}
			return astrText;
		}

		public static List<string> Click(frmInput p_oForm, string p_strButton)
		{
			return Boxes(() => Get<Button>(p_oForm, p_strButton).PerformClick());
		}

		public static T Get<T>(frmInput p_oForm, string p_strField)
		{
			return (T)typeof(frmInput).GetField(p_strField, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(p_oForm);
		}

		public static object Call(frmInput p_oForm, string p_strMethod, object[] p_aArgs)
		{
			try {
				return typeof(frmInput).GetMethod(p_strMethod, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(p_oForm, p_aArgs);
			}
			catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}
	}
}
