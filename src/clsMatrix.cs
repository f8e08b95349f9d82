/*
 * Holds a float matrix addressed from 1, where float.MinValue marks an empty cell, and moves it
 * between files and other matrices. ReadInFile first loads column definitions from a text .DCB
 * file beside the data file, then fills one matrix row per binary record, within the capacity
 * fixed by the constructor. Calculate must run before the row, column and grand totals are
 * meaningful, since nothing else updates them. TransformIntoMatrix folds cells into a smaller
 * matrix through an index map, and three writers export the cells as CSV, as text triples or as a
 * binary file with its own .DCB.
 */
using System;
using System.Windows.Forms;

namespace MatrixGrower
{
    // structure to define the elements of the file format
    public struct Column
    {
        /// <summary>
        /// Each instance is filled from one comma-separated .DCB line, in this field order; within
        /// clsMatrix only strType and intWidth are read back.
        /// </summary>
        public string strName;
        public string strType;
        public int intStart;
        public int intWidth;
        public int intDecimals;
        public int intDisplayDecimals;
        public string strFormat;
        public string strDefAggMethod;
        public string strDescription;
        public string strDefValue;
        public string strJoinSplitMethod;
        public string strDisplayName;
    }

    public class clsMatrix
    {
        /// <summary>
        /// Marks an empty cell; tests use "&gt; NULLVALUE", so every other float, negatives
        /// included, counts as data.
        /// </summary>
        public const float NULLVALUE = float.MinValue;
        /// <summary>
        /// What reads and the linear text export give for an empty cell.
        /// </summary>
        public const float NULLREPLACEMENT = 0;

        // local declaration for data members
        private string m_strDescription;
        private int m_intRecordLength;
        /// <summary>
        /// Slot 0 holds the row-number column of the binary record; matrix column j is described by
        /// slot j.
        /// </summary>
        private Column[] m_aColumns;
        /// <summary>
        /// Sized (rows+1) x (cols+1) so cells can be addressed from 1; row 0 and column 0 go unused
        /// by the range-checked accessors.
        /// </summary>
        private System.Array m_afltMatrix;
        private float[] m_aColumnTotals;
        private float[] m_aRowTotals;
        /// <summary>
        /// Stays at float.MinValue until Calculate runs.
        /// </summary>
        private float m_fltArrayTotal = float.MinValue;
        /// <summary>
        /// Highest valid 1-based index, not an array length; ReadInFile resets it and the row count
        /// from the files.
        /// </summary>
        private int m_intNumberOfColumns = 1;
        private int m_intNumberOfRows = 0;
        private IProgress m_ProgressForm;

        /// <summary>
        /// Example: maxRows 10 and maxCols 5 give an 11 x 6 array with valid cells (1..10, 1..5),
        /// all set to NULLVALUE.
        /// </summary>
        public clsMatrix(IProgress p_ProgressForm,int p_intMaxRows, int p_intMaxCols)
        {
            m_ProgressForm = p_ProgressForm;
            m_aColumns = new Column[p_intMaxCols+1];
            m_aColumnTotals = new float[p_intMaxCols+1];
            m_aRowTotals = new float[p_intMaxRows+1];
            m_afltMatrix = Array.CreateInstance(typeof(float), p_intMaxRows+1, p_intMaxCols+1);
            m_intNumberOfColumns = p_intMaxCols;
            m_intNumberOfRows = p_intMaxRows;
            // some code elsewhere depends on an 'empty' array starting out with 'nulls'
            SetDefaultValue(NULLVALUE);

        }
        /// <summary>
        /// Same layout as the other constructor, but every cell starts at the given value, so a
        /// non-NULLVALUE default makes every cell count as data.
        /// </summary>
        public clsMatrix(IProgress p_ProgressForm, int p_intMaxRows, int p_intMaxCols,float p_fltDefaultValue)
        {
            m_ProgressForm = p_ProgressForm;
            m_aColumns = new Column[p_intMaxCols+1];
            m_aColumnTotals = new float[p_intMaxCols+1];
            m_aRowTotals = new float[p_intMaxRows+1];
            m_afltMatrix = Array.CreateInstance(typeof(float), p_intMaxRows+1, p_intMaxCols+1);
            m_intNumberOfColumns = p_intMaxCols;
            m_intNumberOfRows = p_intMaxRows;
            SetDefaultValue(p_fltDefaultValue);
        }

        /// <summary>
        /// Fills only rows 1..m_intNumberOfRows and columns 1..m_intNumberOfColumns, so calling it
        /// after ReadInFile covers just the loaded extent.
        /// </summary>
        public void SetDefaultValue(float p_fltDefaultValue)
        {
            for (int i = 1; i <= m_intNumberOfRows; i++) // intentionally starting with 1
            {
                for (int j = 1; j <= m_intNumberOfColumns; j++) // intentionally starting with 1
                {
                    m_afltMatrix.SetValue(p_fltDefaultValue, i, j);
                }
            }
        }


        public void ReadInFile(string p_strInputFilePath)
        {
            // Swaps the last three characters of the path for "DCB", so "trips.bin" pairs with
            // "trips.DCB".
            string strDCBFile = p_strInputFilePath.Substring(0, p_strInputFilePath.Length - 3) + "DCB";
            string strLine;
            string strSep = ",";
            string[] aFields;
            try
            {
                using (System.IO.StreamReader sr = new System.IO.StreamReader(strDCBFile))
                {
                    m_strDescription = sr.ReadLine();
                    // Stored but not used for reading; the record layout comes from the column
                    // widths instead.
                    m_intRecordLength = Convert.ToInt32(sr.ReadLine());
                    m_intNumberOfColumns = 0; // to start with
                    while ((strLine = sr.ReadLine()) != null)
                    {
                        // Each line needs at least 12 fields; a shorter line or more lines than
                        // the column capacity throws, and the catch below ends the read with a
                        // message.
                        aFields = strLine.Split(strSep.ToCharArray());
                        m_aColumns[m_intNumberOfColumns].strName = aFields[0];
                        m_aColumns[m_intNumberOfColumns].strType = aFields[1];
                        m_aColumns[m_intNumberOfColumns].intStart = Convert.ToInt32(aFields[2]);
                        m_aColumns[m_intNumberOfColumns].intWidth = Convert.ToInt32(aFields[3]);
                        m_aColumns[m_intNumberOfColumns].intDecimals = Convert.ToInt32(aFields[4]);
                        m_aColumns[m_intNumberOfColumns].intDisplayDecimals = Convert.ToInt32(aFields[5]);
                        m_aColumns[m_intNumberOfColumns].strFormat = aFields[6];
                        m_aColumns[m_intNumberOfColumns].strDefAggMethod = aFields[7];
                        m_aColumns[m_intNumberOfColumns].strDescription = aFields[8];
                        m_aColumns[m_intNumberOfColumns].strDefValue = aFields[9];
                        m_aColumns[m_intNumberOfColumns].strJoinSplitMethod = aFields[10];
                        m_aColumns[m_intNumberOfColumns].strDisplayName = aFields[11];

                        // The first definition must describe the row-number column; otherwise the
                        // method returns before any binary data is read or 100% is reported.
                        if (m_intNumberOfColumns == 0)
                        {
                            if (m_aColumns[m_intNumberOfColumns].strType != "I")
                            {
                                MessageBox.Show("Invalid definition for the first column");
                                return;
                            }
                        }
                        m_intNumberOfColumns ++;
                    }
                    // Example: four definition lines leave the count at 4, and the decrement gives
                    // 3 data columns addressed 1..3.
                    m_intNumberOfColumns--; // stated originally as number of columns, not index
                }
            }
            catch (System.Exception e)
            {
                MessageBox.Show(e.Message,"Error reading file");
                return;
            }
            // Read binary trip files.
            if (System.IO.File.Exists(p_strInputFilePath))
            {

                System.IO.FileInfo tripfileinfo = new System.IO.FileInfo(p_strInputFilePath);
                long lFileSize = tripfileinfo.Length;
                long lBytesRead = 0;

                System.IO.BinaryReader binReader = new System.IO.BinaryReader(System.IO.File.Open(p_strInputFilePath, System.IO.FileMode.Open));
                try
                {
                    int i;
                    // Rows are numbered as they are read, starting at 1, which is also the value
                    // the leading Int32 of each record is checked against.
                    m_intNumberOfRows = 0;
                    bool bContinue = true;
                    while (bContinue)
                    {
                        m_intNumberOfRows++;
                        for (int j = 0; j <= m_intNumberOfColumns; j++)
                        {
                            if (j == 0)
                            {
                                i = binReader.ReadInt32();
                                // A mismatch is only reported; the record is still stored under
                                // the sequential row number.
                                if (i != m_intNumberOfRows)
                                    MessageBox.Show("The input file is not defined as expected");
                            }
                            else
                            {
                                // Only type "F" columns put a value into the matrix; the bytes of
                                // any other column are passed over.
                                if (m_aColumns[j].strType.Equals("F"))
                                    m_afltMatrix.SetValue(binReader.ReadSingle(),m_intNumberOfRows, j);
                                else
                                {
                                    MessageBox.Show("Unsupported data format" + m_aColumns[j].strType);
                                    binReader.ReadBytes(m_aColumns[j].intWidth);
                                }
                            }
                            // Counts the declared width of every column, row number included, so
                            // the progress figure follows the definitions rather than the actual
                            // stream position.
                            lBytesRead += m_aColumns[j].intWidth;
                        }
                        // The end of the stream ends the loop after a complete record.
                        if (binReader.BaseStream.Position >= binReader.BaseStream.Length)
                            bContinue = false;
                        else
                        {
                            // Example: after 2,500 of 10,000 bytes the report is 25; the
                            // multiplication is done in long so large files do not overflow.
                            if (m_intNumberOfRows % 100 == 0)
                                m_ProgressForm.UpdateStatus(null, (int)(lBytesRead * 100 / lFileSize));
                        }
                    }
                }
                catch (System.IO.EndOfStreamException e)
                {
                    MessageBox.Show("An error occurred reading the file" + e.Message);
                }
                catch (System.IndexOutOfRangeException e)
                {
                    // More records than the matrix has rows: the rows that fit are kept.
                    m_intNumberOfRows--;
                    MessageBox.Show("An error occurred reading the file" + e.Message);
                }
                finally
                {
                    binReader.Close();
                }
            }
            m_ProgressForm.UpdateStatus(null, 100);
        }

        public int intNumberOfColumns
        {
            get { return m_intNumberOfColumns; }
        }

        public int intNumberOfRows
        {
            get { return m_intNumberOfRows; }
        }

        public float fltArrayTotal
        {
            get { return m_fltArrayTotal; }
        }

        /// <summary>
        /// An in-range empty cell reads as 0, while an out-of-range index shows a message and
        /// returns NULLVALUE, so callers can tell the two apart.
        /// </summary>
        public float fltGetArrayValue(int p_intRow, int p_intCol)
        {
            if (p_intRow >= 1 && p_intRow <= m_intNumberOfRows && p_intCol >= 1 && p_intCol <= m_intNumberOfColumns)
            {
                if ((float)m_afltMatrix.GetValue(p_intRow, p_intCol) > NULLVALUE)
                    return (float)m_afltMatrix.GetValue(p_intRow, p_intCol);
                else
                    return NULLREPLACEMENT;
            }
            else
            {
                MessageBox.Show("Invalid array index");
                return NULLVALUE;
            }
        }

        /// <summary>
        /// Out-of-range writes are ignored after a message; no cell changes.
        /// </summary>
        public void SetArrayValue(int p_intRow, int p_intCol,float p_fltValue)
        {
            if (p_intRow >= 1 && p_intRow <= m_intNumberOfRows && p_intCol >= 1 && p_intCol <= m_intNumberOfColumns)
                m_afltMatrix.SetValue(p_fltValue, p_intRow, p_intCol);
            else
                MessageBox.Show("Invalid array index");
        }


        /// <summary>
        /// Both total getters return 0 before the first Calculate, because the float arrays start
        /// zeroed.
        /// </summary>
        public float fltRowTotalValue(int p_intRow)
        {
            if (p_intRow >= 1 && p_intRow <= m_intNumberOfRows)
                return m_aRowTotals[p_intRow];
            else
            {
                MessageBox.Show("Invalid array index");
                return NULLVALUE;
            }
        }

        public float fltColumnTotalValue(int p_intCol)
        {
            if (p_intCol >= 1 && p_intCol <= m_intNumberOfColumns)
                return m_aColumnTotals[p_intCol];
            else
            {
                MessageBox.Show("Invalid array index");
                return NULLVALUE;
            }
        }

        /// <summary>
        /// Zeroes the totals, then adds every non-empty cell to its row total, its column total and
        /// the grand total in one pass; empty cells add nothing.
        /// </summary>
        public void Calculate()
        {
            m_ProgressForm.UpdateStatus(null, 0);
            // totals calculation
            m_fltArrayTotal = 0;
            for (int i = 1; i <= m_intNumberOfRows; i++) // intentially 'off by one'
            {
                m_aRowTotals[i] = 0;
            }
            for (int j = 1; j <= m_intNumberOfColumns; j++) // intentially 'off by one'
            {
                m_aColumnTotals[j] = 0;
            }
            float l_fltValue;

            for (int i = 1; i <= m_intNumberOfRows; i++) // intentially 'off by one'
            {
                for (int j = 1; j <= m_intNumberOfColumns; j++) // intentionally 'off by one'
                {
                    l_fltValue = (float)m_afltMatrix.GetValue(i, j);
                    if (l_fltValue > NULLVALUE)
                    {
                        m_aRowTotals[i] = m_aRowTotals[i] + l_fltValue;
                        m_aColumnTotals[j] = m_aColumnTotals[j] + l_fltValue;
                        m_fltArrayTotal = m_fltArrayTotal + l_fltValue;
                    }
                }
                // Example: at row 300 of 1,200 this reports 25; reports come only every 100 rows.
                if (i % 100 == 0)
                    m_ProgressForm.UpdateStatus(null, i * 100 / m_intNumberOfRows);
            }
            m_ProgressForm.UpdateStatus(null, 100);
        }

        /// <summary>
        /// Bounds are inclusive and the indices go straight to the array, without the 1-based range
        /// checks of SetArrayValue.
        /// </summary>
        public void SetValueByZone(int p_intRowStart, int p_intColStart, int p_intRowEnd, int p_intColEnd, float p_fltNewValue)
        {
            for (int i = p_intRowStart; i <= p_intRowEnd; i++) // intentionally starting with x
            {
                for (int j = p_intColStart; j <= p_intColEnd; j++) // intentionally starting with x
                {
                    m_afltMatrix.SetValue(p_fltNewValue, i, j);
                }
            }
        }

        /// <summary>
        /// The same map folds both rows and columns, so it is indexed by zone number and must be
        /// longer than the larger dimension. Values add onto the small matrix, and empty cells of
        /// either matrix count as 0.
        /// </summary>
        public void TransformIntoMatrix(clsMatrix p_SmallMatrix, int[] p_intIndexMap)
        {
            for (int i = 1; i <= intNumberOfRows; i++)
            {
                for (int j = 1; j <= intNumberOfColumns; j++)
                {
                    // Example: map[3] = 1 and map[7] = 2 add cell (3,7) onto small cell (1,2); the
                    // small matrix's totals stay stale until its own Calculate.
                    int I = p_intIndexMap[i];
                    int J = p_intIndexMap[j];
                    p_SmallMatrix.SetArrayValue(I, J, p_SmallMatrix.fltGetArrayValue(I, J) + fltGetArrayValue(i, j));
                }
            }
        }

        public void WriteToCSV(string p_strFileName)
        {
            using (System.IO.StreamWriter sw = new System.IO.StreamWriter(p_strFileName))
            {
                for (int i = 1; i <= m_intNumberOfRows; i++) // intentionally offset by 1
                {
                    for (int j = 1; j <= m_intNumberOfColumns; j++) // intentionally offset by 1
                    {
                        // An empty cell writes nothing between its commas, so a row of 5, empty, 7
                        // becomes "5,,7".
                        if ((float)m_afltMatrix.GetValue(i, j) > NULLVALUE)
                            sw.Write(m_afltMatrix.GetValue(i, j));
                        if (j == m_intNumberOfColumns)
                            sw.WriteLine();
                        else
                            sw.Write(",");
                    }
                }
            }
        }

        public void WriteToLinearFile(string p_strFileName)
        {
            using (System.IO.StreamWriter sw = new System.IO.StreamWriter(p_strFileName))
            {
                for (int i = 1; i <= m_intNumberOfRows; i++) // intentionally offset by 1
                {
                    for (int j = 1; j <= m_intNumberOfColumns; j++) // intentionally offset by 1
                    {
                        sw.Write(i);
                        sw.Write(", ");
                        sw.Write(j);
                        sw.Write(", ");
                        // Every cell gets a line "i, j, value", with empty cells written as 0,
                        // e.g. "2, 5, 0".
                        if ((float)m_afltMatrix.GetValue(i, j) > NULLVALUE)
                            sw.WriteLine(m_afltMatrix.GetValue(i, j));
                        else
                            sw.WriteLine(NULLREPLACEMENT);

                    }
                }
            }
        }

        public void WriteToLinearBinaryFile(string p_strFilePrefix, string p_strDescription)
        {
            using (System.IO.StreamWriter sw = new System.IO.StreamWriter(p_strFilePrefix + ".DCB"))
            {
                sw.WriteLine(p_strDescription);
                sw.WriteLine("12");
                sw.WriteLine("I,I,1,4,0,5,,,,,,");
                sw.WriteLine("J,I,5,4,0,5,,,,,,");
                sw.WriteLine("TRIPS,F,9,4,2,10,,,,,,");
            }
            // Each record is Int32 i, Int32 j, then the raw float, so empty cells are written as
            // float.MinValue rather than 0; the .bin name pairs with ReadInFile's derivation of
            // the .DCB name.
            System.IO.FileStream fs = new System.IO.FileStream(p_strFilePrefix + ".bin", System.IO.FileMode.Create);
            System.IO.BinaryWriter bw = new System.IO.BinaryWriter(fs);
            for (int i = 1; i <= m_intNumberOfRows; i++) // intentionally offset by 1
            {
                for (int j = 1; j <= m_intNumberOfColumns; j++) // intentionally offset by 1
                {
                    bw.Write(i);
                    bw.Write(j);
                    bw.Write((float)m_afltMatrix.GetValue(i, j));
                }
            }
            bw.Close();
            fs.Close();
        }
    }
}
