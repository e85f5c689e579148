// Stands in for HALCON's .NET library (HalconDotNet), written for this project:
// images and the operators the tool applies to them.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;

namespace HalconDotNet
{
    [Serializable]
    public class HImage : HObject
    {
        public HImage()
        {
        }

        public HImage(HObject obj) : base(obj)
        {
            if (Items != null && Items.Any(x => !(x is Img)))
                throw new HalconException("Object is not an image");
        }

        // PNG, BMP or JPEG (one byte channel if gray, else three) or binary PGM (P5).
        public HImage(string fileName)
        {
            try
            {
                byte[] b = File.ReadAllBytes(fileName);
                Items = new List<object> { b.Length > 1 && b[0] == 'P' && b[1] == '5' ? Pgm(b) : Picture(fileName) };
            }
            catch (Exception e) when (!(e is HalconException))
            {
                throw new HalconException("Cannot read " + fileName + ": " + e.Message);
            }
        }

        internal HImage(Img img)
        {
            Items = new List<object> { img };
        }

        internal Img I => Items != null && Items.Count > 0 && Items[0] is Img m ? m : throw new HalconException("Image not initialized");

        internal int Width => I.W;

        internal int Height => I.H;

        internal string Type => I.T;

        internal int Channels => I.C.Length;

        // Channel index (0-based), row-major: the value at (r, c) is [r * Width + c].
        internal double[] Channel(int index) => index >= 0 && index < Channels ? I.C[index] : throw new HalconException("No channel " + index);

        public void GetImageSize(out int width, out int height)
        {
            width = I.W;
            height = I.H;
        }

        public string GetImageType() => I.T;

        public int CountChannels() => I.C.Length;

        public HTuple GetGrayval(int row, int column)
        {
            Img m = I;
            if (row < 0 || row >= m.H || column < 0 || column >= m.W)
                throw new HalconException("Pixel outside the image");
            return new HTuple(m.C.Select(c => m.T == "real" ? (object)c[row * m.W + column] : (int)c[row * m.W + column]));
        }

        public HImage Clone() => new HImage(I.With(I.C.Select(c => (double[])c.Clone()).ToArray(), I.D));

        public HRegion GetDomain() => new HRegion(I.D);

        // The new domain is the old one intersected with the region; gray values stay.
        public HImage ReduceDomain(HRegion region)
        {
            Img m = I;
            return new HImage(m.With(m.C, Reg.Of(m.Dom.Zip(region.G.Mask(m.W, m.H), (a, b) => a && b).ToArray(), m.W, m.H)));
        }

        // The domain's bounding box as a new image whose domain is all of it.
        public HImage CropDomain()
        {
            Img m = I;
            int[] b = m.D.Bounds();
            int w = b[3] - b[1] + 1, h = b[2] - b[0] + 1;
            var ch = m.C.Select(c => Enumerable.Range(0, w * h).Select(i => c[(b[0] + i / w) * m.W + b[1] + i % w]).ToArray());
            return new HImage(Img.Make(w, h, m.T, ch.ToArray(), Reg.Box(0, 0, h - 1, w - 1)));
        }

        public HRegion Threshold(double min, double max) => Select(I.C[0], g => g >= min && g <= max);

        public HRegion VarThreshold(int maskWidth, int maskHeight, double stdDevScale, double absThreshold, string lightDark)
        {
            if (!new[] { "dark", "light", "equal", "not_equal" }.Contains(lightDark))
                throw new HalconException("Unknown LightDark " + lightDark);
            double[] hit = I.Nb(I.C[0], maskWidth, maskHeight, (b, g) =>
            {
                double m = b.Average(), v = Math.Max(stdDevScale * Math.Sqrt(b.Sum(x => (x - m) * (x - m)) / b.Length), absThreshold);
                return (lightDark == "dark" ? g <= m - v : lightDark == "light" ? g >= m + v : Math.Abs(g - m) <= v == (lightDark == "equal")) ? 1 : 0;
            });
            return Select(hit, h => h == 1);
        }

        public HImage MeanImage(int maskWidth, int maskHeight) => Filter(maskWidth, maskHeight, (b, g) => b.Average());

        public HImage MedianRect(int maskWidth, int maskHeight) => Filter(maskWidth, maskHeight, (b, g) =>
        {
            var s = (double[])b.Clone();
            Array.Sort(s);
            return s[s.Length / 2];
        });

        public HImage GaussFilter(int size)
        {
            if (size < 3 || size > 11 || size % 2 == 0)
                throw new HalconException("Size must be 3, 5, 7, 9 or 11");
            double[] b = Img.Binom(size);
            return Filter(size, size, Img.Dot(Img.Outer(b, b, Math.Pow(4, 1 - size))));
        }

        public HImage GrayDilationRect(int maskHeight, int maskWidth) => Filter(maskWidth, maskHeight, (b, g) => b.Max());

        public HImage GrayErosionRect(int maskHeight, int maskWidth) => Filter(maskWidth, maskHeight, (b, g) => b.Min());

        public HImage GrayOpeningRect(int maskHeight, int maskWidth) => GrayErosionRect(maskHeight, maskWidth).GrayDilationRect(maskHeight, maskWidth);

        public HImage GrayClosingRect(int maskHeight, int maskWidth) => GrayDilationRect(maskHeight, maskWidth).GrayErosionRect(maskHeight, maskWidth);

        public HImage ScaleImage(double mult, double add) => new HImage(I.Point(g => g * mult + add));

        public HImage Emphasize(int maskWidth, int maskHeight, double factor) => Filter(maskWidth, maskHeight, (b, g) => (g - b.Average()) * factor + g);

        public HImage Illuminate(int maskWidth, int maskHeight, double factor) => Filter(maskWidth, maskHeight, (b, g) => (127 - b.Average()) * factor + g);

        public HImage InvertImage()
        {
            double top = I.T == "byte" ? 255 : I.T == "uint2" ? 65535 : 0;
            return new HImage(I.Point(g => top - g));
        }

        public HImage Rgb1ToGray()
        {
            Img m = I;
            if (m.C.Length == 1)
                return new HImage(m);
            if (m.C.Length < 3)
                throw new HalconException("Image must have one or three channels");
            var g = Enumerable.Range(0, m.W * m.H).Select(i => 0.299 * m.C[0][i] + 0.587 * m.C[1][i] + 0.114 * m.C[2][i]);
            return new HImage(Img.Make(m.W, m.H, m.T, new[] { g.ToArray() }, m.D));
        }

        public HImage Decompose3(out HImage image2, out HImage image3)
        {
            if (I.C.Length != 3)
                throw new HalconException("Image must have three channels");
            image2 = new HImage(I.Pick(1));
            image3 = new HImage(I.Pick(2));
            return new HImage(I.Pick(0));
        }

        public HImage Compose3(HImage image2, HImage image3) => new HImage(I.Join(image2.I, image3.I));

        // Byte images, each result scaled into 0..255 (hue: 0..360 degrees).
        public HImage TransFromRgb(HImage imageGreen, HImage imageBlue, out HImage imageResult2, out HImage imageResult3, string colorSpace)
        {
            Img m = I.Join(imageGreen.I, imageBlue.I);
            // Only byte input and the spaces hsv, hsi and yuv work here. HALCON's trans_from_rgb
            // also takes uint2 and real images and spaces such as hls, yiq and cielab.
            if (m.T != "byte")
                throw new HalconException("TransFromRgb needs byte images");
            double[][] o = { new double[m.W * m.H], new double[m.W * m.H], new double[m.W * m.H] };
            for (int i = 0; i < o[0].Length; i++)
            {
                double r = m.C[0][i], g = m.C[1][i], b = m.C[2][i], max = Math.Max(r, Math.Max(g, b)), min = Math.Min(r, Math.Min(g, b));
                double y = 0.299 * r + 0.587 * g + 0.114 * b, m1 = (2 * r - g - b) / Math.Sqrt(6), m2 = (g - b) / Math.Sqrt(2);
                double h = max == min ? 0 : max == r ? (g - b) / (max - min) : max == g ? 2 + (b - r) / (max - min) : 4 + (r - g) / (max - min);
                (o[0][i], o[1][i], o[2][i]) = colorSpace switch
                {
                    "hsv" => ((h + 6) % 6 / 6 * 255, max == 0 ? 0 : (max - min) / max * 255, max),
                    "hsi" => ((Math.Atan2(m2, m1) / (2 * Math.PI) + 1) % 1 * 255, Math.Sqrt((m1 * m1 + m2 * m2) * 1.5), (r + g + b) / 3),
                    "yuv" => (y, (b - y) / 1.772 + 128, (r - y) / 1.402 + 128),
                    _ => throw new HalconException("Unknown color space " + colorSpace),
                };
            }
            var res = o.Select(c => new HImage(Img.Make(m.W, m.H, "byte", new[] { c }, m.D))).ToArray();
            imageResult2 = res[1];
            imageResult3 = res[2];
            return res[0];
        }

        public HImage MirrorImage(string mode)
        {
            Img m = I;
            return new HImage(mode switch
            {
                "row" => m.Warp(m.W, m.H, (r, c) => (m.H - 1 - r, c), false),
                "column" => m.Warp(m.W, m.H, (r, c) => (r, m.W - 1 - c), false),
                "diagonal" => m.Warp(m.H, m.W, (r, c) => (c, r), false),
                _ => throw new HalconException("Unknown mode " + mode),
            });
        }

        // Counter-clockwise about the centre; quarter turns are exact, 90 and 270 swap width and height.
        public HImage RotateImage(double phi, string interpolation)
        {
            Img m = I;
            bool quarter = Math.Abs(phi / 90 - Math.Round(phi / 90)) < 1e-9;
            double a = phi * Math.PI / 180, cos = quarter ? Math.Round(Math.Cos(a)) : Math.Cos(a), sin = quarter ? Math.Round(Math.Sin(a)) : Math.Sin(a);
            int w = quarter && sin != 0 ? m.H : m.W, h = quarter && sin != 0 ? m.W : m.H;
            return new HImage(m.Warp(w, h, (r, c) =>
            {
                double dr = r - (h - 1) / 2.0, dc = c - (w - 1) / 2.0;
                return ((m.H - 1) / 2.0 + dr * cos + dc * sin, (m.W - 1) / 2.0 + dc * cos - dr * sin);
            }, Interpolate(interpolation)));
        }

        public HImage ZoomImageSize(int width, int height, string interpolation)
        {
            Img m = I;
            double fr = (double)m.H / height, fc = (double)m.W / width;
            return new HImage(m.Warp(width, height, (r, c) => ((r + 0.5) * fr - 0.5, (c + 0.5) * fc - 0.5), Interpolate(interpolation)));
        }

        public HImage ZoomImageFactor(double scaleWidth, double scaleHeight, string interpolation) =>
            ZoomImageSize((int)Math.Round(I.W * scaleWidth), (int)Math.Round(I.H * scaleHeight), interpolation);

        // Binomial smoothing across a smoothed central difference; scaled like size 3 divided by 4.
        public HImage SobelAmp(string filterType, int size)
        {
            Img m = I;
            string t = filterType.Replace("_binomial", "");
            if (size < 3 || size % 2 == 0 || !new[] { "sum_abs", "sum_sqrt", "thin_max_abs", "thin_sum_abs", "x", "y" }.Contains(t))
                throw new HalconException("Bad filter type or size");
            double[] s = Img.Binom(size), b = Img.Binom(size - 2), d = s.Select((_, j) => (j >= 2 ? b[j - 2] : 0) - (j < size - 2 ? b[j] : 0)).ToArray();
            double f = Math.Pow(2, 4 - 2 * size);
            var res = m.C.Select(c =>
            {
                double[] gy = m.Nb(c, size, size, Img.Dot(Img.Outer(d, s, f))), gx = m.Nb(c, size, size, Img.Dot(Img.Outer(s, d, f)));
                if (t.Length == 1)
                    return t == "x" ? gx : gy;
                gy = t.StartsWith("thin") ? Thin(gy, m.W, m.W) : gy.Select(Math.Abs).ToArray();
                gx = t.StartsWith("thin") ? Thin(gx, m.W, 1) : gx.Select(Math.Abs).ToArray();
                return gy.Select((v, i) => t == "sum_sqrt" ? Math.Sqrt(v * v + gx[i] * gx[i]) : t == "thin_max_abs" ? Math.Max(v, gx[i]) : v + gx[i]).ToArray();
            });
            return new HImage(Img.Make(m.W, m.H, t.Length == 1 && m.T != "real" ? "int2" : m.T, res.ToArray(), m.D));
        }

        // 3 x 3 masks; larger sizes first smooth with a binomial of size maskSize - 2.
        public HImage Laplace(string resultType, int maskSize, string neighbourhood)
        {
            Img m = I;
            string t = resultType.Replace("_binomial", "");
            double[] k = (neighbourhood switch
            {
                "n_4" => new[] { 0, 6, 0, 6, -24, 6, 0, 6, 0 },
                "n_8" => new[] { 6, 6, 6, 6, -48, 6, 6, 6, 6 },
                "n_8_isotropic" => new[] { 1, 4, 1, 4, -20, 4, 1, 4, 1 },
                _ => throw new HalconException("Unknown neighbourhood " + neighbourhood),
            }).Select(x => x / 6.0).ToArray();
            if (maskSize < 3 || maskSize % 2 == 0 || t != "absolute" && t != "signed" && t != "signed_clipped")
                throw new HalconException("Bad result type or mask size");
            double[] b = Img.Binom(maskSize - 2);
            var smooth = Img.Dot(Img.Outer(b, b, Math.Pow(4, 3 - maskSize)));
            var res = m.C.Select(c => m.Nb(maskSize > 3 ? m.Nb(c, maskSize - 2, maskSize - 2, smooth) : c, 3, 3, Img.Dot(k))
                .Select(v => t == "absolute" ? Math.Abs(v) : v).ToArray());
            return new HImage(Img.Make(m.W, m.H, t == "signed" && m.T != "real" ? "int2" : m.T, res.ToArray(), m.D));
        }

        // First channel, region within the domain, percent cut off at each end.
        public void MinMaxGray(HRegion region, double percent, out double min, out double max, out double range)
        {
            Img m = I;
            bool[] d = m.Dom;
            double[] v = region.G.Index(m.W, m.H).Where(i => d[i]).Select(i => m.C[0][i]).OrderBy(x => x).ToArray();
            if (v.Length == 0)
                throw new HalconException("Empty region");
            int k = (int)(v.Length * Math.Max(0, Math.Min(50, percent)) / 100);
            min = v[k];
            max = v[Math.Max(k, v.Length - 1 - k)];
            range = max - min;
        }

        /// <summary>
        /// Only byte, uint2, int2 and real are accepted here, and Img.Make throws for the rest.
        /// HALCON also converts to types such as int1, int4, cyclic, direction and complex.
        /// </summary>
        public HImage ConvertImageType(string newType) => new HImage(I.Point(g => g, newType));

        public HImage LutTrans(HTuple lut)
        {
            double[] l = lut.V.Select(HTuple.Num).ToArray();
            if (I.T != "byte" || l.Length != 256)
                throw new HalconException("Needs a byte image and 256 values");
            return new HImage(I.Point(g => l[(int)g]));
        }

        /// <summary>
        /// Results are 0 outside the domain here, because Img.Make clears those pixels; in HALCON,
        /// gray values outside the domain are undefined.
        /// </summary>
        private HImage Filter(int maskWidth, int maskHeight, Func<double[], double, double> f) =>
            new HImage(Img.Make(I.W, I.H, I.T, I.C.Select(c => I.Nb(c, maskWidth, maskHeight, f)).ToArray(), I.D));

        private HRegion Select(double[] values, Func<double, bool> keep) => new HRegion(Reg.Of(I.Dom.Zip(values, (d, v) => d && keep(v)).ToArray(), I.W, I.H));

        /// <summary>
        /// 'bicubic' throws here, though HALCON's rotate_image and zoom_image_size accept it.
        /// 'constant' and 'weighted' act as plain bilinear here, without the smoothing HALCON
        /// applies with them when zooming down.
        /// </summary>
        private static bool Interpolate(string interpolation) => interpolation == "nearest_neighbor" ? false
            : interpolation == "constant" || interpolation == "bilinear" || interpolation == "weighted" ? true
            : throw new HalconException("Unknown interpolation " + interpolation);

        // Absolute values, kept where maximal along rows (s = w) or columns (s = 1).
        private static double[] Thin(double[] g, int w, int s)
        {
            double[] a = g.Select(Math.Abs).ToArray();
            return a.Select((v, i) => ((s == 1 ? i % w == 0 : i < w) || v > a[i - s]) && ((s == 1 ? i % w == w - 1 : i >= a.Length - w) || v >= a[i + s]) ? v : 0).ToArray();
        }

        private static Img Pgm(byte[] b)
        {
            Match head = Regex.Match(Encoding.ASCII.GetString(b, 0, Math.Min(b.Length, 4096)), @"^P5(?:(?:\s|#[^\n]*\n)+(\d+)){3}\s");
            int[] v = head.Success ? head.Groups[1].Captures.Cast<Capture>().Select(x => int.Parse(x.Value)).ToArray() : new int[3];
            int w = v[0], h = v[1], n = v[2] > 255 ? 2 : 1, p = head.Length;
            if (w < 1 || h < 1 || b.Length < p + w * h * n)
                throw new HalconException("Bad PGM file");
            var c = new double[w * h];
            for (int i = 0; i < c.Length; i++)
                c[i] = n == 1 ? b[p + i] : b[p + 2 * i] << 8 | b[p + 2 * i + 1];
            return Img.Make(w, h, n == 1 ? "byte" : "uint2", new[] { c }, Reg.Box(0, 0, h - 1, w - 1));
        }

        private static Img Picture(string fileName)
        {
            using (var bmp = new Bitmap(fileName))
            {
                int w = bmp.Width, h = bmp.Height;
                var px = new int[w * h];
                BitmapData data = bmp.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                for (int r = 0; r < h; r++)
                    Marshal.Copy(data.Scan0 + r * data.Stride, px, r * w, w);
                bmp.UnlockBits(data);
                bool gray = px.All(x => (x >> 16 & 255) == (x >> 8 & 255) && (x >> 8 & 255) == (x & 255));
                var ch = Enumerable.Range(0, gray ? 1 : 3).Select(k => px.Select(x => (double)(x >> 16 - 8 * k & 255)).ToArray());
                return Img.Make(w, h, "byte", ch.ToArray(), Reg.Box(0, 0, h - 1, w - 1));
            }
        }
    }

    // One image: channels of gray values (row-major) of one type, and the domain.
    [Serializable]
    internal sealed class Img
    {
        internal int W, H;
        internal string T;
        internal double[][] C;
        internal Reg D;

        internal bool[] Dom => D.Mask(W, H);

        internal Img With(double[][] channels, Reg domain) => new Img { W = W, H = H, T = T, C = channels, D = domain };

        // Takes the arrays: values rounded and clipped to the type, 0 outside the domain.
        internal static Img Make(int w, int h, string t, double[][] ch, Reg d)
        {
            double lo = t == "int2" ? -32768 : 0, hi = t == "byte" ? 255 : t == "uint2" ? 65535 : t == "int2" ? 32767 : 0;
            if (hi == 0 && t != "real")
                throw new HalconException("Unknown image type " + t);
            bool[] m = d.Mask(w, h);
            foreach (double[] c in ch)
            {
                for (int i = 0; i < c.Length; i++)
                    c[i] = !m[i] ? 0 : t == "real" ? c[i] : double.IsNaN(c[i]) ? 0 : Math.Max(lo, Math.Min(hi, Math.Round(c[i], MidpointRounding.AwayFromZero)));
            }
            return new Img { W = w, H = h, T = t, C = ch, D = d };
        }

        internal Img Point(Func<double, double> f, string t = null) => Make(W, H, t ?? T, C.Select(c => c.Select(f).ToArray()).ToArray(), D);

        internal Img Pick(int k) => k >= 0 && k < C.Length ? Make(W, H, T, new[] { (double[])C[k].Clone() }, D) : throw new HalconException("No channel " + (k + 1));

        internal Img Join(params Img[] more)
        {
            if (more.Any(x => x.W != W || x.H != H || x.T != T))
                throw new HalconException("Images differ in size or type");
            return Make(W, H, T, C.Concat(more.SelectMany(x => x.C)).Select(c => (double[])c.Clone()).ToArray(), D);
        }

        // f(window, centre) at each domain pixel; the window is row-major and mirrored at the image border.
        internal double[] Nb(double[] src, int mw, int mh, Func<double[], double, double> f)
        {
            if (mw < 1 || mh < 1)
                throw new HalconException("Invalid mask size");
            var res = new double[W * H];
            var buf = new double[mw * mh];
            foreach (int i in D.Index(W, H))
            {
                int r = i / W, c = i % W, k = 0;
                for (int dr = -(mh / 2); dr < mh - mh / 2; dr++)
                {
                    for (int dc = -(mw / 2); dc < mw - mw / 2; dc++)
                        buf[k++] = src[Mirror(r + dr, H) * W + Mirror(c + dc, W)];
                }
                res[i] = f(buf, src[i]);
            }
            return res;
        }

        // Pixel (r, c) of the result comes from map(r, c); the domain follows the nearest pixel.
        internal Img Warp(int w, int h, Func<int, int, (double, double)> map, bool bilinear)
        {
            if (w < 1 || h < 1)
                throw new HalconException("Invalid image size");
            bool[] dom = Dom, nd = new bool[w * h];
            double[][] ch = C.Select(_ => new double[w * h]).ToArray();
            for (int i = 0; i < w * h; i++)
            {
                (double sr, double sc) = map(i / w, i % w);
                int r = (int)Math.Floor(sr + 0.5), c = (int)Math.Floor(sc + 0.5);
                if (r < 0 || r >= H || c < 0 || c >= W || !dom[r * W + c])
                    continue;
                nd[i] = true;
                for (int k = 0; k < C.Length; k++)
                    ch[k][i] = bilinear ? Bilinear(C[k], sr, sc) : C[k][r * W + c];
            }
            return Make(w, h, T, ch, Reg.Of(nd, w, h));
        }

        internal static int Mirror(int i, int n)
        {
            while (i < 0 || i >= n)
                i = n == 1 ? 0 : i < 0 ? -i : 2 * n - 2 - i;
            return i;
        }

        internal static double[] Binom(int n)
        {
            var b = new double[n];
            b[0] = 1;
            for (int i = 1; i < n; i++)
                b[i] = b[i - 1] * (n - i) / i;
            return b;
        }

        internal static double[] Outer(double[] u, double[] v, double f) => u.SelectMany(x => v.Select(y => x * y * f)).ToArray();

        internal static Func<double[], double, double> Dot(double[] mask) => (b, g) =>
        {
            double s = 0;
            for (int i = 0; i < mask.Length; i++)
                s += mask[i] * b[i];
            return s;
        };

        private double Bilinear(double[] a, double r, double c)
        {
            r = Math.Max(0, Math.Min(H - 1, r));
            c = Math.Max(0, Math.Min(W - 1, c));
            int r0 = (int)r, c0 = (int)c, r1 = Math.Min(r0 + 1, H - 1), c1 = Math.Min(c0 + 1, W - 1);
            double fr = r - r0, fc = c - c0;
            return (a[r0 * W + c0] * (1 - fc) + a[r0 * W + c1] * fc) * (1 - fr) + (a[r1 * W + c0] * (1 - fc) + a[r1 * W + c1] * fc) * fr;
        }
    }
}
