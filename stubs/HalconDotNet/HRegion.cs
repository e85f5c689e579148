// Stands in for HALCON's .NET library (HalconDotNet), written for this project:
// regions, sets of pixels (row, column) independent of any image.
using System;
using System.Collections.Generic;
using System.Linq;

namespace HalconDotNet
{
    [Serializable]
    public class HRegion : HObject
    {
        /// <summary>
        /// This stub starts the object as an empty region, whereas HalconDotNet's parameterless
        /// constructor leaves it uninitialized, so operators called on it there fail until a region
        /// is generated.
        /// </summary>
        public HRegion()
        {
            Items = new List<object> { new Reg(new int[0]) };
        }

        internal HRegion(Reg reg)
        {
            Items = new List<object> { reg };
        }

        internal Reg G => Objs.Count > 0 && Objs[0] is Reg g ? g : throw new HalconException("Region not initialized");

        public HImage RegionToBin(int foreground, int background, int width, int height)
        {
            double[] c = G.Mask(width, height).Select(x => (double)(x ? foreground : background)).ToArray();
            return new HImage(Img.Make(width, height, "byte", new[] { c }, Reg.Box(0, 0, height - 1, width - 1)));
        }

        // Fills the holes: background not 4-connected to the outside.
        public HRegion FillUp()
        {
            if (G.Runs.Length == 0)
                return new HRegion(G);
            int[] b = G.Bounds();
            int w = b[3] - b[1] + 3, h = b[2] - b[0] + 3;
            bool[] m = G.Shift(1 - b[0], 1 - b[1]).Mask(w, h), outside = new bool[w * h];
            var todo = new Stack<int>(new[] { 0 });
            while (todo.Count > 0)
            {
                int i = todo.Pop();
                if (i < 0 || m[i] || outside[i])
                    continue;
                outside[i] = true;
                int r = i / w, c = i % w;
                foreach (int j in new[] { r > 0 ? i - w : -1, r < h - 1 ? i + w : -1, c > 0 ? i - 1 : -1, c < w - 1 ? i + 1 : -1 })
                    todo.Push(j);
            }
            for (int i = 0; i < m.Length; i++)
                m[i] = !outside[i];
            return new HRegion(Reg.Of(m, w, h, b[0] - 1, b[1] - 1));
        }

        public void GenRectangle1(double row1, double column1, double row2, double column2)
        {
            Items = new List<object> { Reg.Box((int)Math.Round(row1), (int)Math.Round(column1), (int)Math.Round(row2), (int)Math.Round(column2)) };
        }

        // Pixels whose centres lie in the ellipse; phi (radians, counter-clockwise) is the direction of radius1.
        public void GenEllipse(double row, double column, double phi, double radius1, double radius2)
        {
            if (radius1 <= 0 || radius2 <= 0)
                throw new HalconException("Radius must be positive");
            double cos = Math.Cos(phi), sin = Math.Sin(phi), e = Math.Max(radius1, radius2);
            Items = new List<object>
            {
                Reg.Where((int)Math.Floor(row - e), (int)Math.Floor(column - e), (int)Math.Ceiling(row + e), (int)Math.Ceiling(column + e), (r, c) =>
                {
                    double x = c - column, y = row - r, u = (x * cos + y * sin) / radius1, v = (y * cos - x * sin) / radius2;
                    return u * u + v * v <= 1 + 1e-9;
                })
            };
        }

        public void GenCircle(double row, double column, double radius)
        {
            GenEllipse(row, column, 0, radius, radius);
        }
    }

    // Pixel runs: row, first column, last column, sorted by row and column.
    [Serializable]
    internal sealed class Reg
    {
        internal readonly int[] Runs;

        internal Reg(int[] runs)
        {
            Runs = runs;
        }

        internal static Reg Box(int r1, int c1, int r2, int c2) => Where(r1, c1, r2, c2, (r, c) => true);

        internal static Reg Where(int r1, int c1, int r2, int c2, Func<int, int, bool> inside)
        {
            int w = c2 - c1 + 1, h = r2 - r1 + 1;
            var m = new bool[Math.Max(w, 0) * Math.Max(h, 0)];
            for (int i = 0; i < m.Length; i++)
                m[i] = inside(r1 + i / w, c1 + i % w);
            return Of(m, w, h, r1, c1);
        }

        // The set pixels of a w x h mask whose top left pixel is (r0, c0).
        internal static Reg Of(bool[] m, int w, int h, int r0 = 0, int c0 = 0)
        {
            var l = new List<int>();
            for (int r = 0; r < h; r++)
            {
                for (int c = 0; c < w; c++)
                {
                    if (!m[r * w + c])
                        continue;
                    int s = c;
                    while (c + 1 < w && m[r * w + c + 1])
                        c++;
                    l.AddRange(new[] { r + r0, s + c0, c + c0 });
                }
            }
            return new Reg(l.ToArray());
        }

        internal IEnumerable<int> Index(int w, int h)
        {
            for (int k = 0; k < Runs.Length; k += 3)
            {
                if (Runs[k] < 0 || Runs[k] >= h)
                    continue;
                for (int c = Math.Max(Runs[k + 1], 0); c <= Math.Min(Runs[k + 2], w - 1); c++)
                    yield return Runs[k] * w + c;
            }
        }

        internal bool[] Mask(int w, int h)
        {
            if (w <= 0 || h <= 0)
                throw new HalconException("Invalid image size");
            var m = new bool[w * h];
            foreach (int i in Index(w, h))
                m[i] = true;
            return m;
        }

        // Row1, column1, row2, column2.
        internal int[] Bounds()
        {
            if (Runs.Length == 0)
                throw new HalconException("Empty region");
            var k = Enumerable.Range(0, Runs.Length / 3).Select(i => 3 * i).ToArray();
            return new[] { k.Min(i => Runs[i]), k.Min(i => Runs[i + 1]), k.Max(i => Runs[i]), k.Max(i => Runs[i + 2]) };
        }

        internal Reg Shift(int dr, int dc) => new Reg(Runs.Select((x, i) => x + (i % 3 == 0 ? dr : dc)).ToArray());
    }
}
