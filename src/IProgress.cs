/*
 * Contract for receiving status text and a completion percentage during long operations.
 */
using System;

namespace MatrixGrower
{
    public interface IProgress
    {
        void UpdateStatus(string p_strStatusText, int p_intPercentDone);
    }
}
