/*
 * Event handlers that let the form build and tune a chain of image preprocessing steps held by
 * imageProprecessingTool. Menu-click handlers create a step object, store it in a field of the
 * tool, append an ItemType wrapping it to L_item, and add a matching checked row to dataGridView1.
 * Value-changed handlers then edit whichever step object that field currently points to. They log
 * the old and new values when they differ, write the new value, and call ExeModule on the tool.
 * The rotation and illumination handlers follow the same log, assign and execute order on the
 * tool's rotate and illnuma objects.
 */
using System;
using System.Windows.Forms;
using ZalbetoControl;

namespace ZenviNo
{
    public partial class UI_ImagePropre : UI_Base
    {
        /// <summary>
        /// Phi is stored as the raw double with no rounding, unlike the integer sizes further down.
        /// The log call has to run before the assignment because it reads the previous Phi.
        /// </summary>
        private void Rotephi_ValueChanged(double value)
        {
            if (this.imageProprecessingTool.rotate.Phi!= value)
            {
                Log.SaveLog("图像预处理旋转角度", this.imageProprecessingTool.rotate.Phi.ToString(), value.ToString());
            }
            this.imageProprecessingTool.rotate.Phi = value;
            this.imageProprecessingTool.ExeModule();
        }

        private void rotecom_SelectedIndexChanged()
        {


            // Interpolation comes from the selected text of rotecom. A log entry is written only
            // when that text differs from the stored one, so reselecting the same entry still
            // writes the value and calls ExeModule, but logs nothing.
            if (this.imageProprecessingTool.rotate.Interpolation!=this.rotecom.TextStr)
            {
                Log.SaveLog("图像预处理旋转角度", this.imageProprecessingTool.rotate.Interpolation.ToString(), this.rotecom.TextStr);
            }
            this.imageProprecessingTool.rotate.Interpolation = this.rotecom.TextStr;
            this.imageProprecessingTool.ExeModule();
        }

        /// <summary>
        /// Each of the three illumination parameters is compared and logged on its own, so changing
        /// only the width produces one log entry. All three are then copied over together, and
        /// ExeModule runs once for the whole change instead of once per parameter.
        /// </summary>
        private void illumite1_SelectedIndexChanged()
        {
            if (this.imageProprecessingTool.illnuma.Heght != this.illumite1.Heigh)
            {
                Log.SaveLog("图像预处理对比度高度", this.imageProprecessingTool.illnuma.Heght.ToString(), this.illumite1.Heigh.ToString());

            }

            if (this.imageProprecessingTool.illnuma.Width != this.illumite1.With)
            {
                Log.SaveLog("图像预处理对比度宽度", this.imageProprecessingTool.illnuma.Width.ToString(), this.illumite1.With.ToString());

            }

            if (this.imageProprecessingTool.illnuma.factor != this.illumite1.factor)
            {
                Log.SaveLog("图像预处理对比度因子", this.imageProprecessingTool.illnuma.factor.ToString(), this.illumite1.factor.ToString());

            }
            // The assignments come after every comparison, so each log call above still reads the
            // previous value.
            this.imageProprecessingTool.illnuma.Heght = this.illumite1.Heigh;
            this.imageProprecessingTool.illnuma.Width = this.illumite1.With;
            this.imageProprecessingTool.illnuma.factor = this.illumite1.factor;
            this.imageProprecessingTool.ExeModule();

        }

        /// <summary>
        /// Each click adds a new Sobelt step, even if one was added before. The sobel field is
        /// overwritten with the new instance, so the sobeltype and sobelnum handlers afterwards
        /// edit this latest one.
        /// </summary>
        private void sobelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Log.SaveLog("图像预处理","Sobel");
                imageProprecessingTool.sobel = new Sobelt();
                ItemType item = new ItemType("Sobel", "Sobel", imageProprecessingTool.sobel);
                // The item goes into L_item before the grid row is created. If a later grid call
                // throws, the catch only logs the error, and L_item is left holding an entry that
                // has no row.
                imageProprecessingTool.L_item.Add(item);
                int rownum = this.dataGridView1.Rows.Add();
                ((DataGridViewCheckBoxCell)this.dataGridView1.Rows[rownum].Cells[0]).Value = true;
                this.dataGridView1.Rows[rownum].Cells[1].Value = "Sobel";
                this.dataGridView1.Rows[rownum].Cells[2].Value = "Sobel";
                this.HideParamPanels();
            }
            catch (Exception ex)
            {

                Log.SaveError(ex);
            }


        }

        /// <summary>
        /// No log call here, unlike the other handlers. The filter type string is stored first and
        /// then read back from the step to pick the size limit.
        /// </summary>
        private void sobeltype_SelectedIndexChanged()
        {
            this.imageProprecessingTool.sobel.FilterType = this.sobeltype.TextStr;
            // Six listed types cap sobelnum at 13, and any other text falls to the default and
            // allows up to 39. For example, choosing "x" sets MaxValue to 13, while an unlisted
            // type sets 39. Only the control's maximum changes here; the stored Size is not
            // touched.
            switch (imageProprecessingTool.sobel.FilterType)
            {
                case "sum_abs":
                    this.sobelnum.MaxValue = 13;
                    break;
                case "sum_sqrt":
                    this.sobelnum.MaxValue = 13;
                    break;
                case "thin_max_abs":
                    this.sobelnum.MaxValue = 13;
                    break;
                case "thin_sum_abs":
                    this.sobelnum.MaxValue = 13;
                    break;
                case "x":
                    this.sobelnum.MaxValue = 13;
                    break;
                case "y":
                    this.sobelnum.MaxValue = 13;
                    break;
                default:
                    this.sobelnum.MaxValue = 39;
                    break;
            }
            // ExeModule runs after the limit is set, using the new filter type together with
            // whatever Size is already stored.
            this.imageProprecessingTool.ExeModule();
        }

        private void sobelnum_ValueChanged(double value)
        {
            if (this.imageProprecessingTool.sobel.Size!=value)
            {
                Log.SaveLog("图像预处理Sobel", this.imageProprecessingTool.sobel.Size.ToString(), value.ToString());

            }
            // The cast truncates toward zero, so a control value of 5.9 is stored as 5.
            this.imageProprecessingTool.sobel.Size = (int)value;
            this.imageProprecessingTool.ExeModule();
        }

        /// <summary>
        /// Laplace steps are kept in the field named label. As with Sobel, a new click replaces the
        /// field, so the Laplace parameter handlers act on the newest instance.
        /// </summary>
        private void laplaceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Log.SaveLog("图像预处理", "Laplace");
                imageProprecessingTool.label = new Laplace();
                ItemType item = new ItemType("Laplace", "Laplace", imageProprecessingTool.label);
                imageProprecessingTool.L_item.Add(item);
                int rownum = this.dataGridView1.Rows.Add();
                ((DataGridViewCheckBoxCell)this.dataGridView1.Rows[rownum].Cells[0]).Value = true;
                this.dataGridView1.Rows[rownum].Cells[1].Value = "Laplace";
                this.dataGridView1.Rows[rownum].Cells[2].Value = "Laplace";
                this.HideParamPanels();
            }
            catch (Exception ex)
            {

                Log.SaveError(ex);
            }
        }

        private void lapcetype_SelectedIndexChanged()
        {
            this.imageProprecessingTool.label.FilterType = this.lapcetype.TextStr;
            // Three listed types cap labesize at 13, and every other text sets 39, the same limits
            // as the Sobel branch.
            switch (imageProprecessingTool.label.FilterType)
            {
                case "absolute":
                    this.labesize.MaxValue = 13;
                    break;
                case "signed_clipped":
                    this.labesize.MaxValue = 13;
                    break;
                case "signed":
                    this.labesize.MaxValue = 13;
                    break;
                default:
                    this.labesize.MaxValue = 39;
                    break;
            }
            this.imageProprecessingTool.ExeModule();
        }

        private void labesize_ValueChanged(double value)
        {


            if (this.imageProprecessingTool.label.Size!=value)
            {
                Log.SaveLog("图像预处理Laplace尺寸大小", this.imageProprecessingTool.label.Size.ToString(), value.ToString());

            }
            // The comparison above uses the raw double, and only then is the value truncated to
            // int for storage.
            this.imageProprecessingTool.label.Size= (int)value;
            this.imageProprecessingTool.ExeModule();
        }

        private void lapacemark_SelectedIndexChanged()
        {

            // Mask is compared as text with the selected lapacemark entry. Only a differing
            // selection is logged, but the value is always stored and ExeModule always runs.
            if (this.imageProprecessingTool.label.Mask!=this.lapacemark.TextStr)
            {
                Log.SaveLog("图像预处理Laplace尺寸大小", this.imageProprecessingTool.label.Mask.ToString(), this.lapacemark.TextStr);
            }

            this.imageProprecessingTool.label.Mask = this.lapacemark.TextStr;
            this.imageProprecessingTool.ExeModule();
        }

        /// <summary>
        /// Adds a resize step held in forma. The cNumwidth and cNumheigh handlers then edit that
        /// instance.
        /// </summary>
        private void 修改图像尺寸ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Log.SaveLog("图像预处理", "修改图像尺寸");
                imageProprecessingTool.forma = new Changeforma();
                ItemType item = new ItemType("修改图像尺寸", "修改图像尺寸", imageProprecessingTool.forma);
                imageProprecessingTool.L_item.Add(item);
                int rownum = this.dataGridView1.Rows.Add();
                ((DataGridViewCheckBoxCell)this.dataGridView1.Rows[rownum].Cells[0]).Value = true;
                this.dataGridView1.Rows[rownum].Cells[1].Value = "修改图像尺寸";
                this.dataGridView1.Rows[rownum].Cells[2].Value = "修改图像尺寸";
                this.HideParamPanels();
            }
            catch (Exception ex)
            {

                Log.SaveError(ex);
            }
        }

        private void cNumwidth_ValueChanged(double value)
        {
            if (this.imageProprecessingTool.forma.Width!=value)
            {
                Log.SaveLog("图像预处理修改图像尺寸宽度", this.imageProprecessingTool.forma.Width.ToString(), value.ToString());
            }
            // Width and Heght are set by separate handlers, so changing both runs ExeModule twice.
            // The first run uses the new width with the old height.
            this.imageProprecessingTool.forma.Width = (int)value;
            this.imageProprecessingTool.ExeModule();
        }

        private void cNumheigh_ValueChanged(double value)
        {
            if (this.imageProprecessingTool.forma.Heght != value)
            {
                Log.SaveLog("图像预处理修改图像尺寸高度", this.imageProprecessingTool.forma.Heght.ToString(), value.ToString());

            }
            this.imageProprecessingTool.forma.Heght = (int)value;
            this.imageProprecessingTool.ExeModule();
        }

        /// <summary>
        /// Adds a depth-to-gray step held in deeptogray. Its lowdate and hightdate are set by
        /// dlowNumer and dhightNumer.
        /// </summary>
        private void 深度转灰度ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Log.SaveLog("图像预处理", "深度转灰度");
                imageProprecessingTool.deeptogray = new Deeptogray();
                ItemType item = new ItemType("深度转灰度", "深度转灰度", imageProprecessingTool.deeptogray);
                imageProprecessingTool.L_item.Add(item);
                int rownum = this.dataGridView1.Rows.Add();
                ((DataGridViewCheckBoxCell)this.dataGridView1.Rows[rownum].Cells[0]).Value = true;
                this.dataGridView1.Rows[rownum].Cells[1].Value = "深度转灰度";
                this.dataGridView1.Rows[rownum].Cells[2].Value = "深度转灰度";
                this.HideParamPanels();
            }
            catch (Exception ex)
            {

                Log.SaveError(ex);
            }
        }

        private void dlowNumer_ValueChanged(double value)
        {
            // Nothing here ties lowdate to hightdate. Each handler writes its own bound
            // independently, so the pair can be changed in either order.
            if (this.imageProprecessingTool.deeptogray.lowdate != value)
            {
                Log.SaveLog("图像预处理深度转灰度最小阈值", this.imageProprecessingTool.deeptogray.lowdate.ToString(), value.ToString());
            }
                this.imageProprecessingTool.deeptogray.lowdate= (int)value;
            this.imageProprecessingTool.ExeModule();
        }

        private void dhightNumer_ValueChanged(double value)
        {
            if (this.imageProprecessingTool.deeptogray.hightdate != value)
            {
                Log.SaveLog("图像预处理深度转灰度最大阈值", this.imageProprecessingTool.deeptogray.hightdate.ToString(), value.ToString());
            }
            this.imageProprecessingTool.deeptogray.hightdate = (int)value;
            this.imageProprecessingTool.ExeModule();
        }

        /// <summary>
        /// Same add pattern for deeptorgb. Its bounds are separate fields from those of deeptogray,
        /// so the two steps keep their own thresholds.
        /// </summary>
        private void 深度转彩色ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Log.SaveLog("图像预处理", "深度转彩色");
                imageProprecessingTool.deeptorgb = new DeeptoRGB();
                ItemType item = new ItemType("深度转彩色", "深度转彩色", imageProprecessingTool.deeptorgb);
                imageProprecessingTool.L_item.Add(item);
                int rownum = this.dataGridView1.Rows.Add();
                ((DataGridViewCheckBoxCell)this.dataGridView1.Rows[rownum].Cells[0]).Value = true;
                this.dataGridView1.Rows[rownum].Cells[1].Value = "深度转彩色";
                this.dataGridView1.Rows[rownum].Cells[2].Value = "深度转彩色";
                this.HideParamPanels();
            }
            catch (Exception ex)
            {

                Log.SaveError(ex);
            }
        }

        private void rgblowNumer_ValueChanged(double value)
        {
            if (this.imageProprecessingTool.deeptorgb.lowdate != value)
            {
                Log.SaveLog("图像预处理深度转彩色最小阈值", this.imageProprecessingTool.deeptorgb.lowdate.ToString(), value.ToString());
            }
                this.imageProprecessingTool.deeptorgb.lowdate= (int)value;
            this.imageProprecessingTool.ExeModule();
        }

        private void rgbhightNumer_ValueChanged(double value)
        {
            if (this.imageProprecessingTool.deeptorgb.hightdate != value)
            {
                Log.SaveLog("图像预处理深度转彩色最大阈值", this.imageProprecessingTool.deeptorgb.hightdate.ToString(), value.ToString());
            }
                this.imageProprecessingTool.deeptorgb.hightdate= (int)value;
            this.imageProprecessingTool.ExeModule();
        }

        /// <summary>
        /// Adds a depth calibration step held in ScaleWh. Its width and height scales are doubles,
        /// stored without rounding by the handlers below.
        /// </summary>
        private void 深度图标定ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Log.SaveLog("图像预处理", "深度图标定");
                imageProprecessingTool.ScaleWh = new ScaleWH();
                ItemType item = new ItemType("深度图标定", "深度图标定", imageProprecessingTool.ScaleWh);
                imageProprecessingTool.L_item.Add(item);
                int rownum = this.dataGridView1.Rows.Add();
                ((DataGridViewCheckBoxCell)this.dataGridView1.Rows[rownum].Cells[0]).Value = true;
                this.dataGridView1.Rows[rownum].Cells[1].Value = "深度图标定";
                this.dataGridView1.Rows[rownum].Cells[2].Value = "深度图标定";
                this.HideParamPanels();
            }
            catch (Exception ex)
            {

                Log.SaveError(ex);
            }
        }

        private void cNumeriWidth_ValueChanged(double value)
        {
            if (this.imageProprecessingTool.ScaleWh.scaleWidth != value)
            {
                Log.SaveLog("图像预处理深度图标定宽度值", this.imageProprecessingTool.ScaleWh.scaleWidth.ToString(), value.ToString());
            }
            this.imageProprecessingTool.ScaleWh.scaleWidth = value;
            this.imageProprecessingTool.ExeModule();
        }

        private void cNumeriheight_ValueChanged(double value)
        {
            if (this.imageProprecessingTool.ScaleWh.scaleHeight != value)
            {
                Log.SaveLog("图像预处理深度图标定高度值", this.imageProprecessingTool.ScaleWh.scaleHeight.ToString(), value.ToString());
            }
            this.imageProprecessingTool.ScaleWh.scaleHeight = value;
            this.imageProprecessingTool.ExeModule();
        }

        /// <summary>
        /// Releases the designer components container only on an explicit dispose (disposing true),
        /// then lets UI_Base run its own Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
