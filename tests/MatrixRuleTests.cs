using System;
using System.IO;
using Xunit;

namespace MatrixGrower.Tests
{
	// The rules that Go rests on, on small matrices, with frmInput as the progress display.
	public class MatrixRuleTests
	{
		/// <summary>
		/// Copies a 0-based array into the matrix's 1-based cells.
		/// </summary>
		private static clsMatrix NewMatrix(IProgress p_oProgress, float[,] p_afltValues)
		{
			int intRows = p_afltValues.GetLength(0), intCols = p_afltValues.GetLength(1);
			clsMatrix oMatrix = new clsMatrix(p_oProgress, intRows, intCols);
			for (int i = 1; i <= intRows; i++) {
				for (int j = 1; j <= intCols; j++) {
					oMatrix.SetArrayValue(i, j, p_afltValues[i - 1, j - 1]);
				}
			}
			return oMatrix;
		}

		[Fact]
		public void ReadInFileReadsNoDataWithoutTheRowIndexFirst()
		{
			string strDir = FormTests.NewFolder();
			try {
				string strFile = Path.Combine(strDir, "M.bin");
				ModelFiles.WriteMatrix(strFile, 3, (i, j) => 5);
				string strDCB = Path.ChangeExtension(strFile, "DCB");
				// With the ROW column typed F instead of I, ReadInFile shows the box and reads no
				// cell, so the total stays 0.
				File.WriteAllText(strDCB, File.ReadAllText(strDCB).Replace("ROW,I,", "ROW,F,"));
				Ui.WithForm(oForm => {
					clsMatrix oMatrix = new clsMatrix(oForm, 3, 3);
					Assert.Equal(new[] { "Invalid definition for the first column" }, Ui.Boxes(() => oMatrix.ReadInFile(strFile)));
					oMatrix.Calculate();
					Assert.Equal(0, oMatrix.fltArrayTotal);
				});
			}
			finally {
				Directory.Delete(strDir, true);
			}
		}

		[Fact]
		public void ReadInFileSkipsOtherColumnTypesStopsAtTheLastRowAndReadsItsOwnOutput()
		{
			string strDir = FormTests.NewFolder();
			try {
				string strFile = Path.Combine(strDir, "M.bin");
				ModelFiles.WriteMatrix(strFile, 3, (i, j) => 10 * i + j);
				string strDCB = Path.ChangeExtension(strFile, "DCB");
				// Z1 becomes type C. On this three-row file that gives three boxes, and column 1
				// reads as 0.
				File.WriteAllText(strDCB, File.ReadAllText(strDCB).Replace("Z1,F,", "Z1,C,"));
				Ui.WithForm(oForm => {
					// A column of another type is passed over, so the later ones stay in place.
					clsMatrix oMatrix = new clsMatrix(oForm, 3, 3);
					Assert.Equal(3, Ui.Boxes(() => oMatrix.ReadInFile(strFile)).Count);
					Assert.Equal(new float[] { 0, 32, 33 }, new[] { oMatrix.fltGetArrayValue(3, 1), oMatrix.fltGetArrayValue(3, 2), oMatrix.fltGetArrayValue(3, 3) });

					// Rows past the matrix's last are reported and the rows that fit are kept.
					oMatrix = new clsMatrix(oForm, 2, 3);
					// The file has three rows and the matrix two, so one error box is shown.
					Assert.Single(Ui.Boxes(() => oMatrix.ReadInFile(strFile)), s => s.StartsWith("An error occurred reading the file"));
					Assert.Equal(2, oMatrix.intNumberOfRows);
					oMatrix.Calculate();
					// Row 2 totals 22 + 23, because Z1 is still type C and 21 is never read.
					Assert.Equal(22 + 23, oMatrix.fltRowTotalValue(2));

					// The descriptor that WriteToLinearBinaryFile writes reads back: one record a cell.
					oMatrix = new clsMatrix(oForm, 2, 1);
					oMatrix.SetArrayValue(1, 1, 5);
					oMatrix.SetArrayValue(2, 1, 7);
					oMatrix.WriteToLinearBinaryFile(Path.Combine(strDir, "Out"), "BR Matrix");
					clsMatrix oBack = new clsMatrix(oForm, 2, 2);
					// Each record reads back as a row. Its j field, of type I, is refused with a
					// box, and the value lands in column 2.
					Assert.Equal(new[] { "Unsupported data formatI", "Unsupported data formatI" }, Ui.Boxes(() => oBack.ReadInFile(Path.Combine(strDir, "Out.bin"))));
					Assert.Equal(new float[] { 5, 7 }, new[] { oBack.fltGetArrayValue(1, 2), oBack.fltGetArrayValue(2, 2) });
				});
			}
			finally {
				Directory.Delete(strDir, true);
			}
		}

		[Fact]
		public void CalculateSkipsEmptyCells()
		{
			Ui.WithForm(oForm => {
				clsMatrix oMatrix = new clsMatrix(oForm, 2, 3);
				oMatrix.SetArrayValue(1, 1, 2);
				oMatrix.SetArrayValue(1, 3, 3);
				oMatrix.SetArrayValue(2, 2, 4);
				oMatrix.Calculate();
				// Only the three cells that were set count: 2 + 3 + 4 = 9.
				Assert.Equal(9, oMatrix.fltArrayTotal);
				Assert.Equal(new float[] { 5, 4 }, new[] { oMatrix.fltRowTotalValue(1), oMatrix.fltRowTotalValue(2) });
				Assert.Equal(new float[] { 2, 4, 3 }, new[] { oMatrix.fltColumnTotalValue(1), oMatrix.fltColumnTotalValue(2), oMatrix.fltColumnTotalValue(3) });
			});
		}

		[Fact]
		public void TransformIntoMatrixAddsEachCellIntoItsMappedCell()
		{
			Ui.WithForm(oForm => {
				clsMatrix oZones = NewMatrix(oForm, new float[,] { { 1, 2, 3 }, { 4, 5, 6 }, { 7, 8, 9 } });
				clsMatrix oRSAs = new clsMatrix(oForm, 2, 2, 0);
				// Index 0 is unused. Zones 1 and 3 map to 2 and zone 2 to 1, so RSA cell (1,1)
				// gets only zone cell (2,2), which is 5.
				oZones.TransformIntoMatrix(oRSAs, new[] { 0, 2, 1, 2 });
				Assert.Equal(5, oRSAs.fltGetArrayValue(1, 1));
				Assert.Equal(4 + 6, oRSAs.fltGetArrayValue(1, 2));
				Assert.Equal(2 + 8, oRSAs.fltGetArrayValue(2, 1));
				Assert.Equal(1 + 3 + 7 + 9, oRSAs.fltGetArrayValue(2, 2));

				// Empty cells add nothing, onto the small matrix's own default.
				clsMatrix oSparse = new clsMatrix(oForm, 2, 2);
				oSparse.SetArrayValue(1, 1, 3);
				clsMatrix oOne = new clsMatrix(oForm, 1, 1, 1);
				oSparse.TransformIntoMatrix(oOne, new[] { 0, 1, 1 });
				// The default 1 plus the only set cell, 3.
				Assert.Equal(1 + 3, oOne.fltGetArrayValue(1, 1));
			});
		}

		[Fact]
		public void WritersGiveEmptyCellsBlankInCSVAndZeroInTheLinearFile()
		{
			string strDir = FormTests.NewFolder();
			try {
				Ui.WithForm(oForm => {
					clsMatrix oMatrix = new clsMatrix(oForm, 2, 2);
					oMatrix.SetArrayValue(1, 1, 1);
					oMatrix.SetArrayValue(2, 1, 3);
					oMatrix.SetArrayValue(2, 2, 4);
					oMatrix.WriteToCSV(Path.Combine(strDir, "m.csv"));
					oMatrix.WriteToLinearFile(Path.Combine(strDir, "m.txt"));
				});
				// The unset cell (1,2) is blank in the CSV but 0 in the linear file.
				Assert.Equal(new[] { "1,", "3,4" }, File.ReadAllLines(Path.Combine(strDir, "m.csv")));
				Assert.Equal(new[] { "1, 1, 1", "1, 2, 0", "2, 1, 3", "2, 2, 4" }, File.ReadAllLines(Path.Combine(strDir, "m.txt")));
			}
			finally {
				Directory.Delete(strDir, true);
			}
		}

		[Fact]
		public void DoFratarStopsAtTheMaximumOrOnceWithinTheConvergence()
		{
			Ui.WithForm(oForm => {
				// Goals that disagree (rows add to 20, columns to 101) never converge.
				clsMatrix oMatrix = NewMatrix(oForm, new float[,] { { 1, 1 }, { 1, 1 } });
				oMatrix.Calculate();
				// The goal arrays leave index 0 unused. Reflection copies by-ref values back into
				// aArgs, so aArgs[6] holds the iteration count afterwards.
				object[] aArgs = { oMatrix, new float[] { 0, 10, 10 }, new float[] { 0, 1, 100 }, 3, 0.1f, false, 0 };
				Ui.Call(oForm, "DoFratar", aArgs);
				Assert.Equal(3, aArgs[6]);

				// Doubling the rows meets every goal in one pass.
				oMatrix = NewMatrix(oForm, new float[,] { { 1, 3 }, { 2, 2 } });
				oMatrix.Calculate();
				aArgs = new object[] { oMatrix, new float[] { 0, 8, 8 }, new float[] { 0, 6, 10 }, 10, 0.01f, false, 0 };
				Ui.Call(oForm, "DoFratar", aArgs);
				Assert.Equal(1, aArgs[6]);
				// Rows become 8 and 8 and columns 6 and 10, meeting every goal.
				Assert.Equal(new float[] { 2, 6, 4, 4 }, new[] { oMatrix.fltGetArrayValue(1, 1), oMatrix.fltGetArrayValue(1, 2), oMatrix.fltGetArrayValue(2, 1), oMatrix.fltGetArrayValue(2, 2) });
			});
		}

		[Fact]
		public void SeedArrayFillsAnEmptyRowWithOnePercentOfTheFiveNearestRows()
		{
			Ui.WithForm(oForm => {
				float[,] afltBR = new float[8, 8];
				for (int i = 1; i <= 8; i++) {
					for (int j = 1; j <= 8; j++) {
						afltBR[i - 1, j - 1] = i == 4 ? 0 : 10 * i + j;
					}
				}
				clsMatrix oBR = NewMatrix(oForm, afltBR);
				oBR.Calculate();
				// From zone 4 the nearest are 3, 5, 2, 6, 1, then 7 and 8.
				float[,] afltDist = new float[8, 8];
				for (int i = 1; i <= 8; i++) {
					for (int j = 1; j <= 8; j++) {
						// Adding j makes every distance unique, so no tie decides which zones are
						// nearest. From zone 4, zone 3 is 13 and zone 5 is 15.
						afltDist[i - 1, j - 1] = 10 * Math.Abs(i - j) + j;
					}
				}
				Ui.Call(oForm, "SeedArray", new object[] { oBR, NewMatrix(oForm, afltDist) });
				for (int j = 1; j <= 8; j++) {
					// For column 1 this is 0.01 × (11 + 21 + 31 + 51 + 61) = 1.75.
					float fltExpected = 0.01f * ((10 + j) + (20 + j) + (30 + j) + (50 + j) + (60 + j));
					Assert.InRange(oBR.fltGetArrayValue(4, j), fltExpected - 0.0001f, fltExpected + 0.0001f);
				}
				// Rows that already held trips keep their values.
				Assert.Equal(35, oBR.fltGetArrayValue(3, 5));
			});
		}
	}
}
