/*
 * Holds a single public method that takes a slip type and does nothing.
 */
using System.Windows.Forms;

namespace BelvaVik.LogoManual
{
    public class StokFisiClass
    {
        public void NewDataObject(StokFisiData.FisTuru FisTuru)
        { }
    }
}
