/*
 * Drives the image preprocessing window and its module the way the platform wires them: a job
 * holding an acquired image, that job's node selected in the job tree, then the window, the
 * module, ModuleObjBase and Show. Input images are tiny PGM or PNG files written to temp paths and
 * read by HImage. Each test adds steps from the menu, picks grid rows, edits the step controls or
 * clicks run. It then reads what the module published to the job under the 预先处理 prefix. Tests run
 * one at a time because the job tree and the job table are static.
 */
using HalconDotNet;
using QT.VisionWindow;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Windows.Forms;
using Xunit;
using ZenviNo;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// 按平台的方式连接：流程有采集图像，选中流程，创建窗口再创建模块，设 ModuleObjBase，显示窗口
/// </summary>
public class ImagePropreTests : IDisposable
{
    /// <summary>
    /// Each test instance makes a fresh job with the same name, which replaces the previous one in
    /// the static job table, so outputs from one test are not seen by the next.
    /// </summary>
    private readonly Cthread job = new Cthread("流程1");
    /// <summary>
    /// Holds every window shown, including the second window of the reload test, so that Dispose
    /// closes them all.
    /// </summary>
    private readonly List<UI_ImagePropre> windows = new List<UI_ImagePropre>();
    private UI_ImagePropre ui;

    private ImagePropre module => ui.imageProprecessingTool;

    /// <summary>
    /// The module publishes under its display name plus a dot (see ToolBase.Prefix), so this reads
    /// its image output; it is null until a run has published one.
    /// </summary>
    private HImage Output => (HImage)job.GeOutPutParamByName("预先处理.图像", DataType.HObject);

    /// <summary>
    /// A boxed bool, or null when no status was ever published, which is why the link test checks
    /// NotEqual(true) rather than False.
    /// </summary>
    private object Status => job.GeOutPutParamByName("预先处理.模块运行状态", DataType.Bool);

    private void Open(HImage image)
    {
        job.AddOutPut("图像采集.图像", image);
        // The node must be selected before the module is built: the ToolBase constructor reads
        // SelectedNode.Text to find its job, and with no selection that read would throw.
        UI_Tool.M_instance.jobView.SelectedNode = UI_Tool.M_instance.jobView.Nodes.Add(job.jobName);
        Show(() => new ImagePropre());
    }

    private void Show(Func<ToolBase> module)
    {
        // Window first, then module, then ModuleObjBase, then Show; the factory lets the reload
        // test pass a deserialized module instead of a new one.
        ui = new UI_ImagePropre();
        ui.ModuleObjBase = module();
        ui.Show();
        windows.Add(ui);
    }

    public void Dispose()
    {
        windows.ForEach(w => w.Dispose());
    }

    /// <summary>
    /// 二进制PGM：最大值超过255时为uint2深度图
    /// </summary>
    private static HImage Pgm(int width, int height, int maxval, params int[] values)
    {
        // Binary PGM header made of the magic P5, the width and height, and the maximum value,
        // each ended by a newline, e.g. "P5\n3 1\n255\n" for a three-pixel row.
        List<byte> bytes = Encoding.ASCII.GetBytes($"P5\n{width} {height}\n{maxval}\n").ToList();
        for (int i = 0; i < width * height; i++)
        {
            // With no values every pixel is 0; otherwise values must hold width*height entries in
            // row-major order.
            int v = values.Length > 0 ? values[i] : 0;
            // Sixteen-bit samples go high byte first, as PGM requires: 1300 becomes 0x05 then
            // 0x14.
            if (maxval > 255)
                bytes.Add((byte)(v >> 8));
            bytes.Add((byte)v);
        }
        string path = Path.GetTempFileName();
        File.WriteAllBytes(path, bytes.ToArray());
        return new HImage(path);
    }

    /// <summary>
    /// Builds a one-row colour image with one pixel per argument, saves it as PNG and loads it
    /// back.
    /// </summary>
    private static HImage Png(params Color[] row)
    {
        string path = Path.GetTempFileName() + ".png";
        using (Bitmap bitmap = new Bitmap(row.Length, 1))
        {
            for (int c = 0; c < row.Length; c++)
                bitmap.SetPixel(c, 0, row[c]);
            bitmap.Save(path, ImageFormat.Png);
        }
        return new HImage(path);
    }

    /// <summary>
    /// Returns the grey values of one row, one int per column; for a multi-channel image GetGrayval
    /// returns one value per channel and channel picks which.
    /// </summary>
    private static int[] Row(HImage image, int row, int channel = 0)
    {
        image.GetImageSize(out int width, out int height);
        return Enumerable.Range(0, width).Select(c => (int)image.GetGrayval(row, c).TupleSelect(channel)).ToArray();
    }

    /// <summary>
    /// Width first, then height, matching the order used in the size asserts.
    /// </summary>
    private static int[] Size(HImage image)
    {
        image.GetImageSize(out int width, out int height);
        return new[] { width, height };
    }

    private void Run()
    {
        // button4 runs the whole chain, after which the outputs are read back from the job.
        ui.button4.PerformClick();
    }

    private void SelectRow(int row)
    {
        // OnCellClick is protected, so it is called by reflection with column 1 and the given row,
        // raising CellClick as a click on that row's name cell would.
        typeof(DataGridView).GetMethod("OnCellClick", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(ui.dataGridView1, new object[] { new DataGridViewCellEventArgs(1, row) });
    }

    [Fact]
    public void OpeningTheWindowLinksAndLoadsTheJobsImage()
    {
        // 图像采集.图像 is the job's only image output, so it is the link the window fills in, and the
        // module reads the three pixels as its input.
        Open(Pgm(3, 1, 255, 7, 8, 9));

        Assert.Equal("图像采集.图像", ui.linkControls1.Text);
        Assert.Equal(new[] { 7, 8, 9 }, Row(module.inputImage, 0));
    }

    [Fact]
    public void AddingAStepFromTheMenuAddsARowAndAnItem()
    {
        Open(Pgm(3, 1, 255));

        // A menu entry appends a step: a grid row holding its name in column 1 and an item of the
        // matching type in L_item.
        ui.均值滤波ToolStripMenuItem.PerformClick();

        Assert.Equal("均值滤波", ui.dataGridView1.Rows.Cast<DataGridViewRow>().Single().Cells[1].Value);
        Assert.IsType<MeanImage>(module.L_item.Single(i => i.type == "均值滤波").item);
    }

    [Fact]
    public void RunningTheChainPublishesTheResultAndTheStatus()
    {
        // Inversion maps v to 255 - v, so 0, 100, 255 become 255, 155, 0.
        Open(Pgm(3, 1, 255, 0, 100, 255));
        ui.反色ToolStripMenuItem.PerformClick();

        Run();

        Assert.Equal(new[] { 255, 155, 0 }, Row(Output, 0));
        Assert.Equal(true, Status);
    }

    [Fact]
    public void SelectingARowShowsTheStepsValuesAndEditingThemChangesTheOutput()
    {
        // Row 0 is the inversion and row 1 the mean filter; selecting row 1 shows its panel with
        // the default 5 by 5 mask.
        Open(Pgm(5, 1, 255, 0, 0, 90, 0, 0));
        ui.反色ToolStripMenuItem.PerformClick();
        ui.均值滤波ToolStripMenuItem.PerformClick();

        SelectRow(1);
        Assert.True(ui.qmeanImage1.Visible);
        Assert.Equal(new[] { 5.0, 5.0 }, new[] { ui.qmeanImage1.cNumericUpDown1.Value, ui.qmeanImage1.cNumericUpDown2.Value });

        // With a 3 by 1 mask the inverted row 255, 255, 165, 255, 255 averages to (255+255+165)/3
        // = 225 at columns 1 to 3. The ends stay 255 because every value their windows reach is
        // 255.
        ui.qmeanImage1.cNumericUpDown1.Value = 3;
        ui.qmeanImage1.cNumericUpDown2.Value = 1;

        Assert.Equal(new[] { 3, 1 }, new[] { module.meanImage.Width, module.meanImage.Heght });
        Assert.Equal(new[] { 255, 225, 225, 225, 255 }, Row(Output, 0));
    }

    [Fact]
    public void TheRoiCropsTheInputOnlyWhileItsBoxIsTicked()
    {
        // A blank 801 by 601 image; the expected sizes below are the cropped outputs for the first
        // three ROI choices.
        Open(Pgm(801, 601, 255));

        ui.radioButton1.Checked = true;
        ui.cCheckBox1.Checked = true;
        Run();
        Assert.Equal(new[] { 601, 401 }, Size(Output));

        ui.radioButton2.Checked = true;
        Run();
        Assert.Equal(new[] { 401, 201 }, Size(Output));

        ui.radioButton3.Checked = true;
        Run();
        Assert.Equal(new[] { 401, 401 }, Size(Output));

        // Unticking the box turns the crop off even with a shape still chosen, and the fourth
        // choice with the box ticked also keeps the full size.
        ui.cCheckBox1.Checked = false;
        Run();
        Assert.Equal(new[] { 801, 601 }, Size(Output));

        ui.cCheckBox1.Checked = true;
        ui.radioButton4.Checked = true;
        Run();
        Assert.Equal(new[] { 801, 601 }, Size(Output));
    }

    [Fact]
    public void ALinkToNoOutputFailsTheRun()
    {
        Open(Pgm(3, 1, 255));

        // No output in the job has this name; ValidateChildren raises Validated on the link box,
        // which is what commits a typed link.
        ui.linkControls1.Text = "无.图像";
        ui.ValidateChildren();

        Assert.False(module.ExeModule());
        Assert.Null(Output);
        Assert.NotEqual(true, Status);
    }

    [Fact]
    public void ASavedModuleReloadsItsStepsAndGivesTheSameOutput()
    {
        Open(Pgm(5, 1, 255, 0, 0, 90, 0, 0));
        ui.均值滤波ToolStripMenuItem.PerformClick();
        ui.反色ToolStripMenuItem.PerformClick();
        // Row 0 is the mean filter; a height of 1 keeps the default width of 5, so the saved
        // output comes from a 5 by 1 mean followed by inversion.
        SelectRow(0);
        ui.qmeanImage1.cNumericUpDown2.Value = 1;
        int[] saved = Row(Output, 0);

        MemoryStream stream = new MemoryStream();
        // The module goes through BinaryFormatter and is read back into a second window, so its
        // steps and mask values must survive serialization.
        new BinaryFormatter().Serialize(stream, module);
        stream.Position = 0;
        Show(() => (ImagePropre)new BinaryFormatter().Deserialize(stream));
        Run();

        // The grid rows are rebuilt from the reloaded module in their original order.
        Assert.Equal(new object[] { "均值滤波", "反色" }, ui.dataGridView1.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[1].Value));
        Assert.Equal(saved, Row(Output, 0));
    }

    [Fact]
    public void ClosingTheWindowStopsTheModuleDrawing()
    {
        Open(Pgm(3, 1, 255));
        // Opening the window leaves Runtool set, and clicking button3 must clear it.
        Assert.True(module.Runtool);

        ui.button3.PerformClick();

        Assert.False(module.Runtool);
    }

    [Fact]
    public void EveryStepOfTheMenuRunsInOneChain()
    {
        // An 8 by 8 ramp 0, 4, ..., 252 gives every step a varied input.
        Open(Pgm(8, 8, 255, Enumerable.Range(0, 64).Select(i => i * 4).ToArray()));
        ToolStripItemCollection menu = ui.彩色转灰ToolStripMenuItem.Owner.Items;
        // Top-level entries that have submenus are replaced by their children, so each leaf step
        // is clicked exactly once.
        List<ToolStripMenuItem> leaves = menu.OfType<ToolStripMenuItem>()
            .SelectMany(i => i.HasDropDownItems ? i.DropDownItems.OfType<ToolStripMenuItem>() : new[] { i }).ToList();

        leaves.ForEach(i => i.PerformClick());
        Run();

        // All 23 leaves run in one chain without a failed status, and the chain ends at 200 by
        // 300.
        Assert.Equal(23, module.L_item.Count);
        Assert.Equal(true, Status);
        Assert.Equal(new[] { 200, 300 }, Size(Output));
    }

    [Fact]
    public void ThresholdThenFillGivesTheFilledRing()
    {
        // A 9 by 9 ring around (4,4): pixels at a distance d with 2 <= d <= 3.5 are 50 and the
        // rest are 200, so row 4 reads 200, 50, 50, 200, 200, 200, 50, 50, 200.
        int[] ring = new int[81];
        for (int i = 0; i < 81; i++)
        {
            double d = Math.Sqrt(Math.Pow(i / 9 - 4, 2) + Math.Pow(i % 9 - 4, 2));
            ring[i] = d >= 2 && d <= 3.5 ? 50 : 200;
        }
        Open(Pgm(9, 9, 255, ring));
        ui.二值化ToolStripMenuItem1.PerformClick();
        Run();
        Assert.Equal(255, Row(Output, 4)[4]);

        ui.填充ToolStripMenuItem.PerformClick();
        Run();

        // After the fill, columns 1 to 7 of row 4 read 0, ring and hole alike, while columns 0 and
        // 8 (d = 4) and the corner (d about 5.7) stay 255.
        Assert.Equal(new[] { 255, 0, 0, 0, 0, 0, 0, 0, 255 }, Row(Output, 4));
        Assert.Equal(255, Row(Output, 0)[0]);
    }

    [Fact]
    public void TheThresholdSlidersDriveTheStepAndKeepLowBelowHigh()
    {
        // The input is 10, 100, 200 with one threshold step, and selecting row 0 opens its slider
        // panel.
        Open(Pgm(3, 1, 255, 10, 100, 200));
        ui.二值化ToolStripMenuItem1.PerformClick();
        SelectRow(0);
        Assert.True(ui.panel12.Visible);

        // With the high slider at 50, the pixel 10 reads 0 and the pixels 100 and 200 read 255.
        ui.trackBar2.Value = 50;
        Assert.Equal(new[] { 0, 255, 255 }, Row(Output, 0));

        // A low value of 60, above the high value of 50, is not kept: the slider and the step's
        // lowThreshold both go back to 0.
        ui.trackBar1.Value = 60;
        Assert.Equal(0, ui.trackBar1.Value);
        Assert.Equal(0, module.binary.lowThreshold);
    }

    [Fact]
    public void AColourRowKeepsItsConversionAndChannelWhenSelectedAgain()
    {
        // Pure red and mid grey; HSV saturation is 255 for red and 0 for grey, so after inversion
        // the row reads 0, 255.
        Open(Png(Color.FromArgb(255, 0, 0), Color.FromArgb(100, 100, 100)));
        ui.彩色转灰ToolStripMenuItem.PerformClick();
        ui.反色ToolStripMenuItem.PerformClick();
        SelectRow(0);
        ui.qcolortoRGB1.cComboBox1.TextStr = "HSV";
        ui.qcolortoRGB1.cComboBox2.TextStr = "S";

        // Moving to another row and back must reload the conversion and the channel from the step
        // itself.
        SelectRow(1);
        SelectRow(0);

        Assert.Equal(new[] { "HSV", "S" }, new[] { ui.qcolortoRGB1.cComboBox1.TextStr, ui.qcolortoRGB1.cComboBox2.TextStr });
        Assert.Equal(new[] { 0, 255 }, Row(Output, 0));
    }

    [Fact]
    public void TheMirrorChoiceSelectsTheAxis()
    {
        // For the 2 by 2 image with rows 1, 2 and 3, 4, mirror choice 1 swaps the rows, so row 0
        // becomes 3, 4.
        Open(Pgm(2, 2, 255, 1, 2, 3, 4));
        ui.图像镜像ToolStripMenuItem.PerformClick();
        SelectRow(0);

        ui.cComboBox1.SelectedIndex = 1;

        Assert.Equal(new[] { 3, 4 }, Row(Output, 0));
    }

    [Fact]
    public void DepthToGrayMapsTheRangeOntoBytes()
    {
        // Sixteen-bit values 1000 to 1300 with a low of 1000 and a high of 1300: (v - 1000) * 255
        // / 300 gives 0, 85, 170, 255 in a byte image.
        Open(Pgm(4, 1, 65535, 1000, 1100, 1200, 1300));
        ui.深度转灰度ToolStripMenuItem.PerformClick();
        SelectRow(0);

        ui.dlowNumer.Value = 1000;
        ui.dhightNumer.Value = 1300;

        Assert.Equal("byte", Output.GetImageType());
        Assert.Equal(new[] { 0, 85, 170, 255 }, Row(Output, 0));
    }

    [Fact]
    public void DepthToColourScalesThenColoursThroughTheLut()
    {
        // Row 0 is the calibration step, and after its width is set to 2 the output is 4 by 1. Row
        // 1 is depth to colour with range 1000 to 1300; the first pixel comes out 0, 0, 255 and
        // the last 0, 255, 171 by channel.
        Open(Pgm(2, 1, 65535, 1000, 1100));
        ui.深度图标定ToolStripMenuItem.PerformClick();
        ui.深度转彩色ToolStripMenuItem.PerformClick();
        SelectRow(0);
        ui.cNumeriWidth.Value = 2;
        SelectRow(1);

        ui.rgblowNumer.Value = 1000;
        ui.rgbhightNumer.Value = 1300;

        Assert.Equal(new[] { 4, 1 }, Size(Output));
        Assert.Equal(new[] { 0, 0, 255 }, Enumerable.Range(0, 3).Select(k => Row(Output, 0, k)[0]));
        Assert.Equal(new[] { 0, 255, 171 }, Enumerable.Range(0, 3).Select(k => Row(Output, 0, k)[3]));
    }
}
