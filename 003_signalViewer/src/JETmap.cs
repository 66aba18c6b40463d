using System.Drawing;

namespace signalViewer
{
    /// <summary>A colour map (palette) sampled from the first row of a gradient bitmap.</summary>
    public class JETmap
    {
        public static int count = 256;

        public string name;
        public Color[] colorArray;

        public JETmap(string name, Bitmap map)
        {
            this.name = name;
            colorArray = new Color[count];
            for (int i = 0; i < count; i++)
                colorArray[i] = map.GetPixel(i * (map.Width - 1) / (count - 1), 0);
        }

        /// <summary>Colour of a value in 0..1 (clipped); inverse reads the map from the other end.</summary>
        public Color getColor01(float value01, bool inverse)
        {
            if (float.IsNaN(value01)) value01 = 0;
            if (inverse) value01 = 1 - value01;
            int i = (int)(value01 * count);
            if (i < 0) i = 0;
            if (i >= count) i = count - 1;
            return colorArray[i];
        }

        public override string ToString()
        {
            return name;
        }
    }
}
