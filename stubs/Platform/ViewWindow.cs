// Stand-in for the platform's HALCON display library (ViewWindow), written for this project: a plain
// picture box that shows an image scaled to fit and outlines the regions of interest; no editing.
using HalconDotNet;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ViewWindow.Model;

namespace ViewWindow
{
    public class HWindow_Final : PictureBox
    {
        public bool DrawModel;
        public readonly HViewWindow viewWindow;
        internal List<ROI> rois = new List<ROI>();
        private int imageWidth, imageHeight;

        public HWindow_Final()
        {
            SizeMode = PictureBoxSizeMode.Zoom;
            BackColor = Color.Black;
            viewWindow = new HViewWindow(this);
        }

        /// <summary>
        /// 显示图像（不带ROI），非字节图像按其灰度范围拉伸到0..255
        /// </summary>
        public void HobjectToHimage(HImage image)
        {
            if (image == null || !image.IsInitialized())
                return;
            int w = imageWidth = image.Width, h = imageHeight = image.Height;
            double[][] ch = new double[image.Channels >= 3 ? 3 : 1][];
            for (int i = 0; i < ch.Length; i++)
                ch[i] = image.Channel(i);
            double min = 0, max = 255;
            if (image.Type != "byte")
            {
                min = double.MaxValue;
                max = double.MinValue;
                foreach (double[] c in ch)
                    foreach (double v in c)
                    {
                        min = Math.Min(min, v);
                        max = Math.Max(max, v);
                    }
            }
            double scale = max > min ? 255 / (max - min) : 0;
            Bitmap bitmap = new Bitmap(w, h, PixelFormat.Format24bppRgb);
            BitmapData data = bitmap.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.WriteOnly, bitmap.PixelFormat);
            byte[] bytes = new byte[data.Stride * h];
            for (int r = 0; r < h; r++)
                for (int c = 0; c < w; c++)
                    for (int k = 0; k < 3; k++)
                        bytes[r * data.Stride + c * 3 + k] = (byte)Math.Max(0, Math.Min(255, (ch[ch.Length == 3 ? 2 - k : 0][r * w + c] - min) * scale));
            Marshal.Copy(bytes, 0, data.Scan0, bytes.Length);
            bitmap.UnlockBits(data);
            Image?.Dispose();
            Image = bitmap;
            rois = new List<ROI>();
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
            if (Image == null || rois.Count == 0)
                return;
            float zoom = Math.Min((float)Width / imageWidth, (float)Height / imageHeight);
            pe.Graphics.TranslateTransform((Width - imageWidth * zoom) / 2, (Height - imageHeight * zoom) / 2);
            pe.Graphics.ScaleTransform(zoom, zoom);
            using (Pen pen = new Pen(Color.Lime, 2 / zoom))
                foreach (ROI roi in rois)
                    roi.Draw(pe.Graphics, pen);
        }
    }

    /// <summary>
    /// 窗口的ROI管理：生成的ROI加入列表并显示
    /// </summary>
    public class HViewWindow
    {
        private readonly HWindow_Final window;

        internal HViewWindow(HWindow_Final window)
        {
            this.window = window;
        }

        public void displayROI(List<ROI> list)
        {
            window.rois = list;
            window.Invalidate();
        }

        public void genRect1(double row1, double col1, double row2, double col2, ref List<ROI> list)
        {
            list.Add(new ROIRectangle1(row1, col1, row2, col2));
            displayROI(list);
        }

        public void genEllipse(double row, double col, double phi, double radius1, double radius2, ref List<ROI> list)
        {
            list.Add(new ROIEllipse(row, col, phi, radius1, radius2));
            displayROI(list);
        }

        public void genCircle(double row, double col, double radius, ref List<ROI> list)
        {
            list.Add(new ROICircle(row, col, radius));
            displayROI(list);
        }
    }
}

namespace ViewWindow.Model
{
    [Serializable]
    public abstract class ROI
    {
        public abstract HRegion getRegion();

        internal abstract void Draw(Graphics g, Pen pen);
    }

    [Serializable]
    public class ROIRectangle1 : ROI
    {
        private readonly double row1, col1, row2, col2;

        public ROIRectangle1(double row1, double col1, double row2, double col2)
        {
            this.row1 = row1;
            this.col1 = col1;
            this.row2 = row2;
            this.col2 = col2;
        }

        public override HRegion getRegion()
        {
            HRegion region = new HRegion();
            region.GenRectangle1(row1, col1, row2, col2);
            return region;
        }

        internal override void Draw(Graphics g, Pen pen)
        {
            g.DrawRectangle(pen, (float)col1, (float)row1, (float)(col2 - col1), (float)(row2 - row1));
        }
    }

    [Serializable]
    public class ROIEllipse : ROI
    {
        private readonly double row, col, phi, radius1, radius2;

        public ROIEllipse(double row, double col, double phi, double radius1, double radius2)
        {
            this.row = row;
            this.col = col;
            this.phi = phi;
            this.radius1 = radius1;
            this.radius2 = radius2;
        }

        public override HRegion getRegion()
        {
            HRegion region = new HRegion();
            region.GenEllipse(row, col, phi, radius1, radius2);
            return region;
        }

        internal override void Draw(Graphics g, Pen pen)
        {
            GraphicsState state = g.Save();
            g.TranslateTransform((float)col, (float)row);
            g.RotateTransform((float)(-phi * 180 / Math.PI));
            g.DrawEllipse(pen, (float)-radius1, (float)-radius2, (float)(2 * radius1), (float)(2 * radius2));
            g.Restore(state);
        }
    }

    [Serializable]
    public class ROICircle : ROI
    {
        private readonly double row, col, radius;

        public ROICircle(double row, double col, double radius)
        {
            this.row = row;
            this.col = col;
            this.radius = radius;
        }

        public override HRegion getRegion()
        {
            HRegion region = new HRegion();
            region.GenCircle(row, col, radius);
            return region;
        }

        internal override void Draw(Graphics g, Pen pen)
        {
            g.DrawEllipse(pen, (float)(col - radius), (float)(row - radius), (float)(2 * radius), (float)(2 * radius));
        }
    }
}
