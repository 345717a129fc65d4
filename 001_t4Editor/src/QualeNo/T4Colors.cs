/*
 * Holds shared colors for T4 code background, markers and output area.
 */
using System.Drawing;

namespace QualeNo
{
    public static class T4Colors
    {
        /// <summary>
        /// These are static fields, so reassigning one changes it for every reader.
        /// </summary>
        public static Color T4CodeBackground = Color.LightYellow;
        public static Color T4Markers = Color.FromArgb(255, 215, 00); // Gold
        public static Color OutputBackground = Color.White;
  }
}
