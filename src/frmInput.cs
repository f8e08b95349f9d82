/*
 * Grows a base-year trip matrix to a future year for each row of a batch grid, balancing it to
 * targets taken from a future internal matrix. btnGo_Click checks the shared inputs and every grid
 * row, then calls ProcessFile once per row. ProcessFile reads the RSA tables from an Access
 * database over OLE DB and loads three clsMatrix files. It derives a row goal and a column goal
 * for each zone, seeds empty rows and columns in SeedArray (which uses CalculateMins), balances
 * with DoFratar, and writes a TAZ file and an RSA file. All work runs on the UI thread, and
 * progress reaches the status strip through the form's own IProgress implementation.
 */
using System;
using System.Windows.Forms;
using System.Data.OleDb;
using System.IO;

namespace MatrixGrower
{
	/// <summary>
	/// The form passes itself as the IProgress argument to every clsMatrix it creates, so status
	/// text from those objects also lands on this form's status strip.
	/// </summary>
	internal class frmInput : System.Windows.Forms.Form, IProgress
	{
		private System.Windows.Forms.ToolStripPanel leftRaftingContainer;
		private System.Windows.Forms.ToolStripPanel leftRaftingContainer1;
		private System.Windows.Forms.ToolStripPanel topRaftingContainer;
		private System.Windows.Forms.ToolStripPanel bottomRaftingContainer;
		private System.Windows.Forms.Button btnGo;
		private System.Windows.Forms.StatusStrip statusStrip1;
		/// <summary>
		/// Status label text set by IProgress.UpdateStatus; a null text there leaves this label
		/// unchanged.
		/// </summary>
		private System.Windows.Forms.ToolStripStatusLabel stpStatus;
		/// <summary>
		/// Progress bar driven by IProgress.UpdateStatus; every caller in this form passes a
		/// percentage from 0 to 100.
		/// </summary>
		private System.Windows.Forms.ToolStripProgressBar statusValueToolStripProgressBar;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox txtGrowthRate;
		private System.Windows.Forms.TextBox txtYears;
		private System.Windows.Forms.TextBox txtDistanceFile;
		private System.Windows.Forms.Button btnBrowseDist;
		private System.Windows.Forms.TextBox txtConvergence;
		private System.Windows.Forms.TextBox txtIterations;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		/// <summary>
		/// Batch grid with four columns: future II file, base BR file, output name without
		/// extension, and status. Each file cell shows only the file name in Value and keeps the
		/// full path in ToolTipText; the processing code reads only ToolTipText.
		/// </summary>
		private System.Windows.Forms.DataGridView dgBatch;
		private System.Windows.Forms.Button btnNewRow;
		private System.Windows.Forms.Button btnDelete;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn7;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox txtDB;
		private System.Windows.Forms.Button btnBrowseDB;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		//-Implementation--------------------------------------------------------
		public frmInput()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Reads and checks the global inputs in form order and returns at the first bad one after
		/// showing a message, so nothing runs on partial input.
		/// </summary>
		private void btnGo_Click(object sender, EventArgs e) {
			float fltGrowthRate;
			try {
				// Get all the inputs and start up MatrixGrower
				fltGrowthRate = Convert.ToSingle(txtGrowthRate.Text);
			}
			catch {
				MessageBox.Show("The growth rate is not a number","Error");
				return;
			}

			int intNumberOfYears;
			try {
				intNumberOfYears = Convert.ToInt32(txtYears.Text);
			}
			catch {
				MessageBox.Show("The number of years is not an integer","Error");
				return;
			}

			string strTAZDistanceFile;
			// The empty check comes first so the message can say the path is missing, rather than
			// saying the file does not exist.
			if (txtDistanceFile.Text.Length == 0) {
				MessageBox.Show("Enter the path to the TAZ distance file", "Error");
				return;
			}
			if (!File.Exists(txtDistanceFile.Text)) {
				MessageBox.Show("The path to the TAZ distance file does not exist", "Error");
				return;
			}
			strTAZDistanceFile = txtDistanceFile.Text;

			string strDBFile;
			if (txtDB.Text.Length == 0) {
				MessageBox.Show("Enter the path to the database file", "Error");
				return;
			}
			if (!File.Exists(txtDB.Text)) {
				MessageBox.Show("The path to the database file does not exist", "Error");
				return;
			}
			strDBFile = txtDB.Text;

			int intMaxNumberOfIterations;
			try {
				intMaxNumberOfIterations = Convert.ToInt32(txtIterations.Text);
			}
			catch {
				MessageBox.Show("Invalid value for the number of iterations","Error");
				return;
			}

			float fltConvergenceCriteria;
			try {
				// Parsed as double and then narrowed to float; DoFratar compares relative errors
				// against this value, so 0.10 allows a 10 percent miss on each row and column
				// goal.
				fltConvergenceCriteria = (float)Convert.ToDouble(txtConvergence.Text);
			}
			catch {
				MessageBox.Show("Invalid value for the convergence criteria","Error");
				return;
			}

			int i;
			string strBaseYearTAZBRFileInDataTable;
			string strFutureTAZIIFileInDataTable;
			string strOutputFileInDataTable;

			// Check validity of inputs
			for (i = 0; i < dgBatch.Rows.Count; i++) {
				// Paths come from ToolTipText, which holds the full path, and not from Value,
				// which holds only the displayed file name.
				strFutureTAZIIFileInDataTable = dgBatch.Rows[i].Cells[0].ToolTipText; 
				strBaseYearTAZBRFileInDataTable = dgBatch.Rows[i].Cells[1].ToolTipText; 

				if (strFutureTAZIIFileInDataTable.Length == 0) {
					MessageBox.Show("You must enter an input II file for row " + Convert.ToString(i));
					return;
				}
				if (!File.Exists(strFutureTAZIIFileInDataTable)) {
					MessageBox.Show("File " + strFutureTAZIIFileInDataTable + " does not exist");
					return;
				}
				if (strBaseYearTAZBRFileInDataTable.Length == 0) {
					MessageBox.Show("You must enter an input BR file for row " + Convert.ToString(i));
					return;
				}
				if (!File.Exists(strBaseYearTAZBRFileInDataTable)) {
					MessageBox.Show("File " + strBaseYearTAZBRFileInDataTable + " does not exist");
					return;
				}
			} // for

			for (i = 0; i < dgBatch.Rows.Count; i++) {
				strFutureTAZIIFileInDataTable = dgBatch.Rows[i].Cells[0].ToolTipText; 
				strBaseYearTAZBRFileInDataTable = dgBatch.Rows[i].Cells[1].ToolTipText; 
				// The output path is not checked; it is a base name, and ProcessFile adds its own
				// suffixes.
				strOutputFileInDataTable = dgBatch.Rows[i].Cells[2].ToolTipText; 
				
				DateTime startTime = DateTime.Now;

				int intNumberOfIterations = 0;
				// Runs synchronously on the UI thread; the grid and form stay responsive only
				// through the DoEvents call in UpdateStatus.
				ProcessFile(fltGrowthRate,
					intNumberOfYears,
					strDBFile,
					strBaseYearTAZBRFileInDataTable,
					strTAZDistanceFile,
					strFutureTAZIIFileInDataTable,
					strOutputFileInDataTable,
					intMaxNumberOfIterations,
					fltConvergenceCriteria,
					out intNumberOfIterations);

				TimeSpan elapsedTime = DateTime.Now - startTime;

				// The status column is shown the first time a row completes.
				dgBatch.Columns[3].Visible = true;
				// The minutes are truncated by the int cast, so a run of 59 seconds reports 0
				// minutes.
				dgBatch.Rows[i].Cells[3].Value = "Completed after " + Convert.ToString(intNumberOfIterations) + " iterations and " + Convert.ToString((int)elapsedTime.TotalMinutes) + " minutes";
			} // for

		} // btnGo_Click

		/// <summary>
		/// Explicit interface implementation, so calls inside this form cast this to IProgress. A
		/// null text updates only the bar. DoEvents repaints the form and handles queued input
		/// during the long calculation.
		/// </summary>
		void IProgress.UpdateStatus(string p_strStatusText, int p_intPercentDone) {
			// Display process updates on the status bar
			if (p_strStatusText != null) {
				stpStatus.Text = p_strStatusText;
			}
			statusValueToolStripProgressBar.Value = p_intPercentDone;
			Application.DoEvents();
		} // IProgress.UpdateStatus

		/// <summary>
		/// Runs one batch row end to end, and the order matters. Base totals are captured before
		/// seeding. Seeding reads the marginals from the Calculate call just before it. Fixed zone
		/// blocks are zeroed after seeding, then totals are recomputed before balancing. The
		/// iteration count comes back through rp_intNumberOfIterations.
		/// </summary>
		private void ProcessFile(float p_fltGrowthRate,
			int p_intNumberOfYears,
			string p_strDBFile,
			string p_strBaseBRFile,
			string p_strTAZDistanceFile,
			string p_strFutureIIFile,
			string p_strOutputFile,
			int p_intMaxNumberOfIterations,
			float p_fltConvergenceCriteria,
			out int rp_intNumberOfIterations) {

			// Compound growth over the given years. For example, a rate of 2.5 over 29 years gives
			// 1.025^29, about 2.046.
			float fltGrowthFactor = (float)Math.Pow((float)(1 + (p_fltGrowthRate / 100)), p_intNumberOfYears);

			int intNumberOfTAZs = 0;      // to be set below with a count of the rows in the vwTAZRSA view 
			int intNumberOfRSAs = 0;      // to be set below with a count of the rows in the tblRSA table

			// Database connection used to read the RSA table and the TAZ to RSA mapping
			string cnSQL = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + p_strDBFile + ";Persist Security Info=False";

			string strSQL;
			int[] intaFlattenedRSAArray;
			int[] intaTAZToRSAArray;

			// Read the RSA table
			OleDbConnection conn = new OleDbConnection(cnSQL);
			try	{
				int intRSAIndex;
				// The query runs twice: the first reader only counts rows to size the array, and
				// the second fills it.
				strSQL = "SELECT RSAIndex, RSA FROM tblRSA ORDER BY RSAIndex";
				using (OleDbCommand cmdRSA = new OleDbCommand(strSQL,conn)) {
					conn.Open();

					// Count the RSAs
					OleDbDataReader drRSA = cmdRSA.ExecuteReader();
					while (drRSA.Read()) {
						intNumberOfRSAs++;
					} // while
					drRSA.Close();

					// Sized count+1 so the array can be indexed directly by RSAIndex from 1; slot
					// 0 is unused. Every RSAIndex in the table must lie from 0 to the row count,
					// or the fill loop goes out of range.
					intaFlattenedRSAArray = new int[intNumberOfRSAs+1];
					drRSA = cmdRSA.ExecuteReader();
					while (drRSA.Read())
					{
						intRSAIndex = drRSA.GetInt32(0);
						// The mapping is indexed by RSAIndex and stores the RSA value. It is
						// filled but not read again in this method.
						intaFlattenedRSAArray[intRSAIndex] = drRSA.GetInt32(1);
					}
					drRSA.Close();
				} // using

				// Read the TAZ to RSA table
				strSQL = "SELECT TAZ, RSAIndex FROM vwTAZRSA ORDER BY TAZ";
				using (OleDbCommand cmdTAZToRSA = new OleDbCommand(strSQL,conn)) {
					OleDbDataReader drTAZToRSA = cmdTAZToRSA.ExecuteReader();
					// Count the TAZs
					while (drTAZToRSA.Read()) {
						intNumberOfTAZs++;
					} // while
					// Close the data reader
					drTAZToRSA.Close();

					// create an array to hold the zone to RSA mapping data
					intaTAZToRSAArray = new int[intNumberOfTAZs+1];
					drTAZToRSA = cmdTAZToRSA.ExecuteReader();
					while (drTAZToRSA.Read()) {
						intRSAIndex = drTAZToRSA.GetInt32(0);
						// The variable named intRSAIndex holds the TAZ number here; the stored
						// value is the zone's RSAIndex, which later indexes the RSA-level
						// matrices.
						intaTAZToRSAArray[intRSAIndex] = drTAZToRSA.GetInt32(1);
					} // while
					drTAZToRSA.Close();
				} // using
			} // try

			finally {
				// close the connection
				if (conn != null) conn.Dispose();
			} // finally

			// Read the base year BR matrix file
			((IProgress)this).UpdateStatus("Reading base year BR file", 0);
			// All three zone matrices are sized by the TAZ count from the database, so the matrix
			// files must match that zone count.
			clsMatrix oBaseBRMatrix = new clsMatrix(this, intNumberOfTAZs, intNumberOfTAZs);
			oBaseBRMatrix.ReadInFile(p_strBaseBRFile);

			// Read the future year II matrix to get the singly constrained totals
			((IProgress)this).UpdateStatus("Reading future year I-I file", 0);
			clsMatrix oFutureIIMatrix = new clsMatrix(this, intNumberOfTAZs, intNumberOfTAZs);
			oFutureIIMatrix.ReadInFile(p_strFutureIIFile);
			
			// Clear all of oFutureIIMatrix in the external and gateway zone rows and columns
			oFutureIIMatrix.SetValueByZone(1, 2576, 2664, 2577, 0);
			oFutureIIMatrix.SetValueByZone(2576, 1, 2577, 2664, 0);

			// Grow both the pretrip IE/EI row and column and set equal to the trip chained pretripIE/EI need data
			for (int i = 1; i <= 2664; i++) {
				oFutureIIMatrix.SetArrayValue(i, 2577,
					oBaseBRMatrix.fltGetArrayValue(i, 2577) * fltGrowthFactor);
				oFutureIIMatrix.SetArrayValue(2577, i,
					oBaseBRMatrix.fltGetArrayValue(2577, i) * fltGrowthFactor);
			}

			// Read the TAZ distance table
			((IProgress)this).UpdateStatus("Reading distance file", 0);
			clsMatrix oDistMatrix = new clsMatrix(this, intNumberOfTAZs, intNumberOfTAZs);
			oDistMatrix.ReadInFile(p_strTAZDistanceFile);

			// Set up the matrix of singly constrained RSA to RSA interchanges
			clsMatrix oBaseBRRSAMatrix = new clsMatrix(this, intNumberOfRSAs, intNumberOfRSAs, 0);
			clsMatrix oFutureIIRSAMatrix = new clsMatrix(this, intNumberOfRSAs, intNumberOfRSAs, 0);
			oBaseBRMatrix.TransformIntoMatrix(oBaseBRRSAMatrix,intaTAZToRSAArray); // Put up RSA sums from base
			oFutureIIMatrix.TransformIntoMatrix(oFutureIIRSAMatrix,intaTAZToRSAArray); // Put up RSA sums from future

			// Get the singly constrained totals
			((IProgress)this).UpdateStatus("Calculating marginals for I-I matrix", 0);
			// The marginals must be calculated before the row and column totals are read below.
			oFutureIIMatrix.Calculate();
			((IProgress)this).UpdateStatus("Calculating marginals for I-I RSA matrix", 0);
			oFutureIIRSAMatrix.Calculate();

			// Calculate the RSA growth and TAZ growth at the RSA level
			float[] fltaRSAPercentageOfTrips = new float[intNumberOfTAZs + 1];
			float[] fltaRSAPercentageOfTrips2 = new float[intNumberOfTAZs + 1];
			for (int i = 1; i <= intNumberOfTAZs; i++) {
				// A zone's share of its RSA's future trips. For example, a zone row total of 30 in
				// an RSA row total of 300 gives 0.1. A zone whose RSA total is 0 gets a non-finite
				// share.
				fltaRSAPercentageOfTrips[i] = oFutureIIMatrix.fltRowTotalValue(i) / 
					oFutureIIRSAMatrix.fltRowTotalValue(intaTAZToRSAArray[i]);
				fltaRSAPercentageOfTrips2[i] = oFutureIIMatrix.fltColumnTotalValue(i) / 
					oFutureIIRSAMatrix.fltColumnTotalValue(intaTAZToRSAArray[i]);
			}

			((IProgress)this).UpdateStatus("Calculating marginals for BR RSA matrix", 0);
			oBaseBRRSAMatrix.Calculate();
			// Calculate the RSA growth and TAZ growth
			float[] fltaPctTripsInRSABase = new float[intNumberOfRSAs + 1];
			float[] fltaPctTripsInRSABase2 = new float[intNumberOfRSAs + 1];
			for (int i = 1; i <= intNumberOfRSAs; i++) {
				// Each RSA's share of all base trips. For example, an RSA row total of 200 out of
				// 1000 gives 0.2. Index 0 is left at 0.
				fltaPctTripsInRSABase[i] = oBaseBRRSAMatrix.fltRowTotalValue(i) /
					oBaseBRRSAMatrix.fltArrayTotal;
				fltaPctTripsInRSABase2[i] = oBaseBRRSAMatrix.fltColumnTotalValue(i) /
					oBaseBRRSAMatrix.fltArrayTotal;
			}

			((IProgress)this).UpdateStatus("Calculating marginals for BR matrix", 0);
			// The base total is read here, before seeding and zeroing change the matrix, so the
			// future total reflects the original base trips.
			oBaseBRMatrix.Calculate();
			float fltFutureTotalTrips = oBaseBRMatrix.fltArrayTotal * fltGrowthFactor;

			// calculate the goal row and column sums
			float[] fltaRowGoal = new float[intNumberOfTAZs + 1];
			float[] fltaColumnGoal = new float[intNumberOfTAZs + 1];
			for (int i = 1; i <= intNumberOfTAZs; i++) {
				// The goal is the zone's share within its RSA times the RSA's base share times the
				// grown total. For example, 0.1 × 0.2 × (1000 × 2) = 40 trips. Column goals use
				// the column shares in the same way.
				fltaRowGoal[i] = fltaRSAPercentageOfTrips[i] * fltaPctTripsInRSABase[intaTAZToRSAArray[i]] * fltFutureTotalTrips;
				fltaColumnGoal[i] = fltaRSAPercentageOfTrips2[i] * fltaPctTripsInRSABase2[intaTAZToRSAArray[i]] * fltFutureTotalTrips;
			}

			// Seed the empty rows and columns of the BR matrix from the closest zones
			SeedArray(oBaseBRMatrix,oDistMatrix);

			((IProgress)this).UpdateStatus("Removing improper seed values", 0);
			// Zeroes fixed zone blocks of the seeded matrix, again with hard-coded bounds up to
			// 3479 that are independent of the TAZ count.
			oBaseBRMatrix.SetValueByZone(1, 1, 2576, 2576, 0);
			oBaseBRMatrix.SetValueByZone(2578, 1, 2664, 2576, 0);
			oBaseBRMatrix.SetValueByZone(1, 2578, 2576, 2664, 0);
			oBaseBRMatrix.SetValueByZone(2578, 2578, 2664, 2664, 0);
			oBaseBRMatrix.SetValueByZone(1, 2629, 3479, 2664, 0);
			oBaseBRMatrix.SetValueByZone(1, 3462, 3479, 3479, 0);
			oBaseBRMatrix.SetValueByZone(2629, 1, 2664, 3479, 0);
			oBaseBRMatrix.SetValueByZone(3462, 1, 3479, 3479, 0);

			// Recalculate the matrix marginals
			oBaseBRMatrix.Calculate();
			// perform the Fratar process on the expanded matrix to reach row and column goals
			if (p_intMaxNumberOfIterations > 0) {
				DoFratar(oBaseBRMatrix, fltaRowGoal, fltaColumnGoal, p_intMaxNumberOfIterations,
					p_fltConvergenceCriteria, false, out rp_intNumberOfIterations);
			}
			else {
				rp_intNumberOfIterations = 0;
			}

			// create and output the RSA OD matrix (sum of the TAZ OD matrix)
			((IProgress)this).UpdateStatus("Calculating RSA file of output", 0);
			// Resets the RSA matrix before the balanced zone matrix is summed into it, so the
			// base-year RSA sums built earlier do not carry over.
			oBaseBRRSAMatrix.SetDefaultValue(0);
			oBaseBRMatrix.TransformIntoMatrix(oBaseBRRSAMatrix,intaTAZToRSAArray);

			((IProgress)this).UpdateStatus("Writing output files", 0);
			// The RSA output gets the suffix _RSA.TXT added, while the zone output is written
			// under the output name exactly as given.
			oBaseBRRSAMatrix.WriteToLinearFile(p_strOutputFile + "_RSA.TXT");
			oBaseBRMatrix.WriteToLinearBinaryFile(p_strOutputFile, "BR Matrix");

			((IProgress)this).UpdateStatus("Done", 0);
		} // ProcessFile

		/// <summary>
		/// Do the Fratar balance using the goal rows and columns.
		/// </summary>
		/// <param name="p_oBRMatrix">Input to operation - P&A productions and attractions matrix - output is a Fratar matrix</param>
		private void DoFratar(clsMatrix p_oBRMatrix, float[] p_afltRowGoal, float[] p_afltColumnGoal,
			int p_intMaxNumberOfIterations, float p_fltMaxConvergenceValue, bool p_blnDebug, out int rp_intNumberOfIterations) {

			// Each pass scales every row toward its goal, recalculates, then scales every column
			// toward its goal. The loop ends at the iteration limit or when every row and column
			// is within the convergence criterion.
			bool blnNotDone = true; // flag wether or not we are done
			int i;
			int j;
			int intNumberofIterations = 0;
			float fltDenominator;

			((IProgress)this).UpdateStatus("Performing Fratar Process",0);
			while (blnNotDone) {
				((IProgress)this).UpdateStatus(null,(intNumberofIterations * 100) / p_intMaxNumberOfIterations);
				for (i = 1; i <= p_oBRMatrix.intNumberOfRows; i++) {
					for (j = 1; j <= p_oBRMatrix.intNumberOfColumns; j++) {
						if (p_oBRMatrix.fltRowTotalValue(i) == 0) {
							// When a row total is 0, a small denominator avoids dividing by zero.
							// The cells are then 0 or sum to 0, so the adjustment term leaves them
							// unchanged.
							fltDenominator = .01f;
						}
						else {
							fltDenominator = p_oBRMatrix.fltRowTotalValue(i);
						}
						// This is cell + cell/total × (goal − total), which equals cell × goal /
						// total. For example, a cell of 10 in a row totalling 50 with a goal of
						// 100 becomes 10 + 0.2 × 50 = 20. It uses the row total as last
						// calculated.
						p_oBRMatrix.SetArrayValue(i, j, p_oBRMatrix.fltGetArrayValue(i, j) + p_oBRMatrix.fltGetArrayValue(i, j) / fltDenominator * (p_afltRowGoal[i] - p_oBRMatrix.fltRowTotalValue(i)));
					} // for j
				} // for i
				// The column pass must see row-adjusted totals, so marginals are recalculated
				// between the two passes.
				p_oBRMatrix.Calculate(); // recalc the row, col, and total trips

				for (j = 1; j <= p_oBRMatrix.intNumberOfColumns; j++) {
					for (i = 1; i <= p_oBRMatrix.intNumberOfRows; i++) {
						if (p_oBRMatrix.fltColumnTotalValue(j) == 0) {
							fltDenominator = .01f;
						}
						else {
							fltDenominator = p_oBRMatrix.fltColumnTotalValue(j);
						}
						// Same proportional scaling by column goal. For example, a cell of 5 in a
						// column totalling 25 with a goal of 20 becomes 5 + 0.2 × (−5) = 4.
						p_oBRMatrix.SetArrayValue(i, j, p_oBRMatrix.fltGetArrayValue(i,j) + p_oBRMatrix.fltGetArrayValue(i, j) / fltDenominator * (p_afltColumnGoal[j] - p_oBRMatrix.fltColumnTotalValue(j)));
					}
				}

				intNumberofIterations++;
				// With a maximum of 10 the loop ends after the tenth pass. That pass is neither
				// convergence-checked nor followed by Calculate, and 10 is reported.
				if (intNumberofIterations >= p_intMaxNumberOfIterations) {
					blnNotDone = false;
				}
				else {
					bool blnConverged = true;
					// Totals must reflect the column pass before convergence is tested.
					p_oBRMatrix.Calculate(); // recalc the row, col, and total trips
					for (i = 1; i <= p_oBRMatrix.intNumberOfRows; i++) {
						// Relative error against the goal. For example, a goal of 200 with a total
						// of 215 gives 0.075, which passes a criterion of 0.10. The first failing
						// row ends the scan, and columns are checked only if all rows pass.
						if (System.Math.Abs((p_afltRowGoal[i] - p_oBRMatrix.fltRowTotalValue(i)) / p_afltRowGoal[i]) > p_fltMaxConvergenceValue) {
							blnConverged = false;
							break;
						}
					}
					if (blnConverged) {
						for (j = 1; j <= p_oBRMatrix.intNumberOfColumns; j++) {
							if (System.Math.Abs((p_afltColumnGoal[j] - p_oBRMatrix.fltColumnTotalValue(j)) / p_afltColumnGoal[j]) > p_fltMaxConvergenceValue) {
								blnConverged = false;
								break;
							}
						}
					}
					// Determine if we are done
					blnNotDone = !blnConverged;
				} // else
				// debug output
				if (p_blnDebug) {
					// Debug mode writes one CSV per iteration, named by the iteration count.
					// ProcessFile always passes false.
					p_oBRMatrix.WriteToCSV("Fratar" + Convert.ToString(intNumberofIterations) + ".csv");
				}
			} // while !done
			rp_intNumberOfIterations = intNumberofIterations;
		} // DoFratar

		/// <summary>
		/// Two passes. Each row whose total is 0 is filled from its 5 nearest rows that have trips,
		/// at 1 percent of their summed values. Then each column whose total is 0 has 1 percent of
		/// the summed values of its 5 nearest columns added to it. The totals tested are the ones
		/// from the caller's last Calculate call.
		/// </summary>
		private void SeedArray(clsMatrix p_oBRMatrix, clsMatrix p_oDistMatrix) {
			((IProgress)this).UpdateStatus("Seeding matrix by rows",0);
			int i;
			int j;

			for (i = 1; i <= p_oBRMatrix.intNumberOfRows; i++) {
				if (p_oBRMatrix.fltRowTotalValue(i) == 0) {
					// find the n smallest values in the distance matrix for the i index
					int n = 5;
					int[] intaClosestI = new int[n];
					// Fills intaClosestI with the row numbers nearest to zone i, measured by the
					// distance from i to each candidate.
					CalculateMins("R", i, p_oBRMatrix, p_oDistMatrix, intaClosestI,n);
					float fltSum;
					for (j = 1; j <= p_oBRMatrix.intNumberOfColumns; j++) {
						fltSum = 0;
						for (int k2=0; k2 < n; k2++) {
							fltSum = fltSum + p_oBRMatrix.fltGetArrayValue(intaClosestI[k2],j);
						}
						// For example, if the five nearest rows hold 10, 20, 30, 40 and 0 in
						// column j, cell (i, j) becomes 100 × 0.01 = 1.
						p_oBRMatrix.SetArrayValue(i,j,(float)(fltSum *.01));
					}
				} // if
				// Progress is updated every 100 rows to limit the cost of the repaints.
				if (i % 100 == 0) ((IProgress)this).UpdateStatus(null,(i * 100) / p_oBRMatrix.intNumberOfRows );
			} // for i
			((IProgress)this).UpdateStatus("Seeding matrix by columns",0);
			for (j = 1; j <= p_oBRMatrix.intNumberOfColumns; j++) {
				if (p_oBRMatrix.fltColumnTotalValue(j) == 0) {
					//  find the 5 smallest values in the distance matrix for the j index
					int n = 5;
					// Only the first n entries are filled and read.
					int[] intaClosestI = new int[n + 1];
					CalculateMins("C", j, p_oBRMatrix, p_oDistMatrix, intaClosestI,n);
					float fltSum;
					for (i = 1; i <= p_oBRMatrix.intNumberOfRows; i++) {
						fltSum = 0;
						for (int k2 = 0; k2 < n; k2++) {
							fltSum = fltSum + p_oBRMatrix.fltGetArrayValue(i,intaClosestI[k2]);
						}
						// The seed is added to the existing cell rather than replacing it, so
						// values placed by the row pass are kept.
						p_oBRMatrix.SetArrayValue(i, j, (float)(fltSum * .01 + p_oBRMatrix.fltGetArrayValue(i, j)));
					}
				} // if
				if (j % 100 == 0) ((IProgress)this).UpdateStatus(null,(j * 100) / p_oBRMatrix.intNumberOfColumns);
			} // for j
		} // SeedArray

		/*
		Call with a sorter ("R" or "C") and their orthagonal index.  Returns
		p_intNumberOfMins indices that are closest to the orthagonal index in the appropriate (row or column)
		character.
		*/
		private void CalculateMins(string p_strRowOrCol, int p_intRorCIndex, clsMatrix p_oBRMatrix, 
			clsMatrix p_oDistMatrix, int[] p_aintMins, int p_intNumberOfMins) {
			
			// determine the size of the arrays
			float[] afltDistValue;
			// Candidate arrays are sized for every index, but only the first k entries, the
			// non-empty rows or columns, are filled.
			int[] intaIndex;
			if (p_strRowOrCol == "R") {
				afltDistValue = new float[p_oBRMatrix.intNumberOfRows];
				intaIndex = new int[p_oBRMatrix.intNumberOfRows];
			}
			else {
				afltDistValue = new float[p_oBRMatrix.intNumberOfColumns];
				intaIndex = new int[p_oBRMatrix.intNumberOfColumns];
			}

			int k = 0;
			if (p_strRowOrCol == "R") {
				// fill up the k index elements with the column values where the rows are non zero
				for (int j = 1; j <= p_oBRMatrix.intNumberOfRows; j++) {
					if (p_oBRMatrix.fltRowTotalValue(j) > 0) {
						k++;
						// The row case measures distance from the target to candidate j. The
						// column case below measures distance from candidate i to the target, that
						// is, the transposed lookup.
						afltDistValue[k-1] = p_oDistMatrix.fltGetArrayValue(p_intRorCIndex,j);
						intaIndex[k-1] = j;
					}
				} // for j
			}
			else {
				for (int i = 1; i <= p_oBRMatrix.intNumberOfColumns; i++) {
					// fill up the k index elements with the row values where the columns are non zero
					if (p_oBRMatrix.fltColumnTotalValue(i) > 0) {
						k++;
						afltDistValue[k-1] = p_oDistMatrix.fltGetArrayValue(i,p_intRorCIndex);
						intaIndex[k-1] = i;
					}
				} // for i
			}

			// sort both arrays based on their distance values and then return the p_intNumberOfMins smallest
			Array.Sort(afltDistValue,intaIndex,0,k);
			for (int i = 0; i < p_intNumberOfMins; i++) {
				p_aintMins[i] = intaIndex[i];
			} // for
		} // CalculateMins

		private void btnNewRow_Click(object sender, System.EventArgs e) {
			// Adds one empty row; btnGo_Click rejects it until both input file cells have been
			// chosen.
			dgBatch.Rows.Add(1);
		}

		/// <summary>
		/// Because the grid is read-only, files are chosen only through this handler. Columns 0 and
		/// 1 open an existing .bin file, and column 2 picks an output path. Double-clicking the
		/// status column does nothing.
		/// </summary>
		private void dgBatch_DoubleClick(object sender, System.EventArgs e) {
			if (dgBatch.CurrentCell == null) return;
			if (dgBatch.CurrentCell.ColumnIndex < 2) {
				//Display a file selection dialog
				OpenFileDialog dlg = new OpenFileDialog();

				dlg.CheckFileExists = true;
				dlg.Filter = "BIN files (*.bin)|*.bin";
				dlg.FilterIndex = 1 ;

				if (dgBatch.CurrentCell.Value != null) dlg.FileName = dgBatch.CurrentCell.Value.ToString();

				if (dlg.ShowDialog() == DialogResult.OK) {
				// Get the chosen file
					string strTempPath = dlg.FileName;
					string strFilename;
					string strDirectoryName;

					// A backslash at position 0 is treated as absent, so the whole path becomes
					// the file name and the directory is empty.
					if (strTempPath.IndexOf(@"\") > 0) {
						strFilename = strTempPath.Substring(strTempPath.LastIndexOf(@"\")+1);
						strDirectoryName = strTempPath.Substring(0,strTempPath.LastIndexOf(@"\")+1);
					} // if
					else {
						strFilename = strTempPath;
						strDirectoryName = "";
					}
				
					string strFilenameWOExt;
					if (strFilename.IndexOf(".") > 0) {
						// The name is cut at the first dot, so "a.b.bin" yields "a".
						strFilenameWOExt = strFilename.Substring(0,strFilename.IndexOf("."));
					}
					else {
						strFilenameWOExt = strFilename;
					}

					dgBatch.CurrentCell.Value = strFilename;
					dgBatch.CurrentCell.ToolTipText = strTempPath;
					if (dgBatch.CurrentCell.ColumnIndex == 1) {
						// Choosing a base BR file also sets a default output in the same
						// directory. For example, BR_HBW_LI.BIN gives BR_HBW_LI_Future.
						dgBatch.Rows[dgBatch.CurrentCell.RowIndex].Cells[2].Value = strFilenameWOExt + "_Future";
						dgBatch.Rows[dgBatch.CurrentCell.RowIndex].Cells[2].ToolTipText = strDirectoryName + strFilenameWOExt + "_Future";
					}

				} // if
			} // if
			else if (dgBatch.CurrentCell.ColumnIndex == 2) {
				//Display a file selection dialog
				SaveFileDialog dlg = new SaveFileDialog();

				dlg.Filter = "All Files (*.*)|*.*";
				dlg.FilterIndex = 1 ;

				// The output dialog sets no extension filter and checks no existence, since the
				// output is a base name that ProcessFile adds suffixes to.
				if (dlg.ShowDialog() == DialogResult.OK) {
					// Get the chosen file
					string strTempPath = dlg.FileName;

					string strFilename;
					if (strTempPath.IndexOf(@"\") > 0) {
						strFilename = strTempPath.Substring(strTempPath.LastIndexOf(@"\")+1);
					}
					else {
						strFilename = strTempPath;
					}

					dgBatch.CurrentCell.Value = strFilename;
					dgBatch.CurrentCell.ToolTipText = strTempPath;
				} // if
			} // if
		} // dgBatch_DoubleClick

		private void btnDelete_Click(object sender, System.EventArgs e) {
			if (dgBatch.CurrentCell == null) {
				MessageBox.Show("Click on a row to delete", "Error");
			}
			else {
				// Removes the row holding the current cell, whichever column it is in.
				dgBatch.Rows.RemoveAt(dgBatch.CurrentCell.RowIndex);
			}
		}

		// Populate the datagrid with defaults
		private void frmInput_Load(object sender, System.EventArgs e) {
			// Five default rows, each with a display name in Value and the full path in
			// ToolTipText, matching what dgBatch_DoubleClick stores.
			dgBatch.Rows.Add(5);

			dgBatch.Rows[0].Cells[0].Value = "II_HBW_LI.BIN";
			dgBatch.Rows[0].Cells[0].ToolTipText = @"C:\NI25MatrixOperations\Step3a_MG_Input\II_HBW_LI.BIN";
			dgBatch.Rows[0].Cells[1].Value = "BR_HBW_LI.BIN";
			dgBatch.Rows[0].Cells[1].ToolTipText = @"C:\NI25MatrixOperations\Step3a_MG_Input\Fixed\BR_HBW_LI.BIN";
			dgBatch.Rows[0].Cells[2].Value = "BR_HBW_LI_Future";
			dgBatch.Rows[0].Cells[2].ToolTipText = @"C:\NI25MatrixOperations\Step3b_MG_Output\BR_HBW_LI_Future";
			
			dgBatch.Rows[1].Cells[0].Value = "II_HBW_MI.BIN";
			dgBatch.Rows[1].Cells[0].ToolTipText = @"C:\NI25MatrixOperations\Step3a_MG_Input\II_HBW_MI.BIN";
			dgBatch.Rows[1].Cells[1].Value = "BR_HBW_MI.BIN";
			dgBatch.Rows[1].Cells[1].ToolTipText = @"C:\NI25MatrixOperations\Step3a_MG_Input\Fixed\BR_HBW_MI.BIN";
			dgBatch.Rows[1].Cells[2].Value = "BR_HBW_MI_Future";
			dgBatch.Rows[1].Cells[2].ToolTipText = @"C:\NI25MatrixOperations\Step3b_MG_Output\BR_HBW_MI_Future";
			
			dgBatch.Rows[2].Cells[0].Value = "II_HBW_HI.BIN";
			dgBatch.Rows[2].Cells[0].ToolTipText = @"C:\NI25MatrixOperations\Step3a_MG_Input\II_HBW_HI.BIN";
			dgBatch.Rows[2].Cells[1].Value = "BR_HBW_HI.BIN";
			dgBatch.Rows[2].Cells[1].ToolTipText = @"C:\NI25MatrixOperations\Step3a_MG_Input\Fixed\BR_HBW_HI.BIN";
			dgBatch.Rows[2].Cells[2].Value = "BR_HBW_HI_Future";
			dgBatch.Rows[2].Cells[2].ToolTipText = @"C:\NI25MatrixOperations\Step3b_MG_Output\BR_HBW_HI_Future";
			
			dgBatch.Rows[3].Cells[0].Value = "II_HNW.BIN";
			dgBatch.Rows[3].Cells[0].ToolTipText = @"C:\NI25MatrixOperations\Step3a_MG_Input\II_HNW.BIN";
			dgBatch.Rows[3].Cells[1].Value = "BR_HNW.BIN";
			dgBatch.Rows[3].Cells[1].ToolTipText = @"C:\NI25MatrixOperations\Step3a_MG_Input\Fixed\BR_HNW.BIN";
			dgBatch.Rows[3].Cells[2].Value = "BR_HNW_Future";
			dgBatch.Rows[3].Cells[2].ToolTipText = @"C:\NI25MatrixOperations\Step3b_MG_Output\BR_HNW_Future";

			dgBatch.Rows[4].Cells[0].Value = "II_NHB.BIN";
			dgBatch.Rows[4].Cells[0].ToolTipText = @"C:\NI25MatrixOperations\Step3a_MG_Input\II_NHB.BIN";
			dgBatch.Rows[4].Cells[1].Value = "BR_NHB.BIN";
			dgBatch.Rows[4].Cells[1].ToolTipText = @"C:\NI25MatrixOperations\Step3a_MG_Input\Fixed\BR_NHB.BIN";
			dgBatch.Rows[4].Cells[2].Value = "BR_NHB_Future";
			dgBatch.Rows[4].Cells[2].ToolTipText = @"C:\NI25MatrixOperations\Step3b_MG_Output\BR_NHB_Future";
		}

		/// <summary>
		/// Shared by both browse buttons. The sender picks the .bin filter and the distance text
		/// box, or the .mdb filter and the database text box.
		/// </summary>
		private void btnBrowse_Click(object sender, System.EventArgs e) {
			//Display a file selection dialog
			OpenFileDialog dlg = new OpenFileDialog();

			dlg.CheckFileExists = true;
			if (sender.Equals(btnBrowseDist)) {
				dlg.Filter = "BIN files (*.bin)|*.bin";
			} else {
				dlg.Filter = "Access Databases (*.mdb)|*.mdb";
			}
			dlg.FilterIndex = 1 ;

			if (dlg.ShowDialog() == DialogResult.OK) {
				// Get the chosen file
				if (sender.Equals(btnBrowseDist)) {
					txtDistanceFile.Text = dlg.FileName;
				} else {
					txtDB.Text = dlg.FileName;
				}
			} // if
		} // btnBrowse_Click

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed components are disposed, and only when called from Dispose rather than
			// from a finalizer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			this.leftRaftingContainer = new System.Windows.Forms.ToolStripPanel();
			this.leftRaftingContainer1 = new System.Windows.Forms.ToolStripPanel();
			this.topRaftingContainer = new System.Windows.Forms.ToolStripPanel();
			this.bottomRaftingContainer = new System.Windows.Forms.ToolStripPanel();
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.stpStatus = new System.Windows.Forms.ToolStripStatusLabel();
			this.statusValueToolStripProgressBar = new System.Windows.Forms.ToolStripProgressBar();
			this.btnGo = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.txtGrowthRate = new System.Windows.Forms.TextBox();
			this.txtYears = new System.Windows.Forms.TextBox();
			this.txtDistanceFile = new System.Windows.Forms.TextBox();
			this.btnBrowseDist = new System.Windows.Forms.Button();
			this.txtConvergence = new System.Windows.Forms.TextBox();
			this.txtIterations = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.dgBatch = new System.Windows.Forms.DataGridView();
			this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.btnNewRow = new System.Windows.Forms.Button();
			this.btnDelete = new System.Windows.Forms.Button();
			this.label4 = new System.Windows.Forms.Label();
			this.txtDB = new System.Windows.Forms.TextBox();
			this.btnBrowseDB = new System.Windows.Forms.Button();
			this.bottomRaftingContainer.SuspendLayout();
			this.statusStrip1.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgBatch)).BeginInit();
			this.SuspendLayout();
			// 
			// leftRaftingContainer
			// 
			this.leftRaftingContainer.Dock = System.Windows.Forms.DockStyle.Left;
			this.leftRaftingContainer.Margin = new System.Windows.Forms.Padding(0, 0, 2, 0);
			this.leftRaftingContainer.Name = "leftRaftingContainer";
			// 
			// leftRaftingContainer1
			// 
			this.leftRaftingContainer1.Dock = System.Windows.Forms.DockStyle.Left;
			this.leftRaftingContainer1.Name = "leftRaftingContainer1";
			// 
			// topRaftingContainer
			// 
			this.topRaftingContainer.Dock = System.Windows.Forms.DockStyle.Top;
			this.topRaftingContainer.Name = "topRaftingContainer";
			// 
			// bottomRaftingContainer
			// 
			this.bottomRaftingContainer.Controls.Add(this.statusStrip1);
			this.bottomRaftingContainer.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.bottomRaftingContainer.Name = "bottomRaftingContainer";
			// 
			// statusStrip1
			// 
			this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.stpStatus,
            this.statusValueToolStripProgressBar});
			this.statusStrip1.Location = new System.Drawing.Point(0, 0);
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.Padding = new System.Windows.Forms.Padding(0, 0, 12, 0);
			this.statusStrip1.TabIndex = 0;
			this.statusStrip1.Text = "statusStrip1";
			// 
			// stpStatus
			// 
			this.stpStatus.Name = "stpStatus";
			// 
			// statusValueToolStripProgressBar
			// 
			this.statusValueToolStripProgressBar.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.statusValueToolStripProgressBar.Name = "statusValueToolStripProgressBar";
			this.statusValueToolStripProgressBar.Size = new System.Drawing.Size(300, 15);
			this.statusValueToolStripProgressBar.Text = "Status Value";
			// 
			// btnGo
			// 
			this.btnGo.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.btnGo.Location = new System.Drawing.Point(0, 344);
			this.btnGo.Name = "btnGo";
			this.btnGo.Size = new System.Drawing.Size(925, 25);
			this.btnGo.TabIndex = 7;
			this.btnGo.Text = "Go";
			this.btnGo.Click += new System.EventHandler(this.btnGo_Click);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(13, 30);
			this.label2.Margin = new System.Windows.Forms.Padding(1, 3, 1, 3);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(91, 14);
			this.label2.TabIndex = 12;
			this.label2.Text = "Growth Rate (%):";
			this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(67, 58);
			this.label3.Margin = new System.Windows.Forms.Padding(3, 3, 1, 1);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(37, 14);
			this.label3.TabIndex = 13;
			this.label3.Text = "Years:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(9, 110);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(127, 14);
			this.label7.TabIndex = 17;
			this.label7.Text = "Future TAZ distance file:";
			this.label7.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// txtGrowthRate
			// 
			this.txtGrowthRate.Location = new System.Drawing.Point(106, 24);
			this.txtGrowthRate.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
			this.txtGrowthRate.Name = "txtGrowthRate";
			this.txtGrowthRate.Size = new System.Drawing.Size(63, 20);
			this.txtGrowthRate.TabIndex = 19;
			this.txtGrowthRate.Text = "2.5";
			// 
			// txtYears
			// 
			this.txtYears.Location = new System.Drawing.Point(106, 52);
			this.txtYears.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
			this.txtYears.Name = "txtYears";
			this.txtYears.Size = new System.Drawing.Size(63, 20);
			this.txtYears.TabIndex = 20;
			this.txtYears.Text = "29";
			// 
			// txtDistanceFile
			// 
			this.txtDistanceFile.Location = new System.Drawing.Point(141, 104);
			this.txtDistanceFile.Name = "txtDistanceFile";
			this.txtDistanceFile.Size = new System.Drawing.Size(745, 20);
			this.txtDistanceFile.TabIndex = 24;
			this.txtDistanceFile.Text = @"C:\NI25MatrixOperations\Step3a_MG_Input\Fixed\Distance.bin";
			// 
			// btnBrowseDist
			// 
			this.btnBrowseDist.Location = new System.Drawing.Point(893, 104);
			this.btnBrowseDist.Name = "btnBrowseDist";
			this.btnBrowseDist.Size = new System.Drawing.Size(20, 21);
			this.btnBrowseDist.TabIndex = 28;
			this.btnBrowseDist.Text = "...";
			this.btnBrowseDist.Click += new System.EventHandler(this.btnBrowse_Click);
			// 
			// txtConvergence
			// 
			this.txtConvergence.Location = new System.Drawing.Point(134, 52);
			this.txtConvergence.Name = "txtConvergence";
			this.txtConvergence.Size = new System.Drawing.Size(63, 20);
			this.txtConvergence.TabIndex = 37;
			this.txtConvergence.Text = "0.10";
			// 
			// txtIterations
			// 
			this.txtIterations.Location = new System.Drawing.Point(134, 24);
			this.txtIterations.Margin = new System.Windows.Forms.Padding(2, 3, 3, 3);
			this.txtIterations.Name = "txtIterations";
			this.txtIterations.Size = new System.Drawing.Size(63, 20);
			this.txtIterations.TabIndex = 36;
			this.txtIterations.Text = "10";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(10, 58);
			this.label1.Margin = new System.Windows.Forms.Padding(3, 3, 3, 1);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(119, 14);
			this.label1.TabIndex = 35;
			this.label1.Text = "Iteration Convergence:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(23, 30);
			this.label6.Margin = new System.Windows.Forms.Padding(1, 3, 2, 3);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(106, 14);
			this.label6.TabIndex = 34;
			this.label6.Text = "Maximum Iterations:";
			this.label6.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.txtConvergence);
			this.groupBox1.Controls.Add(this.txtIterations);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.label6);
			this.groupBox1.Location = new System.Drawing.Point(350, 13);
			this.groupBox1.Margin = new System.Windows.Forms.Padding(3, 3, 1, 3);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(225, 86);
			this.groupBox1.TabIndex = 44;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Fratar Balancing";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.txtYears);
			this.groupBox2.Controls.Add(this.txtGrowthRate);
			this.groupBox2.Controls.Add(this.label3);
			this.groupBox2.Controls.Add(this.label2);
			this.groupBox2.Location = new System.Drawing.Point(141, 13);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(194, 86);
			this.groupBox2.TabIndex = 45;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Growth";
			// 
			// dgBatch
			// 
			this.dgBatch.AllowUserToAddRows = false;
			this.dgBatch.AutoSize = true;
			this.dgBatch.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
			this.dgBatch.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1,
            this.dataGridViewTextBoxColumn2,
            this.dataGridViewTextBoxColumn6,
            this.dataGridViewTextBoxColumn7});
			this.dgBatch.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
			this.dgBatch.Location = new System.Drawing.Point(141, 162);
			this.dgBatch.Name = "dgBatch";
			this.dgBatch.ReadOnly = true;
			this.dgBatch.RowHeadersDefaultCellStyle = dataGridViewCellStyle1;
			this.dgBatch.AllowUserToResizeRows = false;
			this.dgBatch.RowTemplate.Height = 24;
			this.dgBatch.Size = new System.Drawing.Size(774, 175);
			this.dgBatch.TabIndex = 50;
			this.dgBatch.DoubleClick += new System.EventHandler(this.dgBatch_DoubleClick);
			// 
			// dataGridViewTextBoxColumn1
			// 
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.BottomLeft;
			dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.dataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle2;
			this.dataGridViewTextBoxColumn1.Frozen = true;
			this.dataGridViewTextBoxColumn1.HeaderText = "Future TAZ II File";
			this.dataGridViewTextBoxColumn1.Name = "FutureTAZII";
			this.dataGridViewTextBoxColumn1.ReadOnly = true;
			this.dataGridViewTextBoxColumn1.Width = 150;
			// 
			// dataGridViewTextBoxColumn2
			// 
			this.dataGridViewTextBoxColumn2.DefaultCellStyle = dataGridViewCellStyle1;
			this.dataGridViewTextBoxColumn2.Frozen = true;
			this.dataGridViewTextBoxColumn2.HeaderText = "Base Year TAZ BR File";
			this.dataGridViewTextBoxColumn2.Name = "BaseYearTAZBRFile";
			this.dataGridViewTextBoxColumn2.ReadOnly = true;
			this.dataGridViewTextBoxColumn2.Width = 150;
			// 
			// dataGridViewTextBoxColumn6
			// 
			this.dataGridViewTextBoxColumn6.DefaultCellStyle = dataGridViewCellStyle2;
			this.dataGridViewTextBoxColumn6.Frozen = true;
			this.dataGridViewTextBoxColumn6.HeaderText = "Output File (w/o extension)";
			this.dataGridViewTextBoxColumn6.Name = "Output";
			this.dataGridViewTextBoxColumn6.ReadOnly = true;
			this.dataGridViewTextBoxColumn6.Width = 150;
			// 
			// dataGridViewTextBoxColumn7
			// 
			this.dataGridViewTextBoxColumn7.DefaultCellStyle = dataGridViewCellStyle1;
			this.dataGridViewTextBoxColumn7.Frozen = true;
			this.dataGridViewTextBoxColumn7.HeaderText = "Status";
			this.dataGridViewTextBoxColumn7.Name = "Status";
			this.dataGridViewTextBoxColumn7.ReadOnly = true;
			this.dataGridViewTextBoxColumn7.Width = 250;
			// 
			// btnNewRow
			// 
			this.btnNewRow.Location = new System.Drawing.Point(32, 162);
			this.btnNewRow.Name = "btnNewRow";
			this.btnNewRow.Size = new System.Drawing.Size(103, 24);
			this.btnNewRow.TabIndex = 55;
			this.btnNewRow.Text = "Add New Row";
			this.btnNewRow.Click += new System.EventHandler(this.btnNewRow_Click);
			// 
			// btnDelete
			// 
			this.btnDelete.Location = new System.Drawing.Point(32, 192);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new System.Drawing.Size(102, 23);
			this.btnDelete.TabIndex = 60;
			this.btnDelete.Text = "Delete Row";
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(9, 131);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(119, 14);
			this.label4.TabIndex = 65;
			this.label4.Text = "TAZ to RSA Database:";
			this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// txtDB
			// 
			this.txtDB.Location = new System.Drawing.Point(141, 131);
			this.txtDB.Name = "txtDB";
			this.txtDB.Size = new System.Drawing.Size(745, 20);
			this.txtDB.TabIndex = 66;
			this.txtDB.Text = @"C:\NI25MatrixOperations\MatrixGrower\TAZ_RSA.mdb";
			// 
			// btnBrowseDB
			// 
			this.btnBrowseDB.Location = new System.Drawing.Point(893, 130);
			this.btnBrowseDB.Name = "btnBrowseDB";
			this.btnBrowseDB.Size = new System.Drawing.Size(20, 21);
			this.btnBrowseDB.TabIndex = 67;
			this.btnBrowseDB.Text = "...";
			this.btnBrowseDB.Click += new System.EventHandler(this.btnBrowse_Click);
			// 
			// frmInput
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(925, 388);
			this.Controls.Add(this.btnBrowseDB);
			this.Controls.Add(this.txtDB);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.btnDelete);
			this.Controls.Add(this.btnNewRow);
			this.Controls.Add(this.dgBatch);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.btnBrowseDist);
			this.Controls.Add(this.txtDistanceFile);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.btnGo);
			this.Controls.Add(this.leftRaftingContainer);
			this.Controls.Add(this.leftRaftingContainer1);
			this.Controls.Add(this.topRaftingContainer);
			this.Controls.Add(this.bottomRaftingContainer);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmInput";
			this.Text = "Matrix Grower";
			this.Load += new System.EventHandler(this.frmInput_Load);
			this.bottomRaftingContainer.ResumeLayout(false);
			this.bottomRaftingContainer.PerformLayout();
			this.statusStrip1.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgBatch)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	} // class frmInput
} // namespace
