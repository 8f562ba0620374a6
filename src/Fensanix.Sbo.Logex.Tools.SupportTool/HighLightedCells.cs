using System.Collections.Generic;
using System.Drawing;

namespace Fensanix.Sbo.Logex.Tools.SupportTool
{
    /// <summary>
    /// The grid cells a data collection wants coloured: the key holds the column in X and the row
    /// in Y, the value the colour.
    /// </summary>
    public class HighLightedCells : Dictionary<Point, HighLightMode>
    {
    }
}
