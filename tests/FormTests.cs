using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace MatrixGrower.Tests
{
	public class FormTests
	{
		[Fact]
		public void WindowOpensWithItsDefaults()
		{
			Ui.WithForm(oForm => {
				Assert.Equal("Matrix Grower", oForm.Text);
				Assert.Equal("2.5", Ui.Get<TextBox>(oForm, "txtGrowthRate").Text);
				Assert.Equal("29", Ui.Get<TextBox>(oForm, "txtYears").Text);
				Assert.Equal("10", Ui.Get<TextBox>(oForm, "txtIterations").Text);
				Assert.Equal("0.10", Ui.Get<TextBox>(oForm, "txtConvergence").Text);
				DataGridView dgBatch = Ui.Get<DataGridView>(oForm, "dgBatch");
				Assert.Equal(5, dgBatch.Rows.Count);
				Assert.Equal("II_HBW_LI.BIN", dgBatch.Rows[0].Cells[0].Value);
				Assert.Equal("BR_HBW_LI.BIN", dgBatch.Rows[0].Cells[1].Value);
				Assert.Equal("BR_HBW_LI_Future", dgBatch.Rows[0].Cells[2].Value);
				Assert.Equal("II_NHB.BIN", dgBatch.Rows[4].Cells[0].Value);
				// A batch cell shows only the file name, and its tooltip holds the full path.
				Assert.EndsWith(@"\Fixed\BR_NHB.BIN", dgBatch.Rows[4].Cells[1].ToolTipText);
				Assert.EndsWith(@"\Step3b_MG_Output\BR_NHB_Future", dgBatch.Rows[4].Cells[2].ToolTipText);
			});
		}

		[Fact]
		public void AddNewRowAddsAnEmptyRow()
		{
			Ui.WithForm(oForm => {
				DataGridView dgBatch = Ui.Get<DataGridView>(oForm, "dgBatch");
				// The added row has no file names, and no box is shown.
				Assert.Empty(Ui.Click(oForm, "btnNewRow"));
				Assert.Equal(6, dgBatch.Rows.Count);
				Assert.Null(dgBatch.Rows[5].Cells[0].Value);
				Assert.Equal("", dgBatch.Rows[5].Cells[1].ToolTipText);
			});
		}

		[Fact]
		public void DeleteRowRemovesTheCurrentRowOrAsksForOne()
		{
			Ui.WithForm(oForm => {
				DataGridView dgBatch = Ui.Get<DataGridView>(oForm, "dgBatch");
				// Any cell makes its row current. Once row 2 is deleted, the former row 3 moves up
				// into its place.
				dgBatch.CurrentCell = dgBatch.Rows[2].Cells[1];
				Assert.Empty(Ui.Click(oForm, "btnDelete"));
				Assert.Equal(4, dgBatch.Rows.Count);
				Assert.Equal("II_HNW.BIN", dgBatch.Rows[2].Cells[0].Value);

				// With no current cell, a box asks for a row and nothing is removed.
				dgBatch.CurrentCell = null;
				Assert.Equal(new[] { "Click on a row to delete" }, Ui.Click(oForm, "btnDelete"));
				Assert.Equal(4, dgBatch.Rows.Count);
			});
		}

		// One batch row of 3479-zone matrices, the model's size, run through Go.
		[Fact]
		public void GoGrowsSeedsAndBalancesABatchRow()
		{
			const int Z = 3479;
			const int RSAS = 10;
			string strDir = NewFolder();
			try {
				// BR row 3000 and column 3001 are empty, so that seeding fills them.
				ModelFiles.WriteMatrix(Path.Combine(strDir, "BR.bin"), Z, (i, j) => i == 3000 || j == 3001 ? 0 : (i + 2 * j) % 7 + 1);
				ModelFiles.WriteMatrix(Path.Combine(strDir, "II.bin"), Z, (i, j) => (i * j) % 5 + 1);
				ModelFiles.WriteMatrix(Path.Combine(strDir, "Dist.bin"), Z, (i, j) => Math.Abs(i - j) + 1);
				// Zone z lies in RSA index z % RSAS + 1, and the sums below use the same rule.
				ModelFiles.WriteDatabase(Path.Combine(strDir, "TAZ_RSA.db"), Z, RSAS, z => z % RSAS + 1);
				string strOutput = Path.Combine(strDir, "BR_Future");

				Ui.WithForm(oForm => {
					Ui.Get<TextBox>(oForm, "txtDistanceFile").Text = Path.Combine(strDir, "Dist.bin");
					Ui.Get<TextBox>(oForm, "txtDB").Text = Path.Combine(strDir, "TAZ_RSA.db");
					// One Fratar pass, so the status must report 1 iteration.
					Ui.Get<TextBox>(oForm, "txtIterations").Text = "1";
					DataGridView dgBatch = SetOneRow(oForm, Path.Combine(strDir, "II.bin"), Path.Combine(strDir, "BR.bin"), strOutput);

					Assert.Empty(Ui.Click(oForm, "btnGo"));
					Assert.StartsWith("Completed after 1 iterations", (string)dgBatch.Rows[0].Cells[3].Value);
				});

				Assert.StartsWith("BR Matrix", File.ReadAllText(strOutput + ".DCB"));
				float[,] afltRSASums = new float[RSAS + 1, RSAS + 1];
				double dblTotal = 0, dblSeeded = 0;
				using (BinaryReader br = new BinaryReader(new BufferedStream(File.OpenRead(strOutput + ".bin"), 1 << 16))) {
					// Each cell is 12 bytes: two Int32 indices and a float. 3479 × 3479 × 12 =
					// 145,241,292. The 12L makes the expected value a long, like Length.
					Assert.Equal(12L * Z * Z, br.BaseStream.Length);
					for (int i = 1; i <= Z; i++) {
						for (int j = 1; j <= Z; j++) {
							Assert.Equal(i, br.ReadInt32());
							Assert.Equal(j, br.ReadInt32());
							float fltValue = br.ReadSingle();
							// Cells in the cleared blocks must still be exactly zero after
							// balancing.
							if (Cleared(i, j) && fltValue != 0) Assert.Fail("cell " + i + "," + j + " is " + fltValue);
							afltRSASums[i % RSAS + 1, j % RSAS + 1] += fltValue;
							dblTotal += fltValue;
							if (i == 3000 || j == 3001) dblSeeded += fltValue;
						}
					}
				}
				// The seeded row and column carry trips, and the rest of the matrix still does
				// too.
				Assert.True(dblSeeded > 0 && dblTotal > dblSeeded);

				// One line per RSA pair, as "from,to,total".
				string[] astrLines = File.ReadAllLines(strOutput + "_RSA.TXT");
				Assert.Equal(RSAS * RSAS, astrLines.Length);
				foreach (string strLine in astrLines) {
					string[] astrFields = strLine.Split(',');
					float fltExpected = afltRSASums[int.Parse(astrFields[0]), int.Parse(astrFields[1])];
					// Summing the same floats in another order gives slightly different totals, so
					// a relative margin of 1e-5 is allowed.
					Assert.InRange(float.Parse(astrFields[2]), fltExpected * 0.99999f, fltExpected * 1.00001f);
				}
			}
			finally {
				// Runs even when an assert fails, so the large output never stays in the temp
				// folder.
				Directory.Delete(strDir, true);
			}
		}

		[Fact]
		public void GoWithABadGrowthRateSaysSoAndWritesNothing()
		{
			string strDir = NewFolder();
			try {
				ModelFiles.WriteMatrix(Path.Combine(strDir, "M.bin"), 3, (i, j) => 1);
				Ui.WithForm(oForm => {
					Ui.Get<TextBox>(oForm, "txtGrowthRate").Text = "";
					SetOneRow(oForm, Path.Combine(strDir, "M.bin"), Path.Combine(strDir, "M.bin"), Path.Combine(strDir, "Out"));
					Assert.Equal(new[] { "The growth rate is not a number" }, Ui.Click(oForm, "btnGo"));
				});
				// Only M.bin and its M.DCB remain, so Go wrote no output.
				Assert.Equal(2, Directory.GetFiles(strDir).Length);
			}
			finally {
				Directory.Delete(strDir, true);
			}
		}

		// The blocks of the BR matrix that ProcessFile clears after seeding.
		private static bool Cleared(int i, int j)
		{
			// Zone 2577 is kept in both directions. Zones 2629 to 2664 and 3462 up are cleared
			// across their whole row and column.
			return (i <= 2576 && j <= 2576) || (i >= 2578 && i <= 2664 && j <= 2576)
				|| (i <= 2576 && j >= 2578 && j <= 2664) || (i >= 2578 && i <= 2664 && j >= 2578 && j <= 2664)
				|| (j >= 2629 && j <= 2664) || j >= 3462 || (i >= 2629 && i <= 2664) || i >= 3462;
		}

		private static DataGridView SetOneRow(frmInput p_oForm, string p_strII, string p_strBR, string p_strOutput)
		{
			DataGridView dgBatch = Ui.Get<DataGridView>(p_oForm, "dgBatch");
			// Drops the five default rows, so Go processes this row alone.
			dgBatch.Rows.Clear();
			dgBatch.Rows.Add(1);
			string[] astrPaths = { p_strII, p_strBR, p_strOutput };
			for (int c = 0; c < 3; c++) {
				dgBatch.Rows[0].Cells[c].Value = Path.GetFileName(astrPaths[c]);
				dgBatch.Rows[0].Cells[c].ToolTipText = astrPaths[c];
			}
			return dgBatch;
		}

		internal static string NewFolder()
		{
			// A fresh folder per call, so files left by another run cannot mix with this one.
			string strDir = Path.Combine(Path.GetTempPath(), "MatrixGrowerTests", Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(strDir);
			return strDir;
		}
	}
}
