/*
 * Loads the settings of the clicked preprocessing step into a matching editor panel, and can
 * update that step's enabled flag. When a grid cell is clicked, the handler reads the row's type
 * text from column 1 and its item name from column 2, then looks the item up with
 * imageProprecessingTool.FindItemByName. A switch on the type text picks one case, which copies
 * the item's parameters into editor controls and stores the item in a typed field of
 * imageProprecessingTool. Most cases then move their editor into panel13, dock it to fill, and
 * hide the other editors. After the switch, a click in column 0 writes the checkbox value into the
 * item's enable flag, and any exception thrown along the way is logged instead of leaving the
 * handler.
 */
using System;
using System.Windows.Forms;
using ZalbetoControl;

namespace ZenviNo
{
    public partial class UI_ImagePropre : UI_Base
    {
        
        /// <summary>
        /// Handles a click on any cell of dataGridView1. The row picks which item and editor are
        /// shown, and a click in column 0 also toggles that item's enable flag. The whole body runs
        /// inside one try block, so a failure partway through a case leaves the earlier steps of
        /// that case applied and skips the rest, including the column-0 update.
        /// </summary>
        private void dataGridView1_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Failures that can reach the catch include a header click (RowIndex is -1, so the
            // Rows indexer throws), a null cell Value (ToString throws), a lookup that yields null
            // (reading .item throws), and a cast to the wrong item type. In each of these the
            // handler stops at that point.
            try
            {
                // Column 1 holds the type text that the switch matches exactly. For example, a
                // click anywhere in row 3 reads Rows[3].Cells[1], so the editor depends only on
                // the row, not on which column was clicked.
                string imgtype = dataGridView1.Rows[e.RowIndex].Cells[1].Value.ToString();
                // itemName is not a local: it is a member of the class and keeps this row's name
                // after the handler returns. It is set before the switch, so the switch and the
                // column-0 update below both act on the item named in column 2 of the clicked row.
                itemName = dataGridView1.Rows[e.RowIndex].Cells[2].Value.ToString();
                // If the type text matches none of the case labels, no editor changes and no typed
                // field of imageProprecessingTool is set, but the column-0 enable update below
                // still runs.
                switch (imgtype)
                {
                    // Binary item. Its two thresholds go to trackBar1 and trackBar2, and panel12
                    // becomes the visible editor.
                    case "二值化":
                        {
                            // These two trackbar writes come before the tool field is set. A
                            // TrackBar throws ArgumentOutOfRangeException for a value outside its
                            // Minimum..Maximum, and in that case imageProprecessingTool.binary
                            // keeps its previous item and the panels are not switched.
                            trackBar1.Value = ((Binary)imageProprecessingTool.FindItemByName(itemName).item).lowThreshold;
                            trackBar2.Value = ((Binary)imageProprecessingTool.FindItemByName(itemName).item).highThreshold;
                            // Points imageProprecessingTool.binary at the same Binary object that
                            // the lookup returned, so later edits through that field act on this
                            // row's item. The next two lines write the same thresholds again, this
                            // time read through that field.
                            imageProprecessingTool.binary = ((Binary)imageProprecessingTool.FindItemByName(itemName).item);
                            trackBar1.Value = imageProprecessingTool.binary.lowThreshold;
                            trackBar2.Value = imageProprecessingTool.binary.highThreshold;
                            // Moves panel12 into panel13 and fills it. Setting Parent takes the
                            // control out of any container it was in before, so the same panel can
                            // be placed here again on a later click.
                            panel12.Parent = panel13;
                            panel12.Dock = DockStyle.Fill;
                            panel12.Visible = true;
                            // Hides the other editors so only panel12 shows inside panel13,
                            // whichever editor an earlier click had shown.
                            qmeanImage1.Visible = false;
                            qcolortoRGB1.Visible = false;
                            qmedianrect1.Visible = false;
                            qgraydilation1.Visible = false;
                            qgrayerosion1.Visible = false;
                            qgrayOpenIm1.Visible = false;
                            qgrayCloseIm1.Visible = false;
                            qgaussImage1.Visible = false;
                            qscaleImage1.Visible = false;
                            qemphasize1.Visible = false;
                            qvarthreshold1.Visible = false;
                            mirror.Visible = false;
                            Rotaimage.Visible = false;
                            illumite1.Visible = false;
                            sobelpanl.Visible = false;
                            labpacepane.Visible = false ;
                            panelforma.Visible = false;
                            deeptograypanel.Visible = false;
                            deeptorgbpanel.Visible = false;
                            Zoomf.Visible = false;
                            break;
                        }
                       
                    // Varthreshold item. Mask width, mask height and absolute threshold go to
                    // three numeric controls, and lightDark goes to the combo box text.
                    case "均值二值化":
                        {
                            // Detaches qvarthreshold1_SelectedIndexChanged while the item's own
                            // values are written into the editor. Any SelectedIndexChanged that
                            // qvarthreshold1 raises during these writes then does not reach that
                            // handler.
                            qvarthreshold1.SelectedIndexChanged -= qvarthreshold1_SelectedIndexChanged;
                            // Each of these lines does its own FindItemByName lookup with the same
                            // itemName, so all four read the same item. The cast needs the item to
                            // be a Varthreshold, and if it is not, the handler stops here with the
                            // handler still detached.
                            qvarthreshold1.cNumericUpDown1.Value = ((Varthreshold)imageProprecessingTool.FindItemByName(itemName).item).maskWidth;
                            qvarthreshold1.cNumericUpDown2.Value = ((Varthreshold)imageProprecessingTool.FindItemByName(itemName).item).maskHeight;
                            qvarthreshold1.cNumericUpDown3.Value = ((Varthreshold)imageProprecessingTool.FindItemByName(itemName).item).absThreshold;
                            qvarthreshold1.cComboBox1.TextStr = ((Varthreshold)imageProprecessingTool.FindItemByName(itemName).item).lightDark;
                            // The tool field is assigned only after all four control writes
                            // succeed. A failed write leaves imageProprecessingTool.varthreshold
                            // pointing at whatever item it held before.
                            imageProprecessingTool.varthreshold = ((Varthreshold)imageProprecessingTool.FindItemByName(itemName).item);
                            // Reattaches the handler once the editor shows the item's values. With
                            // ordinary event semantics, -= on a handler that is not attached does
                            // nothing and += adds one, so repeated clicks leave a single
                            // subscription.
                            qvarthreshold1.SelectedIndexChanged += qvarthreshold1_SelectedIndexChanged;
                            // The editor is placed and shown only after its values are loaded, so
                            // it never shows in panel13 with the previous row's values.
                            qvarthreshold1.Parent = panel13;
                            qvarthreshold1.Dock = DockStyle.Fill;
                            qvarthreshold1.Visible = true;
                            qcolortoRGB1.Visible = false;
                            panel12.Visible = false;
                            qmedianrect1.Visible = false;
                            qmeanImage1.Visible = false;
                            qgaussImage1.Visible = false;
                            qgraydilation1.Visible = false;
                            qgrayerosion1.Visible = false;
                            qgrayOpenIm1.Visible = false;
                            qgrayCloseIm1.Visible = false;
                            qscaleImage1.Visible = false;
                            qemphasize1.Visible = false;
                            mirror.Visible = false;
                            Rotaimage.Visible = false;
                            illumite1.Visible = false;
                            sobelpanl.Visible = false;
                            labpacepane.Visible = false;
                            panelforma.Visible = false;
                            deeptograypanel.Visible = false;
                            deeptorgbpanel.Visible = false;
                            Zoomf.Visible = false;

                            break;
                        }
                       
                    // ColorTran item. Its two string settings, Colortranl and Colortrannum, go to
                    // the TextStr of the two combo boxes inside qcolortoRGB1.
                    case "彩色转灰":
                        {
                            // Same detach, write and reattach pattern as the Varthreshold case, so
                            // the combo text writes do not reach
                            // qcolortoRGB1_SelectedIndexChanged.
                            qcolortoRGB1.SelectedIndexChanged -= qcolortoRGB1_SelectedIndexChanged;
                            qcolortoRGB1.cComboBox1.TextStr = ((ColorTran)imageProprecessingTool.FindItemByName(itemName).item).Colortranl;
                            qcolortoRGB1.cComboBox2.TextStr = ((ColorTran)imageProprecessingTool.FindItemByName(itemName).item).Colortrannum;
                            // Stores the looked-up ColorTran object in
                            // imageProprecessingTool.colorTran. Edits made through that field then
                            // change the item in the list by reference.
                            imageProprecessingTool.colorTran = ((ColorTran)imageProprecessingTool.FindItemByName(itemName).item);
                            qcolortoRGB1.SelectedIndexChanged += qcolortoRGB1_SelectedIndexChanged;
                            qcolortoRGB1.Parent = panel13;
                            qcolortoRGB1.Dock = DockStyle.Fill;
                            qcolortoRGB1.Visible = true;
                            qmeanImage1.Visible = false;
                            panel12.Visible = false;
                            qmedianrect1.Visible = false;
                            qgraydilation1.Visible = false;
                            qgrayerosion1.Visible = false;
                            qgrayOpenIm1.Visible = false;
                            qgrayCloseIm1.Visible = false;
                            qgaussImage1.Visible = false;
                            qscaleImage1.Visible = false;
                            qemphasize1.Visible = false;
                            qvarthreshold1.Visible = false;
                            mirror.Visible = false;
                            Rotaimage.Visible = false;
                            illumite1.Visible = false;
                            sobelpanl.Visible = false;
                            labpacepane.Visible = false;
                            panelforma.Visible = false;
                            deeptograypanel.Visible = false;
                            deeptorgbpanel.Visible = false;
                            Zoomf.Visible = false;
                            break;
                        }
                      
                    // MeanImage item. Width and Heght are each written twice: to a numeric
                    // control, and to the editor's Wite or Height member.
                    case "均值滤波":
                        {
                            // load is set true before the editor is filled and cleared near the
                            // end of this case. If a write throws, the catch is reached with load
                            // still true.
                            load = true;
                            // Unlike the other editors, the handler is removed and at once added
                            // back before any values are written. The net effect is that exactly
                            // one subscription exists while the values below are written, so any
                            // SelectedIndexChanged those writes raise reaches
                            // qmeanImage1_SelectedIndexChanged while load is true.
                            qmeanImage1.SelectedIndexChanged -= qmeanImage1_SelectedIndexChanged;
                            qmeanImage1.SelectedIndexChanged += qmeanImage1_SelectedIndexChanged;
                            // Width feeds both cNumericUpDown1 and Wite, and Heght feeds both
                            // cNumericUpDown2 and Height. For example, an item with Width 5 and
                            // Heght 3 shows 5 and 3 in the two up-downs.
                            qmeanImage1.cNumericUpDown1.Value = ((MeanImage)imageProprecessingTool.FindItemByName(itemName).item).Width;
                            qmeanImage1.Wite = ((MeanImage)imageProprecessingTool.FindItemByName(itemName).item).Width;
                            qmeanImage1.cNumericUpDown2.Value = ((MeanImage)imageProprecessingTool.FindItemByName(itemName).item).Heght;
                            qmeanImage1.Height = ((MeanImage)imageProprecessingTool.FindItemByName(itemName).item).Heght;
                            // The tool field is set after the editor is filled, so a handler that
                            // runs during the writes above may still see the previous mean item in
                            // imageProprecessingTool.meanImage.
                            imageProprecessingTool.meanImage = ((MeanImage)imageProprecessingTool.FindItemByName(itemName).item);
                            qmeanImage1.Parent = panel13;
                            qmeanImage1.Dock = DockStyle.Fill;
                            qmeanImage1.Visible = true;
                            qcolortoRGB1.Visible = false;
                            panel12.Visible = false;
                            qmedianrect1.Visible = false;
                            qgraydilation1.Visible = false;
                            qgrayerosion1.Visible = false;
                            qgrayOpenIm1.Visible = false;
                            qgaussImage1.Visible = false;
                            qgrayCloseIm1.Visible = false;
                            qscaleImage1.Visible = false;
                            qemphasize1.Visible = false;
                            qvarthreshold1.Visible = false;
                            mirror.Visible = false;
                            Rotaimage.Visible = false;
                            illumite1.Visible = false;
                            sobelpanl.Visible = false;
                            labpacepane.Visible = false;
                            // load goes back to false between the visibility changes. The
                            // remaining hides do not depend on it.
                            load = false;
                            panelforma.Visible = false;
                            deeptograypanel.Visible = false;
                            deeptorgbpanel.Visible = false;
                            Zoomf.Visible = false;
                            break;
                        }
                       
                    // Medianrect item. Its Width and Heght go to the editor's two numeric controls
                    // in that order.
                    case "中值滤波":
                        {
                            // The handler is off during the two numeric writes and back on before
                            // the editor is shown, so only user edits made afterwards reach
                            // qmedianrect1_SelectedIndexChanged.
                            qmedianrect1.SelectedIndexChanged -= qmedianrect1_SelectedIndexChanged;
                            qmedianrect1.cNumericUpDown1.Value = ((Medianrect)imageProprecessingTool.FindItemByName(itemName).item).Width;
                            qmedianrect1.cNumericUpDown2.Value = ((Medianrect)imageProprecessingTool.FindItemByName(itemName).item).Heght;
                            // Assigned after both writes, so an out-of-range value that throws
                            // leaves imageProprecessingTool.medianrect unchanged.
                            imageProprecessingTool.medianrect = ((Medianrect)imageProprecessingTool.FindItemByName(itemName).item);
                            qmedianrect1.SelectedIndexChanged += qmedianrect1_SelectedIndexChanged;
                            qmedianrect1.Parent = panel13;
                            qmedianrect1.Dock = DockStyle.Fill;
                            qmedianrect1.Visible = true;
                            qcolortoRGB1.Visible = false;
                            panel12.Visible = false;
                            qmeanImage1.Visible = false;
                            qgraydilation1.Visible = false;
                            qgaussImage1.Visible = false;
                            qgrayerosion1.Visible = false;
                            qgrayOpenIm1.Visible = false;
                            qgrayCloseIm1.Visible = false;
                            qscaleImage1.Visible = false;
                            qemphasize1.Visible = false;
                            qvarthreshold1.Visible = false;
                            mirror.Visible = false;
                            Rotaimage.Visible = false;
                            illumite1.Visible = false;
                            sobelpanl.Visible = false;
                            labpacepane.Visible = false;
                            panelforma.Visible = false;
                            deeptograypanel.Visible = false;
                            deeptorgbpanel.Visible = false;
                            Zoomf.Visible = false;
                            break;
                        }
                       
                    // GaussImage item. One size value drives trackBar3 and label11.
                    case "高斯滤波":
                        {
                            // Here the tool field is set first, before any control is touched, so
                            // it already points at this row's item even if the trackbar write
                            // throws.
                            imageProprecessingTool.gaussImage = ((GaussImage)imageProprecessingTool.FindItemByName(itemName).item);
                            // trackBar3 and label11 get the same number, so they agree on display.
                            // For example, Gausize 5 puts the trackbar at 5 and the label text to
                            // "5". A size outside trackBar3's range throws and leaves the label
                            // showing its previous text.
                            trackBar3.Value = ((GaussImage)imageProprecessingTool.FindItemByName(itemName).item).Gausize;
                            label11.Text = imageProprecessingTool.gaussImage.Gausize.ToString();
                            // No event handler is detached in this case, so any ValueChanged-style
                            // handler wired to trackBar3 runs for the write above.
                            qgaussImage1.Parent = panel13;
                            qgaussImage1.Dock = DockStyle.Fill;
                            qgaussImage1.Visible = true;
                            qcolortoRGB1.Visible = false;
                            panel12.Visible = false;
                            qmedianrect1.Visible = false;
                            qmeanImage1.Visible = false;
                            qgraydilation1.Visible = false;
                            qgrayerosion1.Visible = false;
                            qgrayOpenIm1.Visible = false;
                            qscaleImage1.Visible = false;
                            qgrayCloseIm1.Visible = false;
                            qemphasize1.Visible = false;
                            qvarthreshold1.Visible = false;
                            mirror.Visible = false;
                            Rotaimage.Visible = false;
                            illumite1.Visible = false;
                            sobelpanl.Visible = false;
                            labpacepane.Visible = false;
                            panelforma.Visible = false;
                            deeptograypanel.Visible = false;
                            deeptorgbpanel.Visible = false;
                            Zoomf.Visible = false;
                            break;
                        }
                       
                    // Graydilation item. Width then Heght go to the editor's two numeric controls,
                    // and the item is stored in imageProprecessingTool.graydimage.
                    case "灰度膨胀":
                        {
                            // Detach, write, store, reattach, then show: the same sequence as the
                            // median case, applied to qgraydilation1.
                            qgraydilation1.SelectedIndexChanged -= qgraydilation1_SelectedIndexChanged;
                            qgraydilation1.cNumericUpDown1.Value = ((Graydilation)imageProprecessingTool.FindItemByName(itemName).item).Width;
                            qgraydilation1.cNumericUpDown2.Value = ((Graydilation)imageProprecessingTool.FindItemByName(itemName).item).Heght;
                            imageProprecessingTool.graydimage = ((Graydilation)imageProprecessingTool.FindItemByName(itemName).item);
                            qgraydilation1.SelectedIndexChanged += qgraydilation1_SelectedIndexChanged;
                            qgraydilation1.Parent = panel13;
                            qgraydilation1.Dock = DockStyle.Fill;
                            qgraydilation1.Visible = true;
                            qcolortoRGB1.Visible = false;
                            panel12.Visible = false;
                            qmedianrect1.Visible = false;
                            qmeanImage1.Visible = false;
                            qgaussImage1.Visible = false;
                            qgrayerosion1.Visible = false;
                            qgrayOpenIm1.Visible = false;
                            qgrayCloseIm1.Visible = false;
                            qscaleImage1.Visible = false;
                            qemphasize1.Visible = false;
                            qvarthreshold1.Visible = false;
                            mirror.Visible = false;
                            Rotaimage.Visible = false;
                            illumite1.Visible = false;
                            sobelpanl.Visible = false;
                            labpacepane.Visible = false;
                            panelforma.Visible = false;
                            deeptograypanel.Visible = false;
                            deeptorgbpanel.Visible = false;
                            Zoomf.Visible = false;
                            break;
                        }
                       
                    // GrayErosion item. Its Width and Heght go to qgrayerosion1, and the item is
                    // stored in imageProprecessingTool.grayErosion.
                    case "灰度腐蚀":
                        {
                            // The handler is detached only for the duration of the two value
                            // writes and the field assignment, then reattached before the editor
                            // becomes visible.
                            qgrayerosion1.SelectedIndexChanged -= qgrayerosion1_SelectedIndexChanged;
                            qgrayerosion1.cNumericUpDown1.Value = ((GrayErosion)imageProprecessingTool.FindItemByName(itemName).item).Width;
                            qgrayerosion1.cNumericUpDown2.Value = ((GrayErosion)imageProprecessingTool.FindItemByName(itemName).item).Heght;
                            imageProprecessingTool.grayErosion = ((GrayErosion)imageProprecessingTool.FindItemByName(itemName).item);
                            qgrayerosion1.SelectedIndexChanged += qgrayerosion1_SelectedIndexChanged;
                            qgrayerosion1.Parent = panel13;
                            qgrayerosion1.Dock = DockStyle.Fill;
                            qgrayerosion1.Visible = true;
                            qcolortoRGB1.Visible = false;
                            panel12.Visible = false;
                            qmedianrect1.Visible = false;
                            qmeanImage1.Visible = false;
                            qgaussImage1.Visible = false;
                            qgraydilation1.Visible = false;
                            qgrayOpenIm1.Visible = false;
                            qgrayCloseIm1.Visible = false;
                            qscaleImage1.Visible = false;
                            qemphasize1.Visible = false;
                            qvarthreshold1.Visible = false;
                            mirror.Visible = false;
                            Rotaimage.Visible = false;
                            illumite1.Visible = false;
                            sobelpanl.Visible = false;
                            labpacepane.Visible = false;
                            panelforma.Visible = false;
                            deeptograypanel.Visible = false;
                            deeptorgbpanel.Visible = false;
                            Zoomf.Visible = false;
                            break;
                        }
                       
                    // GrayOpenIm item. Width and Heght go to qgrayOpenIm1, and the item is stored
                    // in imageProprecessingTool.OpenImgray.
                    case "灰度开运算":
                        {
                            // Keeps qgrayOpenIm1_SelectedIndexChanged from seeing the programmatic
                            // value writes. If a write throws, the handler stays detached until a
                            // later successful click on this type reattaches it.
                            qgrayOpenIm1.SelectedIndexChanged -= qgrayOpenIm1_SelectedIndexChanged;
                            qgrayOpenIm1.cNumericUpDown1.Value = ((GrayOpenIm)imageProprecessingTool.FindItemByName(itemName).item).Width;
                            qgrayOpenIm1.cNumericUpDown2.Value = ((GrayOpenIm)imageProprecessingTool.FindItemByName(itemName).item).Heght;
                            imageProprecessingTool.OpenImgray = ((GrayOpenIm)imageProprecessingTool.FindItemByName(itemName).item);
                            qgrayOpenIm1.SelectedIndexChanged += qgrayOpenIm1_SelectedIndexChanged;
                            qgrayOpenIm1.Parent = panel13;
                            qgrayOpenIm1.Dock = DockStyle.Fill;
                            qgrayOpenIm1.Visible = true;
                            qcolortoRGB1.Visible = false;
                            panel12.Visible = false;
                            qmedianrect1.Visible = false;
                            qmeanImage1.Visible = false;
                            qgaussImage1.Visible = false;
                            qgraydilation1.Visible = false;
                            qgrayerosion1.Visible = false;
                            qgrayCloseIm1.Visible = false;
                            qscaleImage1.Visible = false;
                            qemphasize1.Visible = false;
                            qvarthreshold1.Visible = false;
                            mirror.Visible = false;
                            Rotaimage.Visible = false;
                            illumite1.Visible = false;
                            sobelpanl.Visible = false;
                            labpacepane.Visible = false;
                            panelforma.Visible = false;
                            deeptograypanel.Visible = false;
                            deeptorgbpanel.Visible = false;
                            Zoomf.Visible = false;
                            break;
                        }
                       
                    // GrayCloseIm item. Width and Heght go to qgrayCloseIm1, and the item is
                    // stored in imageProprecessingTool.grayCloseIm.
                    case "灰度闭运算":
                        {
                            // Same guarded load as the open case. The reattach on the following
                            // lines happens only if every write and the cast succeed.
                            qgrayCloseIm1.SelectedIndexChanged -= qgrayCloseIm1_SelectedIndexChanged;
                            qgrayCloseIm1.cNumericUpDown1.Value = ((GrayCloseIm)imageProprecessingTool.FindItemByName(itemName).item).Width;
                            qgrayCloseIm1.cNumericUpDown2.Value = ((GrayCloseIm)imageProprecessingTool.FindItemByName(itemName).item).Heght;
                            imageProprecessingTool.grayCloseIm = ((GrayCloseIm)imageProprecessingTool.FindItemByName(itemName).item);
                            qgrayCloseIm1.SelectedIndexChanged += qgrayCloseIm1_SelectedIndexChanged;
                            qgrayCloseIm1.Parent = panel13;
                            qgrayCloseIm1.Dock = DockStyle.Fill;
                            qgrayCloseIm1.Visible = true;
                            qcolortoRGB1.Visible = false;
                            panel12.Visible = false;
                            qmedianrect1.Visible = false;
                            qmeanImage1.Visible = false;
                            qgaussImage1.Visible = false;
                            qgraydilation1.Visible = false;
                            qgrayerosion1.Visible = false;
                            qgrayOpenIm1.Visible = false;
                            qscaleImage1.Visible = false;
                            qemphasize1.Visible = false;
                            qvarthreshold1.Visible = false;
                            mirror.Visible = false;
                            Rotaimage.Visible = false;
                            illumite1.Visible = false;
                            sobelpanl.Visible = false;
                            labpacepane.Visible = false;
                            panelforma.Visible = false;
                            deeptograypanel.Visible = false;
                            deeptorgbpanel.Visible = false;
                            Zoomf.Visible = false;
                            break;
                        }
                      
                    // ScaleImage item. Mult goes to the first numeric control and Add to the
                    // second, and the item becomes imageProprecessingTool.scaleImage.
                    case "亮度调整":
                        {
                            // Detaching here keeps qscaleImage1_SelectedIndexChanged from running
                            // while Mult and Add are being written.
                            qscaleImage1.SelectedIndexChanged -= qscaleImage1_SelectedIndexChanged;
                            qscaleImage1.cNumericUpDown1.Value = ((ScaleImage)imageProprecessingTool.FindItemByName(itemName).item).Mult;
                            qscaleImage1.cNumericUpDown2.Value = ((ScaleImage)imageProprecessingTool.FindItemByName(itemName).item).Add;
                            imageProprecessingTool.scaleImage = ((ScaleImage)imageProprecessingTool.FindItemByName(itemName).item);
                            qscaleImage1.SelectedIndexChanged += qscaleImage1_SelectedIndexChanged;
                            qscaleImage1.Parent = panel13;
                            qscaleImage1.Dock = DockStyle.Fill;
                            qscaleImage1.Visible = true;
                            qcolortoRGB1.Visible = false;
                            panel12.Visible = false;
                            qmedianrect1.Visible = false;
                            qmeanImage1.Visible = false;
                            qgaussImage1.Visible = false;
                            qgraydilation1.Visible = false;
                            qgrayerosion1.Visible = false;
                            qgrayOpenIm1.Visible = false;
                            qgrayCloseIm1.Visible = false;
                            qemphasize1.Visible = false;
                            qvarthreshold1.Visible = false;
                            mirror.Visible = false;
                            Rotaimage.Visible = false;
                            illumite1.Visible = false;
                            sobelpanl.Visible = false;
                            labpacepane.Visible = false;
                            panelforma.Visible = false;
                            deeptograypanel.Visible = false;
                            deeptorgbpanel.Visible = false;
                            Zoomf.Visible = false;
                            break;
                        }
                     
                    // Emphasize item. Here Heght goes to cNumericUpDown1 and Width to
                    // cNumericUpDown2, the reverse of the filter cases above, followed by factor
                    // in cNumericUpDown3.
                    case "锐化":
                        {
                            // Guarded load as in the other editors. The handler is reattached only
                            // after all three values and the field assignment succeed.
                            qemphasize1.SelectedIndexChanged -= qemphasize1_SelectedIndexChanged;
                            qemphasize1.cNumericUpDown1.Value = ((Emphasize)imageProprecessingTool.FindItemByName(itemName).item).Heght;
                            qemphasize1.cNumericUpDown2.Value = ((Emphasize)imageProprecessingTool.FindItemByName(itemName).item).Width;
                            qemphasize1.cNumericUpDown3.Value = ((Emphasize)imageProprecessingTool.FindItemByName(itemName).item).factor;
                            imageProprecessingTool.emphasize = ((Emphasize)imageProprecessingTool.FindItemByName(itemName).item);
                            qemphasize1.SelectedIndexChanged += qemphasize1_SelectedIndexChanged;
                            qemphasize1.Parent = panel13;
                            qemphasize1.Dock = DockStyle.Fill;
                            qemphasize1.Visible = true;
                            qcolortoRGB1.Visible = false;
                            panel12.Visible = false;
                            qmedianrect1.Visible = false;
                            qmeanImage1.Visible = false;
                            qgaussImage1.Visible = false;
                            qgraydilation1.Visible = false;
                            qgrayerosion1.Visible = false;
                            qgrayOpenIm1.Visible = false;
                            qgrayCloseIm1.Visible = false;
                            qscaleImage1.Visible = false;
                            qvarthreshold1.Visible = false;
                            mirror.Visible = false;
                            Rotaimage.Visible = false;
                            illumite1.Visible = false;
                            sobelpanl.Visible = false;
                            labpacepane.Visible = false;
                            panelforma.Visible = false;
                            deeptograypanel.Visible = false;
                            deeptorgbpanel.Visible = false;
                            Zoomf.Visible = false;
                            break;
                        }
                      
                    // internerimage item. This case has no parameter controls to fill and moves no
                    // editor into panel13.
                    case "反色":
                        {
                            // HideParamPanels runs in place of the explicit list of Visible =
                            // false lines that the other cases use.
                            HideParamPanels();
                            // Only the tool field is updated, with no control writes. A cast
                            // failure here is the only way this case reaches the catch, apart from
                            // a failed lookup.
                            imageProprecessingTool.inver = ((internerimage)imageProprecessingTool.FindItemByName(itemName).item);
                            break;
                        }
                       
                    // Mirrorimage item. Its mirrortype picks one of three fixed texts for the
                    // form-level cComboBox1, and the mirror panel is shown.
                    case "镜像":
                        {
                            // The tool field is set first, and the switch below reads mirrortype
                            // back through it.
                            imageProprecessingTool.mirrorimage = ((Mirrorimage)imageProprecessingTool.FindItemByName(itemName).item);
                            // Maps the enum to the combo text. For example, mirrortype.vermirror
                            // sets "垂直镜像". A mirrortype that matches none of the three cases
                            // leaves cComboBox1 showing its previous text.
                            switch (imageProprecessingTool.mirrorimage.mirrortype)
                            {
                                case mirrortype.Horimirror:
                                    {
                                        cComboBox1.TextStr = "水平镜像";
                                        break;
                                    }
                                    
                                case mirrortype.vermirror:
                                    {
                                        cComboBox1.TextStr = "垂直镜像";
                                        break;
                                    }
                                  
                                case mirrortype.hvmirror:
                                    {
                                        cComboBox1.TextStr = "对角镜像";
                                        break;
                                    }
                                    
                            }
                            // No handler is detached around the combo write above, so any change
                            // handler on cComboBox1 runs for it.
                            mirror.Parent = panel13;
                            mirror.Dock = DockStyle.Fill;
                            Rotaimage.Visible = false;
                            qemphasize1.Visible = false;
                            qcolortoRGB1.Visible = false;
                            panel12.Visible = false;
                            qmedianrect1.Visible = false;
                            qmeanImage1.Visible = false;
                            qgaussImage1.Visible = false;
                            qgraydilation1.Visible = false;
                            qgrayerosion1.Visible = false;
                            qgrayOpenIm1.Visible = false;
                            qgrayCloseIm1.Visible = false;
                            qscaleImage1.Visible = false;
                            qvarthreshold1.Visible = false;
                            mirror.Visible = true;
                            illumite1.Visible = false;
                            sobelpanl.Visible = false;
                            labpacepane.Visible = false;
                            panelforma.Visible = false;
                            deeptograypanel.Visible = false;
                            deeptorgbpanel.Visible = false;
                            Zoomf.Visible = false;
                            break;
                        }

                    // Rotate item. Phi goes to Rotephi and Interpolation to rotecom's text, and
                    // the Rotaimage panel is shown.
                    case "旋转":
                        {
                            // These control writes come before the tool field is set and are not
                            // wrapped in a handler detach, unlike the q-prefixed editors.
                            Rotephi.Value = ((Rotate)imageProprecessingTool.FindItemByName(itemName).item).Phi;
                            rotecom.TextStr = ((Rotate)imageProprecessingTool.FindItemByName(itemName).item).Interpolation;
                            // Assigned after both control writes. If Phi is out of Rotephi's range
                            // and the write throws, imageProprecessingTool.rotate keeps its
                            // previous item.
                            imageProprecessingTool.rotate = ((Rotate)imageProprecessingTool.FindItemByName(itemName).item);
                            Rotaimage.Parent = panel13;
                            Rotaimage.Dock = DockStyle.Fill;
                            Rotaimage.Visible = true;
                            qcolortoRGB1.Visible = false;
                            panel12.Visible = false;
                            qmedianrect1.Visible = false;
                            qmeanImage1.Visible = false;
                            qgaussImage1.Visible = false;
                            qgraydilation1.Visible = false;
                            qgrayerosion1.Visible = false;
                            qgrayOpenIm1.Visible = false;
                            qgrayCloseIm1.Visible = false;
                            qscaleImage1.Visible = false;
                            qvarthreshold1.Visible = false;
                            mirror.Visible = false;
                            qemphasize1.Visible = false;
                            illumite1.Visible = false;
                            sobelpanl.Visible = false;
                            labpacepane.Visible = false;
                            panelforma.Visible = false;
                            deeptograypanel.Visible = false;
                            deeptorgbpanel.Visible = false;
                            Zoomf.Visible = false;
                            break;
                        }
                     
                    // Illnuma item. It uses the same three-value layout as the Emphasize case:
                    // Heght goes to cNumericUpDown1, Width to cNumericUpDown2 and factor to
                    // cNumericUpDown3.
                    case "对比度":
                        {
                            // illumite1_SelectedIndexChanged is detached during the three writes
                            // and the field assignment, then reattached before the editor is
                            // shown.
                            illumite1.SelectedIndexChanged -= illumite1_SelectedIndexChanged;
                            // Each of these three lines does its own lookup and cast. A
                            // non-Illnuma item fails at the first one, so no value is written.
                            illumite1.cNumericUpDown1.Value = ((Illnuma)imageProprecessingTool.FindItemByName(itemName).item).Heght;
                            illumite1.cNumericUpDown2.Value = ((Illnuma)imageProprecessingTool.FindItemByName(itemName).item).Width;
                            illumite1.cNumericUpDown3.Value = ((Illnuma)imageProprecessingTool.FindItemByName(itemName).item).factor;
                            imageProprecessingTool.illnuma = ((Illnuma)imageProprecessingTool.FindItemByName(itemName).item);
                            illumite1.SelectedIndexChanged += illumite1_SelectedIndexChanged;
                            illumite1.Parent = panel13;
                            illumite1.Dock = DockStyle.Fill;
                            illumite1.Visible = true;
                            qcolortoRGB1.Visible = false;
                            panel12.Visible = false;
                            qemphasize1.Visible = false;
                            qmedianrect1.Visible = false;
                            qmeanImage1.Visible = false;
                            qgaussImage1.Visible = false;
                            qgraydilation1.Visible = false;
                            qgrayerosion1.Visible = false;
                            qgrayOpenIm1.Visible = false;
                            qgrayCloseIm1.Visible = false;
                            qscaleImage1.Visible = false;
                            qvarthreshold1.Visible = false;
                            mirror.Visible = false;
                            Rotaimage.Visible = false;
                            sobelpanl.Visible = false;
                            labpacepane.Visible = false;
                            panelforma.Visible = false;
                            deeptograypanel.Visible = false;
                            deeptorgbpanel.Visible = false;
                            Zoomf.Visible = false;
                            break;
                        }
                      
                    // Sobelt item. FilterType goes to sobeltype's text and Size to sobelnum, and
                    // sobelpanl is shown.
                    case "Sobel":
                        {
                            // The tool field is set first, and both control writes read their
                            // values back through imageProprecessingTool.sobel.
                            imageProprecessingTool.sobel = ((Sobelt)imageProprecessingTool.FindItemByName(itemName).item);
                            sobeltype.TextStr = imageProprecessingTool.sobel.FilterType;
                            sobelnum.Value = imageProprecessingTool.sobel.Size;
                            // Here panel13 is filled before the other panels are hidden, and
                            // sobelpanl is made visible afterwards. The final visibility is the
                            // same as in the cases that show the chosen editor first.
                            sobelpanl.Parent = panel13;
                            sobelpanl.Dock = DockStyle.Fill;
                            illumite1.Visible = false;
                            qcolortoRGB1.Visible = false;
                            panel12.Visible = false;
                            qemphasize1.Visible = false;
                            qmedianrect1.Visible = false;
                            qmeanImage1.Visible = false;
                            qgaussImage1.Visible = false;
                            qgraydilation1.Visible = false;
                            qgrayerosion1.Visible = false;
                            qgrayOpenIm1.Visible = false;
                            qgrayCloseIm1.Visible = false;
                            qscaleImage1.Visible = false;
                            qvarthreshold1.Visible = false;
                            mirror.Visible = false ;
                            Rotaimage.Visible = false;
                            sobelpanl.Visible = true;
                            labpacepane.Visible = false;
                            panelforma.Visible = false;
                            deeptograypanel.Visible = false;
                            deeptorgbpanel.Visible = false;
                            Zoomf.Visible = false;
                            break;
                        }
                      
                    // Laplace item, stored in the tool field named label. FilterType, Mask and
                    // Size fill lapcetype, lapacemark and labesize.
                    case "Laplace":
                        {
                            // Assigned before the control writes, so imageProprecessingTool.label
                            // already refers to this row's item even if one of the three writes
                            // throws.
                            imageProprecessingTool.label = ((Laplace)imageProprecessingTool.FindItemByName(itemName).item);
                            lapcetype.TextStr = imageProprecessingTool.label.FilterType;
                            lapacemark.TextStr = imageProprecessingTool.label.Mask;
                            labesize.Value = imageProprecessingTool.label.Size;
                            labpacepane.Parent = panel13;
                            labpacepane.Dock = DockStyle.Fill;
                            illumite1.Visible = false;
                            qcolortoRGB1.Visible = false;
                            panel12.Visible = false;
                            qemphasize1.Visible = false;
                            qmedianrect1.Visible = false;
                            qmeanImage1.Visible = false;
                            qgaussImage1.Visible = false;
                            qgraydilation1.Visible = false;
                            qgrayerosion1.Visible = false;
                            qgrayOpenIm1.Visible = false;
                            qgrayCloseIm1.Visible = false;
                            qscaleImage1.Visible = false;
                            qvarthreshold1.Visible = false;
                            mirror.Visible = false;
                            Rotaimage.Visible = false;
                            labpacepane.Visible = true;
                            sobelpanl.Visible = false;
                            panelforma.Visible = false;
                            deeptograypanel.Visible = false;
                            deeptorgbpanel.Visible = false;
                            Zoomf.Visible = false;
                            break;
                        }
                       
                    // Changeforma item. Width and Heght go to cNumwidth and cNumheigh, and
                    // panelforma is shown.
                    case "修改图像尺寸":
                        {
                            // The tool field is set first, and both numeric controls read through
                            // it.
                            imageProprecessingTool.forma = ((Changeforma)imageProprecessingTool.FindItemByName(itemName).item);
                            cNumwidth.Value = imageProprecessingTool.forma.Width;
                            cNumheigh.Value = imageProprecessingTool.forma.Heght;
                            panelforma.Parent = panel13;
                            panelforma.Dock = DockStyle.Fill;
                            illumite1.Visible = false;
                            qcolortoRGB1.Visible = false;
                            panel12.Visible = false;
                            qemphasize1.Visible = false;
                            qmedianrect1.Visible = false;
                            qmeanImage1.Visible = false;
                            qgaussImage1.Visible = false;
                            qgraydilation1.Visible = false;
                            qgrayerosion1.Visible = false;
                            qgrayOpenIm1.Visible = false;
                            qgrayCloseIm1.Visible = false;
                            qscaleImage1.Visible = false;
                            qvarthreshold1.Visible = false;
                            mirror.Visible = false;
                            Rotaimage.Visible = false;
                            labpacepane.Visible = false;
                            sobelpanl.Visible = false;
                            panelforma.Visible = true;
                            deeptograypanel.Visible = false;
                            deeptorgbpanel.Visible = false;
                            Zoomf.Visible = false;
                            break;
                        }

                       
                    // Deeptogray item. lowdate and hightdate go to dlowNumer and dhightNumer, and
                    // deeptograypanel is shown.
                    case "深度转灰度":
                        {
                            // Set before the writes, so a value rejected by dlowNumer or
                            // dhightNumer still leaves imageProprecessingTool.deeptogray pointing
                            // at this item.
                            imageProprecessingTool.deeptogray = ((Deeptogray)imageProprecessingTool.FindItemByName(itemName).item);
                            dlowNumer.Value = imageProprecessingTool.deeptogray.lowdate;
                            dhightNumer.Value = imageProprecessingTool.deeptogray.hightdate;
                            deeptograypanel.Parent = panel13;
                            deeptograypanel.Dock = DockStyle.Fill;
                            illumite1.Visible = false;
                            qcolortoRGB1.Visible = false;
                            panel12.Visible = false;
                            qemphasize1.Visible = false;
                            qmedianrect1.Visible = false;
                            qmeanImage1.Visible = false;
                            qgaussImage1.Visible = false;
                            qgraydilation1.Visible = false;
                            qgrayerosion1.Visible = false;
                            qgrayOpenIm1.Visible = false;
                            qgrayCloseIm1.Visible = false;
                            qscaleImage1.Visible = false;
                            qvarthreshold1.Visible = false;
                            mirror.Visible = false;
                            Rotaimage.Visible = false;
                            labpacepane.Visible = false;
                            sobelpanl.Visible = false;
                            panelforma.Visible = false;
                            deeptograypanel.Visible = true;
                            deeptorgbpanel.Visible = false;
                            Zoomf.Visible = false;
                            break;
                        }

                       
                    // DeeptoRGB item. It is laid out like the Deeptogray case, but uses
                    // rgblowNumer, rgbhightNumer and deeptorgbpanel.
                    case "深度转彩色":
                        {

                            // Stores the item before its lowdate and hightdate values are copied
                            // into the two numeric controls.
                            imageProprecessingTool.deeptorgb = ((DeeptoRGB)imageProprecessingTool.FindItemByName(itemName).item);
                            rgblowNumer.Value = imageProprecessingTool.deeptorgb.lowdate;
                            rgbhightNumer.Value = imageProprecessingTool.deeptorgb.hightdate;
                            deeptorgbpanel.Parent = panel13;
                            deeptorgbpanel.Dock = DockStyle.Fill;
                            illumite1.Visible = false;
                            qcolortoRGB1.Visible = false;
                            panel12.Visible = false;
                            qemphasize1.Visible = false;
                            qmedianrect1.Visible = false;
                            qmeanImage1.Visible = false;
                            qgaussImage1.Visible = false;
                            qgraydilation1.Visible = false;
                            qgrayerosion1.Visible = false;
                            qgrayOpenIm1.Visible = false;
                            qgrayCloseIm1.Visible = false;
                            qscaleImage1.Visible = false;
                            qvarthreshold1.Visible = false;
                            mirror.Visible = false;
                            Rotaimage.Visible = false;
                            labpacepane.Visible = false;
                            sobelpanl.Visible = false;
                            panelforma.Visible = false;
                            deeptograypanel.Visible = false;
                            deeptorgbpanel.Visible = true;
                            Zoomf.Visible = false;
                            break;
                        }

                       
                    // ScaleWH item. scaleWidth and scaleHeight go to cNumeriWidth and
                    // cNumeriheight, and the Zoomf panel is shown.
                    case "深度图标定":
                        {
                            // Assigned first, and stored in the tool field ScaleWh. The two
                            // numeric writes read through that field.
                            imageProprecessingTool.ScaleWh = ((ScaleWH)imageProprecessingTool.FindItemByName(itemName).item);
                            cNumeriWidth.Value = imageProprecessingTool.ScaleWh.scaleWidth;
                            cNumeriheight.Value = imageProprecessingTool.ScaleWh.scaleHeight;
                            Zoomf.Parent = panel13;
                            Zoomf.Dock = DockStyle.Fill;
                            illumite1.Visible = false;
                            qcolortoRGB1.Visible = false;
                            panel12.Visible = false;
                            qemphasize1.Visible = false;
                            qmedianrect1.Visible = false;
                            qmeanImage1.Visible = false;
                            qgaussImage1.Visible = false;
                            qgraydilation1.Visible = false;
                            qgrayerosion1.Visible = false;
                            qgrayOpenIm1.Visible = false;
                            qgrayCloseIm1.Visible = false;
                            qscaleImage1.Visible = false;
                            qvarthreshold1.Visible = false;
                            mirror.Visible = false;
                            Rotaimage.Visible = false;
                            labpacepane.Visible = false;
                            sobelpanl.Visible = false;
                            panelforma.Visible = false;
                            deeptograypanel.Visible = false;
                            deeptorgbpanel.Visible = false;
                            Zoomf.Visible = true;
                            break;
                        }
                      
                }
                // Runs after whichever case matched, and also when none did. Only clicks in column
                // 0 change the item's enable flag; a click in any other column just selects and
                // shows the row's item.
                if (e != null && e.ColumnIndex == 0)
                {
                    // Reads the checkbox cell of the clicked row as text. A null Value makes
                    // ToString throw, so the flag stays as it was.
                    string enable = ((DataGridViewCheckBoxCell)dataGridView1.Rows[e.RowIndex].Cells[0]).Value.ToString();
                    // Convert.ToBoolean accepts "True" or "False" in any letter case. For example,
                    // a cell Value of true gives the text "True", which sets enable to true on the
                    // item named by itemName. Other text throws FormatException, which is logged.
                    imageProprecessingTool.FindItemByName(itemName).enable = Convert.ToBoolean(enable);
                }
            }
            catch (Exception ex)
            {
                // Hands the exception to Log.SaveError and does not rethrow, so a bad row or value
                // leaves the form running with whatever parts of the case already ran.
                Log.SaveError(ex);
            }

        }
    
        
    }
}
