using System;
using System.IO;
using Mono.Data.Sqlite;

namespace MatrixGrower.Tests
{
	// Writes the inputs of a batch row as the model makes them.
	internal static class ModelFiles
	{
		// A .bin holds per row an Int32 row number then one float a zone; its .DCB has a
		// description, the record length, then one line a column, the first of type I.
		public static void WriteMatrix(string p_strBinFile, int p_intZones, Func<int, int, float> p_fnValue)
		{
			using (StreamWriter sw = new StreamWriter(Path.ChangeExtension(p_strBinFile, "DCB"))) {
				sw.WriteLine("Test matrix");
				sw.WriteLine(4 + 4 * p_intZones);
				sw.WriteLine("ROW,I,1,4,0,0,,,Row,,,Row");
				for (int j = 1; j <= p_intZones; j++) {
					sw.WriteLine("Z" + j + ",F," + (1 + 4 * j) + ",4,2,2,,SUM,Zone,,,Z" + j);
				}
			}
			using (BinaryWriter bw = new BinaryWriter(new BufferedStream(File.Create(p_strBinFile), 1 << 16))) {
				for (int i = 1; i <= p_intZones; i++) {
					bw.Write(i);
					for (int j = 1; j <= p_intZones; j++) {
						bw.Write(p_fnValue(i, j));
					}
				}
			}
		}

		// A TAZ-to-RSA database made from the shipped schema: RSA 100 + k has RSAIndex k.
		public static void WriteDatabase(string p_strDBFile, int p_intZones, int p_intRSAs, Func<int, int> p_fnRSAIndexOfZone)
		{
			using (SqliteConnection conn = new SqliteConnection("Data Source=" + p_strDBFile)) {
				conn.Open();
				using (SqliteTransaction tr = conn.BeginTransaction()) {
					Run(conn, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TAZ_RSA.sql")));
					for (int k = 1; k <= p_intRSAs; k++) {
						Run(conn, "INSERT INTO tblRSA (RSAIndex, RSA) VALUES (@a, @b)", k, 100 + k);
					}
					for (int z = 1; z <= p_intZones; z++) {
						Run(conn, "INSERT INTO tblTAZ (TAZ, RSA) VALUES (@a, @b)", z, 100 + p_fnRSAIndexOfZone(z));
					}
					tr.Commit();
				}
			}
		}

		private static void Run(SqliteConnection p_conn, string p_strSQL, int p_intA = 0, int p_intB = 0)
		{
			using (SqliteCommand cmd = new SqliteCommand(p_strSQL, p_conn)) {
				cmd.Parameters.AddWithValue("@a", p_intA);
				cmd.Parameters.AddWithValue("@b", p_intB);
				cmd.ExecuteNonQuery();
			}
		}
	}
}
