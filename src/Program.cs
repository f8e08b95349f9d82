using System;
using System.Windows.Forms;

namespace MatrixGrower
{
	internal class Program
	{
		/// <summary>
		/// Windows Forms needs a single-threaded apartment on its UI thread.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.Run(new frmInput());
		}
	}
}
