/*
 * Builds and tunes an image preprocessing pipeline held by the ImagePropre tool, which the form
 * takes from base.ModuleObjBase when it loads. Each menu command creates a step object and points
 * the tool's field for that step kind at it. It then appends the step to the tool's L_item list
 * and adds a matching row to dataGridView1. Parameter controls and track bars write into those
 * fields, log each changed value as old and new text through Log.SaveLog, and call ExeModule to
 * rerun the pipeline. The load handler must run first because every other handler reads
 * imageProprecessingTool, and Runtool stays true from load until the form closes.
 */
using QComponent;
using ZalbetoControl;
using System;
using System.Windows.Forms;

namespace ZenviNo
{
    public partial class UI_ImagePropre : UI_Base
    {
        /// <summary>
        /// Keeps the lower threshold strictly below trackBar2. An accepted move is shown in label6,
        /// and label6's TextChanged handler then applies it. A rejected move snaps the bar back to
        /// the value label6 still holds. Example: with trackBar2 at 200 and label6 at "120",
        /// dragging to 150 sets label6 to "150", while dragging to 210 restores 120.
        /// </summary>
        private void trackBar1_ValueChanged(object sender, EventArgs e)
        {
            // Bar moves are ignored until the grid holds at least one step row, so label6 and the
            // threshold keep their values until then.
            if (this.dataGridView1.Rows.Count == 0)
                return;
            
         
            // Equal values fail the strict comparison and are rolled back as well. Assigning Value
            // in the else branch raises ValueChanged again, this time with the restored value.
            if (this.trackBar1.Value < this.trackBar2.Value) 
                this.label6.Text = this.trackBar1.Value.ToString();
            else
                this.trackBar1.Value = Convert.ToInt32(label6.Text);
        }

        /// <summary>
        /// Mirrors the trackBar1 handler for the upper bound: accepted values go to label5, and
        /// rejected ones restore label5's value. Example: with trackBar1 at 80, dragging trackBar2
        /// down to 60 restores the previous upper value.
        /// </summary>
        private void trackBar2_ValueChanged(object sender, EventArgs e)
        {
            if (this.dataGridView1.Rows.Count == 0)
                return;
            
            // Same comparison as the lower bar, so moving the upper bar down to equal the lower
            // bar is rejected.
            if (this.trackBar1.Value < this.trackBar2.Value) 
                this.label5.Text = this.trackBar2.Value.ToString();
            else
                this.trackBar2.Value = Convert.ToInt32(label5.Text);
        }
        /// <summary>
        /// Reruns the whole pipeline on demand with the parameters currently stored in the tool.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            imageProprecessingTool.ExeModule();
        }

        /// <summary>
        /// Closing raises FormClosed, whose handler clears Runtool.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Stores the new link text on the tool before GetImage runs, so the image is reloaded from
        /// the new link rather than the old one.
        /// </summary>
        private void linkControls1_LinkChanged(object sender, EventArgs e)
        {
            this.imageProprecessingTool.Linkstring = this.linkControls1.Text;
            this.imageProprecessingTool.GetImage();
        }

        /// <summary>
        /// Every other handler here dereferences imageProprecessingTool, so this cast must happen
        /// first. The cast throws InvalidCastException if ModuleObjBase is not an ImagePropre.
        /// </summary>
        private void UI_ImagePropre_Load(object sender, EventArgs e)
        {
            this.imageProprecessingTool = (ImagePropre)base.ModuleObjBase;
            // Shows the tool's stored link before the image is fetched through it.
            this.linkControls1.Text = this.imageProprecessingTool.Linkstring;
            this.imageProprecessingTool.GetImage();
            this.imageProprecessingTool.LoadFrom();
            // Paired with UI_ImagePropre_FormClosed, which sets Runtool back to false.
            this.imageProprecessingTool.Runtool = true;
        }

        private void 二值化ToolStripMenuItem_Click(object sender, EventArgs e)
        {
          
        }

        /// <summary>
        /// Adds a 填充 step. Its ItemType wraps a new Binary that is not stored in the tool's binary
        /// field, so the threshold labels keep editing whatever binary already refers to. No
        /// Log.SaveLog entry is written for this step.
        /// </summary>
        private void 填充ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                ItemType item = new ItemType("填充", "填充", new Binary());
                imageProprecessingTool.L_item.Add(item);
                // Rows.Add returns the new row's index. Cell 0 is the enabled flag, set true; cell
                // 1 holds the step type and cell 2 the step name, matching the first two ItemType
                // arguments. Because L_item and the grid are appended together, row order follows
                // L_item order.
                int ipos = this.dataGridView1.Rows.Add();
                this.dataGridView1.Rows[ipos].Cells[0].Value = true;
                this.dataGridView1.Rows[ipos].Cells[1].Value = "填充";
                this.dataGridView1.Rows[ipos].Cells[2].Value = "填充1";
                // Hides every parameter editor after the add, so no editor from an earlier
                // selection stays on screen.
                HideParamPanels();
            }
            catch (Exception ex)
            {
                // Any exception is recorded by Log.SaveError and swallowed, so a failed add leaves
                // the form open.
                Log.SaveError(ex);
            }
        }

        private void 膨胀ToolStripMenuItem_Click(object sender, EventArgs e)
        {
          
        }

        private void 腐蚀ToolStripMenuItem_Click(object sender, EventArgs e)
        {
           
        }

        /// <summary>
        /// Applies label6's text as the binary step's lower threshold. A log entry is written only
        /// when the value differs, but the assignment and the rerun happen every time. The text
        /// must parse as a 16-bit integer, and binary must already be set.
        /// </summary>
        private void label6_TextChanged(object sender, EventArgs e)
        {
            if (imageProprecessingTool.binary.lowThreshold != Convert.ToInt16(this.label6.Text))
                Log.SaveLog("图像预处理二值化最小阈值", imageProprecessingTool.binary.lowThreshold.ToString(), this.label6.Text);

            // Written after the comparison so the log entry still sees the old threshold.
            imageProprecessingTool.binary.lowThreshold = Convert.ToInt16(label6.Text);
            imageProprecessingTool.ExeModule();
        }

        /// <summary>
        /// Applies label5's text, set by the trackBar2 handler, as the upper threshold. Logging,
        /// assignment and rerun follow the same pattern as label6_TextChanged.
        /// </summary>
        private void label5_TextChanged(object sender, EventArgs e)
        {
            if (imageProprecessingTool.binary.highThreshold != Convert.ToInt16(this.label5.Text))
                Log.SaveLog("图像预处理二值化最大阈值", imageProprecessingTool.binary.highThreshold.ToString(), label5.Text);

            imageProprecessingTool.binary.highThreshold = Convert.ToInt16(label5.Text);
            imageProprecessingTool.ExeModule();
        }

      

        /// <summary>
        /// Replaces the tool's binary with a new Binary before wrapping it, so the threshold labels
        /// then edit this step. If the step is added twice, only the newest instance is edited.
        /// </summary>
        private void 二值化ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            try
            {
                // Each add handler logs the chosen step type under "图像预处理" before it builds the
                // step.
                Log.SaveLog("图像预处理", "二值化");
                this.imageProprecessingTool.binary = new Binary();
                ItemType item = new ItemType("二值化", "二值化1", imageProprecessingTool.binary);
                imageProprecessingTool.L_item.Add(item);
                int ipos = this.dataGridView1.Rows.Add();
                this.dataGridView1.Rows[ipos].Cells[0].Value = true;
                this.dataGridView1.Rows[ipos].Cells[1].Value = "二值化";
                this.dataGridView1.Rows[ipos].Cells[2].Value = "二值化1";
                HideParamPanels();
                
            }
            catch (Exception ex)
            {
                Log.SaveError(ex);
            }
        }

        /// <summary>
        /// The ItemType name "通用转换比例" is also the Colortranl value that
        /// qcolortoRGB1_SelectedIndexChanged treats as ready to run.
        /// </summary>
        private void 彩色转灰ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Log.SaveLog("图像预处理", "彩色转灰度");
                this.imageProprecessingTool.colorTran = new ColorTran();
                ItemType item = new ItemType("彩色转灰", "通用转换比例", imageProprecessingTool.colorTran);
                imageProprecessingTool.L_item.Add(item);
                int ipos = this.dataGridView1.Rows.Add();
                this.dataGridView1.Rows[ipos].Cells[0].Value = true;
                this.dataGridView1.Rows[ipos].Cells[1].Value = "彩色转灰";
                this.dataGridView1.Rows[ipos].Cells[2].Value = "通用转换比例";
                HideParamPanels();
            }
            catch (Exception ex)
            {
                Log.SaveError(ex);
            }
        }

        /// <summary>
        /// Reruns at once only when the conversion mode is "通用转换比例". Any other mode moves focus to
        /// the control's cComboBox2 without running, and the run then happens in
        /// qcolortoRGB1_NSelectedIndexChanged when that box changes.
        /// </summary>
        private void qcolortoRGB1_SelectedIndexChanged()
        {
            if (imageProprecessingTool.colorTran.Colortranl != this.qcolortoRGB1.Colortranl)
                Log.SaveLog("图像预处理通用转换比例", imageProprecessingTool.colorTran.Colortranl.ToString(), this.qcolortoRGB1.Colortranl);

            // Copied before the test, so the tool keeps the chosen mode even when the rerun is
            // deferred.
            imageProprecessingTool.colorTran.Colortranl = this.qcolortoRGB1.Colortranl;
            if (imageProprecessingTool.colorTran.Colortranl == "通用转换比例")
                imageProprecessingTool.ExeModule();
            else
                this.qcolortoRGB1.cComboBox2.Focus();
        }

        /// <summary>
        /// Copies both the conversion mode and Colortrannum, then reruns. Unlike the handler above,
        /// it logs both values on every call, even when they are unchanged.
        /// </summary>
        private void qcolortoRGB1_NSelectedIndexChanged()
        {    
            Log.SaveLog("图像预处理通用转换比例", imageProprecessingTool.colorTran.Colortranl.ToString(), this.qcolortoRGB1.Colortranl);
            Log.SaveLog("图像预处理通用转换比例", imageProprecessingTool.colorTran.Colortrannum.ToString(), this.qcolortoRGB1.Colortrannum);
            imageProprecessingTool.colorTran.Colortranl = this.qcolortoRGB1.Colortranl;
            imageProprecessingTool.colorTran.Colortrannum = this.qcolortoRGB1.Colortrannum;
            imageProprecessingTool.ExeModule();
            
        }

        /// <summary>
        /// Copies the mean filter size from qmeanImage1. With load false, both width and height are
        /// copied, each is logged when it changes, and the pipeline reruns. With load true, only
        /// the height is copied and nothing runs.
        /// </summary>
        private void qmeanImage1_SelectedIndexChanged()
        {
           
            
                // load decides whether this is a full apply or a one-field update.
                // qmeanImage1_nSelectedIndexChanged uses the same switch for the width.
                if (!load)
                {
                    if (imageProprecessingTool.meanImage.Width != this.qmeanImage1.Wite)
                        Log.SaveLog("图像预处理均值滤波宽度", imageProprecessingTool.meanImage.Width.ToString(), this.qmeanImage1.Wite.ToString());

                    if (imageProprecessingTool.meanImage.Heght != this.qmeanImage1.Heigh)
                        Log.SaveLog("图像预处理均值滤波高度", imageProprecessingTool.meanImage.Heght.ToString(), this.qmeanImage1.Heigh.ToString());

                    imageProprecessingTool.meanImage.Width = this.qmeanImage1.Wite;
                    imageProprecessingTool.meanImage.Heght = this.qmeanImage1.Heigh;
                    imageProprecessingTool.ExeModule();
                }
                else
                {
                    // During load, only the height is taken here, so filling in the controls does
                    // not trigger a run for each field.
                    if (imageProprecessingTool.meanImage.Heght != this.qmeanImage1.Heigh)
                        Log.SaveLog("图像预处理均值滤波高度", imageProprecessingTool.meanImage.Heght.ToString(), this.qmeanImage1.Heigh.ToString());

                    imageProprecessingTool.meanImage.Heght = this.qmeanImage1.Heigh;
                }
          
        }

        /// <summary>
        /// Replaces meanImage, so the qmeanImage1 handlers edit this newest mean filter step.
        /// </summary>
        private void 均值滤波ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Log.SaveLog("图像预处理", "均值滤波");
                imageProprecessingTool.meanImage = new MeanImage();
                ItemType item = new ItemType("均值滤波", "均值滤波", imageProprecessingTool.meanImage);
                imageProprecessingTool.L_item.Add(item);
                int ipos = this.dataGridView1.Rows.Add();
                this.dataGridView1.Rows[ipos].Cells[0].Value = true;
                this.dataGridView1.Rows[ipos].Cells[1].Value = "均值滤波";
                this.dataGridView1.Rows[ipos].Cells[2].Value ="均值滤波";
                HideParamPanels();
            }
            catch (Exception ex)
            {
                Log.SaveError(ex);
            }
        }

        /// <summary>
        /// Companion to qmeanImage1_SelectedIndexChanged. With load false it does the same full
        /// copy and rerun. With load true it copies only the width, so between them the two
        /// handlers fill in both sizes without running the pipeline.
        /// </summary>
        private void qmeanImage1_nSelectedIndexChanged()
        {
            if (!load)
            {
                if (imageProprecessingTool.meanImage.Width != this.qmeanImage1.Wite)
                    Log.SaveLog("图像预处理均值滤波宽度", imageProprecessingTool.meanImage.Width.ToString(), this.qmeanImage1.Wite.ToString());

                if (imageProprecessingTool.meanImage.Heght != this.qmeanImage1.Heigh)
                    Log.SaveLog("图像预处理均值滤波高度", imageProprecessingTool.meanImage.Heght.ToString(), this.qmeanImage1.Heigh.ToString());

                imageProprecessingTool.meanImage.Heght = this.qmeanImage1.Heigh;
                imageProprecessingTool.meanImage.Width = this.qmeanImage1.Wite;
                imageProprecessingTool.ExeModule();
            }
            else
            {
                // Width-only branch, the counterpart of the height-only branch in the other
                // qmeanImage1 handler.
                if (imageProprecessingTool.meanImage.Width != this.qmeanImage1.Wite)
                    Log.SaveLog("图像预处理均值滤波宽度", imageProprecessingTool.meanImage.Width.ToString(), this.qmeanImage1.Wite.ToString());

                imageProprecessingTool.meanImage.Width = this.qmeanImage1.Wite;
            }
        }

        /// <summary>
        /// Replaces medianrect, whose size is then set through qmedianrect1.
        /// </summary>
        private void 中值滤波ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Log.SaveLog("图像预处理", "中值滤波");
                imageProprecessingTool.medianrect = new Medianrect();
                ItemType item = new ItemType("中值滤波", "中值滤波", imageProprecessingTool.medianrect);
                imageProprecessingTool.L_item.Add(item);
                int ipos = this.dataGridView1.Rows.Add();
                this.dataGridView1.Rows[ipos].Cells[0].Value = true;
                this.dataGridView1.Rows[ipos].Cells[1].Value = "中值滤波";
                this.dataGridView1.Rows[ipos].Cells[2].Value = "中值滤波";
                HideParamPanels();
            }
            catch (Exception ex)
            {
                Log.SaveError(ex);
            }

        
        }

        /// <summary>
        /// Copies the median filter width (the control's With) and height (Heigh), logs each one
        /// that changed, and reruns.
        /// </summary>
        private void qmedianrect1_SelectedIndexChanged()
        {
            if (imageProprecessingTool.medianrect.Width != this.qmedianrect1.With)
                Log.SaveLog("图像预处理中值滤波宽度", imageProprecessingTool.medianrect.Width.ToString(), this.qmedianrect1.With.ToString());

            if (imageProprecessingTool.medianrect.Heght != this.qmedianrect1.Heigh)
                Log.SaveLog("图像预处理中值滤波高度", imageProprecessingTool.medianrect.Heght.ToString(), this.qmedianrect1.Heigh.ToString());

            imageProprecessingTool.medianrect.Width = this.qmedianrect1.With;
            imageProprecessingTool.medianrect.Heght = this.qmedianrect1.Heigh;
            imageProprecessingTool.ExeModule();
        }

        /// <summary>
        /// Hides all twenty-one parameter editors. Every non-empty add handler in this form calls
        /// it after adding a row.
        /// </summary>
        private void HideParamPanels()
        {
            this.panel12.Visible = false;
            this.qmeanImage1.Visible = false;
            this.qcolortoRGB1.Visible = false;
            this.qmedianrect1.Visible = false;
            this.qgraydilation1.Visible = false;
            this.qgrayerosion1.Visible = false;
            this.qgrayOpenIm1.Visible = false;
            this.qgrayCloseIm1.Visible = false;
            this.qgaussImage1.Visible = false;
            this.qscaleImage1.Visible = false;
            this.qemphasize1.Visible = false;
            this.qvarthreshold1.Visible = false;
            this.mirror.Visible = false;
            this.Rotaimage.Visible = false;
            this.illumite1.Visible = false;
            this.sobelpanl.Visible = false;
            this.labpacepane.Visible = false;
            this.panelforma.Visible = false;
            this.deeptograypanel.Visible = false;
            this.deeptorgbpanel.Visible = false;
            this.Zoomf.Visible = false;
        }
        /// <summary>
        /// Replaces gaussImage, whose kernel size is then set through trackBar3.
        /// </summary>
        private void 高斯滤波ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Log.SaveLog("图像预处理", "高斯滤波");
                imageProprecessingTool.gaussImage = new GaussImage();
                ItemType item = new ItemType("高斯滤波", "高斯滤波", imageProprecessingTool.gaussImage);
                imageProprecessingTool.L_item.Add(item);
                int ipos = this.dataGridView1.Rows.Add();
                this.dataGridView1.Rows[ipos].Cells[0].Value = true;
                this.dataGridView1.Rows[ipos].Cells[1].Value = "高斯滤波";
                this.dataGridView1.Rows[ipos].Cells[2].Value = "高斯滤波";
                 HideParamPanels();
            }
            catch (Exception ex)
            {
                Log.SaveError(ex);
            }
            
        }

        private void qgaussImage1_SelectedIndexChanged()
        {
            
        }

        /// <summary>
        /// Turns the bar position into an odd kernel size using integer division by 2. Positions
        /// 0–3 give 3, 4–5 give 5, 6–7 give 7, 8–9 give 9 and 10–11 give 11. Example: position 7
        /// gives 7/2 = 3, which is case 3, so Gausize becomes 7. gaussImage must already be set.
        /// </summary>
        private void trackBar3_Scroll(object sender, EventArgs e)
        {
            switch (this.trackBar3.Value/2)
            {
                case 0:
                    imageProprecessingTool.gaussImage.Gausize = 3;
                    this.label11.Text = imageProprecessingTool.gaussImage.Gausize.ToString();
                    break;
                case 1:
                    imageProprecessingTool.gaussImage.Gausize = 3;
                    this.label11.Text = imageProprecessingTool.gaussImage.Gausize.ToString();
                    break;
                case 2:
                    imageProprecessingTool.gaussImage.Gausize = 5;
                    this.label11.Text = imageProprecessingTool.gaussImage.Gausize.ToString();
                    break;
                case 3:
                    imageProprecessingTool.gaussImage.Gausize = 7;
                    this.label11.Text = imageProprecessingTool.gaussImage.Gausize.ToString();
                    break;
                case 4:
                    imageProprecessingTool.gaussImage.Gausize = 9;
                    this.label11.Text = imageProprecessingTool.gaussImage.Gausize.ToString();
                    break;
                case 5:
                    imageProprecessingTool.gaussImage.Gausize = 11;
                    this.label11.Text = imageProprecessingTool.gaussImage.Gausize.ToString();
                    break;
                // Positions of 12 and up keep the current Gausize and only refresh label11.
                default:
                    this.label11.Text = imageProprecessingTool.gaussImage.Gausize.ToString();
                    break;

            }
            // Runs even when the default branch left the size unchanged.
            imageProprecessingTool.ExeModule();
        }

        /// <summary>
        /// Replaces graydimage, whose size is then set through qgraydilation1.
        /// </summary>
        private void 灰度膨胀ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Log.SaveLog("图像预处理", "灰度膨胀");
                imageProprecessingTool.graydimage = new Graydilation();
                ItemType item = new ItemType("灰度膨胀", "灰度膨胀", imageProprecessingTool.graydimage);
                imageProprecessingTool.L_item.Add(item);
                int ipos = this.dataGridView1.Rows.Add();
                this.dataGridView1.Rows[ipos].Cells[0].Value = true;
                this.dataGridView1.Rows[ipos].Cells[1].Value = "灰度膨胀";
                this.dataGridView1.Rows[ipos].Cells[2].Value = "灰度膨胀";
                HideParamPanels();
            }
            catch (Exception ex)
            {
                Log.SaveError(ex);
            }

        }

        /// <summary>
        /// Copies the dilation width and height from qgraydilation1, logs each changed value, and
        /// reruns.
        /// </summary>
        private void qgraydilation1_SelectedIndexChanged()
        {
            if (imageProprecessingTool.graydimage.Width != this.qgraydilation1.With)
                Log.SaveLog("图像预处理灰度膨胀宽度", imageProprecessingTool.graydimage.Width.ToString(), this.qgraydilation1.With.ToString());

            if (imageProprecessingTool.graydimage.Heght != this.qgraydilation1.Heigh)
                Log.SaveLog("图像预处理灰度膨胀高度", imageProprecessingTool.graydimage.Heght.ToString(), this.qgraydilation1.Heigh.ToString());

            imageProprecessingTool.graydimage.Width = this.qgraydilation1.With;
            imageProprecessingTool.graydimage.Heght = this.qgraydilation1.Heigh;
            imageProprecessingTool.ExeModule();
        }

        /// <summary>
        /// Replaces grayErosion, whose size is then set through qgrayerosion1.
        /// </summary>
        private void 灰度腐蚀ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Log.SaveLog("图像预处理", "灰度腐蚀");
                imageProprecessingTool.grayErosion = new GrayErosion();
                ItemType item = new ItemType("灰度腐蚀", "灰度腐蚀", imageProprecessingTool.grayErosion);
                imageProprecessingTool.L_item.Add(item);
                int ipos = this.dataGridView1.Rows.Add();
                this.dataGridView1.Rows[ipos].Cells[0].Value = true;
                this.dataGridView1.Rows[ipos].Cells[1].Value = "灰度腐蚀";
                this.dataGridView1.Rows[ipos].Cells[2].Value = "灰度腐蚀";
                HideParamPanels();
            }
            catch (Exception ex)
            {
                Log.SaveError(ex);
            }
        }

        /// <summary>
        /// Same copy, log and rerun pattern as the dilation handler, applied to grayErosion.
        /// </summary>
        private void qgrayerosion1_SelectedIndexChanged()
        {
            if (imageProprecessingTool.grayErosion.Width != this.qgrayerosion1.With)
                Log.SaveLog("图像预处理灰度腐蚀宽度", imageProprecessingTool.grayErosion.Width.ToString(), this.qgrayerosion1.With.ToString());

            if (imageProprecessingTool.grayErosion.Heght != this.qgrayerosion1.Heigh)
                Log.SaveLog("图像预处理灰度腐蚀高度", imageProprecessingTool.grayErosion.Heght.ToString(), this.qgrayerosion1.Heigh.ToString());

            imageProprecessingTool.grayErosion.Width = this.qgrayerosion1.With;
            imageProprecessingTool.grayErosion.Heght = this.qgrayerosion1.Heigh;

            imageProprecessingTool.ExeModule();
        }

        /// <summary>
        /// Returns the display to the Dispoutimage view when the pointer leaves the button.
        /// </summary>
        private void toolStripButton1_MouseLeave(object sender, EventArgs e)
        {
            imageProprecessingTool.Dispoutimage();
        }

        /// <summary>
        /// Shows the Dispobjimage view while the pointer is over the button. The MouseLeave handler
        /// undoes it.
        /// </summary>
        private void toolStripButton1_MouseEnter(object sender, EventArgs e)
        {
            imageProprecessingTool.Dispobjimage();
        }

        /// <summary>
        /// Replaces OpenImgray, whose size is then set through qgrayOpenIm1.
        /// </summary>
        private void 灰度开运算ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            try
            {
                Log.SaveLog("图像预处理", "灰度开运算");
                imageProprecessingTool.OpenImgray = new GrayOpenIm();
                ItemType item = new ItemType("灰度开运算", "灰度开运算", imageProprecessingTool.OpenImgray);
                imageProprecessingTool.L_item.Add(item);
                int ipos = this.dataGridView1.Rows.Add();
                this.dataGridView1.Rows[ipos].Cells[0].Value = true;
                this.dataGridView1.Rows[ipos].Cells[1].Value = "灰度开运算";
                this.dataGridView1.Rows[ipos].Cells[2].Value = "灰度开运算";
                HideParamPanels();
            }
            catch (Exception ex)
            {
                Log.SaveError(ex);
            }
        }

        /// <summary>
        /// Copies the opening width and height, logs each changed value, and reruns.
        /// </summary>
        private void qgrayOpenIm1_SelectedIndexChanged()
        {
            if (imageProprecessingTool.OpenImgray.Width != this.qgrayOpenIm1.With)
                Log.SaveLog("图像预处理灰度开运算宽度", imageProprecessingTool.OpenImgray.Width.ToString(), this.qgrayOpenIm1.With.ToString());

            if (imageProprecessingTool.OpenImgray.Heght != this.qgrayOpenIm1.Heigh)
                Log.SaveLog("图像预处理灰度开运算高度", imageProprecessingTool.OpenImgray.Heght.ToString(), this.qgrayOpenIm1.Heigh.ToString());

            imageProprecessingTool.OpenImgray.Width = this.qgrayOpenIm1.With;
            imageProprecessingTool.OpenImgray.Heght = this.qgrayOpenIm1.Heigh;

            imageProprecessingTool.ExeModule();
        }

        /// <summary>
        /// Replaces grayCloseIm, whose size is then set through qgrayCloseIm1.
        /// </summary>
        private void 灰度闭运算ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            try
            {
                Log.SaveLog("图像预处理", "灰度闭运算");
                imageProprecessingTool.grayCloseIm = new GrayCloseIm();
                ItemType item = new ItemType("灰度闭运算", "灰度闭运算", imageProprecessingTool.grayCloseIm);
                imageProprecessingTool.L_item.Add(item);
                int ipos = this.dataGridView1.Rows.Add();
                this.dataGridView1.Rows[ipos].Cells[0].Value = true;
                this.dataGridView1.Rows[ipos].Cells[1].Value = "灰度闭运算";
                this.dataGridView1.Rows[ipos].Cells[2].Value = "灰度闭运算";
                HideParamPanels();
            }
            catch (Exception ex)
            {
                Log.SaveError(ex);
            }

        }

        /// <summary>
        /// The height is read from the control's Height1 property, not from Heigh as in the other
        /// size editors.
        /// </summary>
        private void qgrayCloseIm1_SelectedIndexChanged()
        {
            if (imageProprecessingTool.grayCloseIm.Width != this.qgrayCloseIm1.With)
                Log.SaveLog("图像预处理灰度闭运算宽度", imageProprecessingTool.grayCloseIm.Width.ToString(), this.qgrayCloseIm1.With.ToString());

            if (imageProprecessingTool.grayCloseIm.Heght != this.qgrayCloseIm1.Height1)
                Log.SaveLog("图像预处理灰度闭运算高度", imageProprecessingTool.grayCloseIm.Heght.ToString(), this.qgrayCloseIm1.Height1.ToString());

            imageProprecessingTool.grayCloseIm.Width = this.qgrayCloseIm1.With;
            imageProprecessingTool.grayCloseIm.Heght = this.qgrayCloseIm1.Height1;

            imageProprecessingTool.ExeModule();
        }

        /// <summary>
        /// Clears the Runtool flag that the load handler set.
        /// </summary>
        private void UI_ImagePropre_FormClosed(object sender, FormClosedEventArgs e)
        {
            imageProprecessingTool.Runtool = false;
        }

        /// <summary>
        /// Replaces emphasize, whose height, width and factor are edited through qemphasize1.
        /// </summary>
        private void 锐化ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Log.SaveLog("图像预处理", "锐化");
                imageProprecessingTool.emphasize = new Emphasize();
                ItemType item = new ItemType("锐化", "锐化", imageProprecessingTool.emphasize);
                imageProprecessingTool.L_item.Add(item);
                int ipos = this.dataGridView1.Rows.Add();
                this.dataGridView1.Rows[ipos].Cells[0].Value = true;
                this.dataGridView1.Rows[ipos].Cells[1].Value = "锐化";
                this.dataGridView1.Rows[ipos].Cells[2].Value = "锐化";
                HideParamPanels();
            }
            catch (Exception ex)
            {
                Log.SaveError(ex);
            }
        }

        /// <summary>
        /// Replaces scaleImage, whose Mult and Add values are edited through qscaleImage1.
        /// </summary>
        private void 亮度调整ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Log.SaveLog("图像预处理", "亮度调整");
                imageProprecessingTool.scaleImage = new ScaleImage();
                ItemType item = new ItemType("亮度调整", "亮度调整", imageProprecessingTool.scaleImage);
                imageProprecessingTool.L_item.Add(item);
                int ipos = this.dataGridView1.Rows.Add();
                this.dataGridView1.Rows[ipos].Cells[0].Value = true;
                this.dataGridView1.Rows[ipos].Cells[1].Value = "亮度调整";
                this.dataGridView1.Rows[ipos].Cells[2].Value = "亮度调整";
                HideParamPanels();
            }
            catch (Exception ex)
            {
                Log.SaveError(ex);
            }
        }

        /// <summary>
        /// Copies the Mult and Add values, logs each one that changed, and reruns.
        /// </summary>
        private void qscaleImage1_SelectedIndexChanged()
        {
            if (imageProprecessingTool.scaleImage.Mult != this.qscaleImage1.Mult)
                Log.SaveLog("图像预处理亮度调整比例", imageProprecessingTool.scaleImage.Mult.ToString(), this.qscaleImage1.Mult.ToString());

            if (imageProprecessingTool.scaleImage.Add != this.qscaleImage1.Add)
                Log.SaveLog("图像预处理灰亮度调整增益", imageProprecessingTool.scaleImage.Add.ToString(), this.qscaleImage1.Add.ToString());

            imageProprecessingTool.scaleImage.Mult = this.qscaleImage1.Mult;
            imageProprecessingTool.scaleImage.Add = this.qscaleImage1.Add;
            imageProprecessingTool.ExeModule();
        }

        /// <summary>
        /// Copies the sharpen height, width and factor. Each is logged only when it changed, and
        /// all three are written before the rerun.
        /// </summary>
        private void qemphasize1_SelectedIndexChanged()
        {
            if (imageProprecessingTool.emphasize.Heght != this.qemphasize1.Heigh)
                Log.SaveLog("图像预处理锐化宽度", imageProprecessingTool.emphasize.Heght.ToString(), this.qemphasize1.Heigh.ToString());

            if (imageProprecessingTool.emphasize.Width != this.qemphasize1.With)
                Log.SaveLog("图像预处理锐化高度", imageProprecessingTool.emphasize.Width.ToString(), this.qemphasize1.With.ToString());

            if (imageProprecessingTool.emphasize.factor != this.qemphasize1.factor)
                Log.SaveLog("图像预处理锐化因子", imageProprecessingTool.emphasize.factor.ToString(), this.qemphasize1.factor.ToString());
           
            imageProprecessingTool.emphasize.Heght = this.qemphasize1.Heigh;
            imageProprecessingTool.emphasize.Width = this.qemphasize1.With;
            imageProprecessingTool.emphasize.factor = this.qemphasize1.factor;
            imageProprecessingTool.ExeModule();
        }

        /// <summary>
        /// Replaces varthreshold, whose mask size and options are edited through qvarthreshold1.
        /// </summary>
        private void 均值二值化ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Log.SaveLog("图像预处理", "均值二值化");
                imageProprecessingTool.varthreshold = new Varthreshold();
                ItemType item = new ItemType("均值二值化", "均值二值化", imageProprecessingTool.varthreshold);
                imageProprecessingTool.L_item.Add(item);
                int ipos = this.dataGridView1.Rows.Add();
                this.dataGridView1.Rows[ipos].Cells[0].Value = true;
                this.dataGridView1.Rows[ipos].Cells[1].Value = "均值二值化";
                this.dataGridView1.Rows[ipos].Cells[2].Value = "均值二值化";
                HideParamPanels();
            }
            catch (Exception ex)
            {
                Log.SaveError(ex);
            }
        }

        /// <summary>
        /// Only the mask height and width are compared and logged. absThreshold and lightDark are
        /// copied without logging on every call.
        /// </summary>
        private void qvarthreshold1_SelectedIndexChanged()
        {
            if (imageProprecessingTool.varthreshold.maskHeight != this.qvarthreshold1.Heigh)
                Log.SaveLog("图像预处理均值二值化高度", imageProprecessingTool.varthreshold.maskHeight.ToString(), this.qvarthreshold1.Heigh.ToString());

            if (imageProprecessingTool.varthreshold.maskWidth != this.qvarthreshold1.With)
                Log.SaveLog("图像预处理均值二值化宽度", imageProprecessingTool.varthreshold.maskWidth.ToString(), this.qvarthreshold1.With.ToString());
            imageProprecessingTool.varthreshold.maskWidth = this.qvarthreshold1.With;
            imageProprecessingTool.varthreshold.maskHeight = this.qvarthreshold1.Heigh;
            imageProprecessingTool.varthreshold.absThreshold = this.qvarthreshold1.absThreshold;
            imageProprecessingTool.varthreshold.lightDark = this.qvarthreshold1.lightDark;
            imageProprecessingTool.ExeModule();
        }

        /// <summary>
        /// Each search-region radio button logs its shape and passes sender, so the tool can tell
        /// which button raised the event. CheckedChanged fires both when a button gains its check
        /// and when it loses it.
        /// </summary>
        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
            Log.SaveLog("图像预处理", "检测范围全图");
            imageProprecessingTool.DrawSearchRegion(sender);
        }

        /// <summary>
        /// Same as radioButton1_CheckedChanged, with the circle label in the log entry.
        /// </summary>
        private void radioButton3_CheckedChanged(object sender, EventArgs e)
        {
            Log.SaveLog("图像预处理", "检测范围圆形");
            imageProprecessingTool.DrawSearchRegion(sender);
        }

        /// <summary>
        /// Same as radioButton1_CheckedChanged, with the ellipse label in the log entry.
        /// </summary>
        private void radioButton2_CheckedChanged(object sender, EventArgs e)
        {
            Log.SaveLog("图像预处理", "检测范围椭圆");
            imageProprecessingTool.DrawSearchRegion(sender);
        }

        /// <summary>
        /// Logs only when the checkbox state differs from CheckRoi, then always stores it.
        /// </summary>
        private void cCheckBox1_CheckChanged(bool Checked)
        {
            if (imageProprecessingTool.CheckRoi != Checked)
                Log.SaveLog("斑点分析最小阈值", imageProprecessingTool.CheckRoi.ToString(), Checked.ToString());

            imageProprecessingTool.CheckRoi = Checked;
        }

        /// <summary>
        /// Replaces illnuma with a new contrast step.
        /// </summary>
        private void 对比度ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Log.SaveLog("图像预处理", "对比度");
                imageProprecessingTool.illnuma = new Illnuma();
                ItemType item = new ItemType("对比度", "对比度", imageProprecessingTool.illnuma);
                imageProprecessingTool.L_item.Add(item);
                int ipos = this.dataGridView1.Rows.Add();
                this.dataGridView1.Rows[ipos].Cells[0].Value = true;
                this.dataGridView1.Rows[ipos].Cells[1].Value = "对比度";
                this.dataGridView1.Rows[ipos].Cells[2].Value = "对比度";
                HideParamPanels();
            }
            catch (Exception ex)
            {
                Log.SaveError(ex);
            }
            
        }

        /// <summary>
        /// Replaces inver with a new inversion step. Nothing in this form edits its parameters.
        /// </summary>
        private void 反色ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Log.SaveLog("图像预处理", "反色");
                imageProprecessingTool.inver= new internerimage();
                ItemType item = new ItemType("反色", "反色", imageProprecessingTool.inver);
                imageProprecessingTool.L_item.Add(item);
                int ipos = this.dataGridView1.Rows.Add();
                this.dataGridView1.Rows[ipos].Cells[0].Value = true;
                this.dataGridView1.Rows[ipos].Cells[1].Value = "反色";
                this.dataGridView1.Rows[ipos].Cells[2].Value = "反色";
                HideParamPanels();
            }
            catch (Exception ex)
            {
                Log.SaveError(ex);
            }

        }

        /// <summary>
        /// Replaces mirrorimage, whose direction is chosen through cComboBox1.
        /// </summary>
        private void 图像镜像ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Log.SaveLog("图像预处理", "图像镜像");
                imageProprecessingTool.mirrorimage = new Mirrorimage();
                ItemType item = new ItemType("镜像", "镜像", imageProprecessingTool.mirrorimage);
                imageProprecessingTool.L_item.Add(item);
                int ipos = this.dataGridView1.Rows.Add();
                this.dataGridView1.Rows[ipos].Cells[0].Value = true;
                this.dataGridView1.Rows[ipos].Cells[1].Value = "镜像";
                this.dataGridView1.Rows[ipos].Cells[2].Value = "镜像";
                HideParamPanels();
            }
            catch (Exception ex)
            {
                Log.SaveError(ex);
            }

        }

        /// <summary>
        /// Index 0 selects Horimirror, 1 selects vermirror and 2 selects hvmirror. Any other index,
        /// such as -1 for no selection, leaves mirrortype unchanged, but the pipeline reruns in
        /// every case.
        /// </summary>
        private void cComboBox1_SelectedIndexChanged()
        {
           switch(this.cComboBox1.SelectedIndex)
            {
                case 0:
                    imageProprecessingTool.mirrorimage.mirrortype = mirrortype.Horimirror;
                    Log.SaveLog("图像预处理", "图像行镜像");
                    break;
                case 1:
                    imageProprecessingTool.mirrorimage.mirrortype = mirrortype.vermirror;
                    Log.SaveLog("图像预处理", "图像列镜像");
                    break;
                // This case writes no log entry.
                case 2:
                    imageProprecessingTool.mirrorimage.mirrortype = mirrortype.hvmirror;
                    break;
            }
            imageProprecessingTool.ExeModule();
        }

        /// <summary>
        /// Replaces rotate with a new Rotate step.
        /// </summary>
        private void 图像旋转ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Log.SaveLog("图像预处理", "图像旋转");
                imageProprecessingTool.rotate = new Rotate();
                ItemType item = new ItemType("旋转", "旋转", imageProprecessingTool.rotate);
                imageProprecessingTool.L_item.Add(item);
                int ipos = this.dataGridView1.Rows.Add();
                this.dataGridView1.Rows[ipos].Cells[0].Value = true;
                this.dataGridView1.Rows[ipos].Cells[1].Value = "旋转";
                this.dataGridView1.Rows[ipos].Cells[2].Value = "旋转";
                HideParamPanels();
            }
            catch (Exception ex)
            {
                Log.SaveError(ex);
            }
        }
    }
}
