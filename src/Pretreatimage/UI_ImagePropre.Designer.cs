using QComponent;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ViewWindow;
using ZalbetoControl;

namespace ZenviNo
{
    partial class UI_ImagePropre
    {
        internal static UI_ImagePropre Instance;
        internal ImagePropre imageProprecessingTool;
        internal string itemName;
        internal bool load;
        internal List<ViewWindow.Model.ROI> regions;
        private System.ComponentModel.IContainer components = null;

        public UI_ImagePropre()
        {
            InitializeComponent();
            Instance = this;
        }

        private void InitializeComponent()
        {
            this.hWindow_Final1 = new HWindow_Final();
            this.panel1 = new Panel();
            this.toolStrip1 = new ToolStrip();
            this.toolStripDropDownButton1 = new ToolStripDropDownButton();
            this.二值化ToolStripMenuItem = new ToolStripMenuItem();
            this.二值化ToolStripMenuItem1 = new ToolStripMenuItem();
            this.均值二值化ToolStripMenuItem = new ToolStripMenuItem();
            this.填充ToolStripMenuItem = new ToolStripMenuItem();
            this.彩色转灰ToolStripMenuItem = new ToolStripMenuItem();
            this.均值滤波ToolStripMenuItem = new ToolStripMenuItem();
            this.中值滤波ToolStripMenuItem = new ToolStripMenuItem();
            this.高斯滤波ToolStripMenuItem = new ToolStripMenuItem();
            this.膨胀ToolStripMenuItem = new ToolStripMenuItem();
            this.灰度膨胀ToolStripMenuItem = new ToolStripMenuItem();
            this.灰度闭运算ToolStripMenuItem1 = new ToolStripMenuItem();
            this.腐蚀ToolStripMenuItem = new ToolStripMenuItem();
            this.灰度腐蚀ToolStripMenuItem = new ToolStripMenuItem();
            this.灰度开运算ToolStripMenuItem1 = new ToolStripMenuItem();
            this.亮度调整ToolStripMenuItem = new ToolStripMenuItem();
            this.锐化ToolStripMenuItem = new ToolStripMenuItem();
            this.对比度ToolStripMenuItem = new ToolStripMenuItem();
            this.反色ToolStripMenuItem = new ToolStripMenuItem();
            this.图像镜像ToolStripMenuItem = new ToolStripMenuItem();
            this.图像旋转ToolStripMenuItem = new ToolStripMenuItem();
            this.sobelToolStripMenuItem = new ToolStripMenuItem();
            this.laplaceToolStripMenuItem = new ToolStripMenuItem();
            this.修改图像尺寸ToolStripMenuItem = new ToolStripMenuItem();
            this.深度转灰度ToolStripMenuItem = new ToolStripMenuItem();
            this.深度转彩色ToolStripMenuItem = new ToolStripMenuItem();
            this.深度图标定ToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripButton1 = new ToolStripButton();
            this.dataGridView1 = new DataGridView();
            this.Column1 = new DataGridViewCheckBoxColumn();
            this.Column2 = new DataGridViewTextBoxColumn();
            this.Column3 = new DataGridViewTextBoxColumn();
            this.panel13 = new Panel();
            this.panel12 = new Panel();
            this.trackBar1 = new TrackBar();
            this.trackBar2 = new TrackBar();
            this.label6 = new Label();
            this.label5 = new Label();
            this.qgaussImage1 = new Panel();
            this.trackBar3 = new TrackBar();
            this.label11 = new Label();
            this.mirror = new Panel();
            this.cComboBox1 = new cComboBox();
            this.Rotaimage = new Panel();
            this.Rotephi = new cNumericUpDown();
            this.rotecom = new cComboBox();
            this.sobelpanl = new Panel();
            this.sobeltype = new cComboBox();
            this.sobelnum = new cNumericUpDown();
            this.labpacepane = new Panel();
            this.lapcetype = new cComboBox();
            this.lapacemark = new cComboBox();
            this.labesize = new cNumericUpDown();
            this.panelforma = new Panel();
            this.cNumwidth = new cNumericUpDown();
            this.cNumheigh = new cNumericUpDown();
            this.deeptograypanel = new Panel();
            this.dlowNumer = new cNumericUpDown();
            this.dhightNumer = new cNumericUpDown();
            this.deeptorgbpanel = new Panel();
            this.rgblowNumer = new cNumericUpDown();
            this.rgbhightNumer = new cNumericUpDown();
            this.Zoomf = new Panel();
            this.cNumeriWidth = new cNumericUpDown();
            this.cNumeriheight = new cNumericUpDown();
            this.qmeanImage1 = new QMeanImage();
            this.qcolortoRGB1 = new QColortoRGB();
            this.qmedianrect1 = new QRectMask();
            this.qgraydilation1 = new QRectMask();
            this.qgrayerosion1 = new QRectMask();
            this.qgrayOpenIm1 = new QRectMask();
            this.qgrayCloseIm1 = new QRectMask();
            this.qscaleImage1 = new QScaleImage();
            this.qemphasize1 = new QEmphasize();
            this.illumite1 = new QEmphasize();
            this.qvarthreshold1 = new QVarthreshold();
            this.groupBox1 = new GroupBox();
            this.radioButton1 = new RadioButton();
            this.radioButton2 = new RadioButton();
            this.radioButton3 = new RadioButton();
            this.radioButton4 = new RadioButton();
            this.cCheckBox1 = new cCheckBox();
            this.label1 = new Label();
            this.linkControls1 = new LinkControls();
            this.button4 = new Button();
            this.button3 = new Button();
            //
            // hWindow_Final1
            //
            this.hWindow_Final1.Dock = DockStyle.Fill;
            //
            // panel1
            //
            this.panel1.Dock = DockStyle.Right;
            this.panel1.Width = 380;
            this.panel1.Controls.AddRange(new Control[] { this.toolStrip1, this.dataGridView1, this.panel13, this.groupBox1, this.label1, this.linkControls1, this.button4, this.button3 });
            //
            // toolStrip1
            //
            this.toolStrip1.Items.AddRange(new ToolStripItem[] { this.toolStripDropDownButton1, this.toolStripButton1 });
            this.toolStripDropDownButton1.Text = "添加处理";
            this.toolStripDropDownButton1.DropDownItems.AddRange(new ToolStripItem[] {
                this.二值化ToolStripMenuItem, this.彩色转灰ToolStripMenuItem, this.均值滤波ToolStripMenuItem, this.中值滤波ToolStripMenuItem,
                this.高斯滤波ToolStripMenuItem, this.膨胀ToolStripMenuItem, this.腐蚀ToolStripMenuItem, this.亮度调整ToolStripMenuItem,
                this.锐化ToolStripMenuItem, this.对比度ToolStripMenuItem, this.反色ToolStripMenuItem, this.图像镜像ToolStripMenuItem,
                this.图像旋转ToolStripMenuItem, this.sobelToolStripMenuItem, this.laplaceToolStripMenuItem, this.修改图像尺寸ToolStripMenuItem,
                this.深度转灰度ToolStripMenuItem, this.深度转彩色ToolStripMenuItem, this.深度图标定ToolStripMenuItem });
            this.二值化ToolStripMenuItem.Text = "二值化";
            this.二值化ToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.二值化ToolStripMenuItem1, this.均值二值化ToolStripMenuItem, this.填充ToolStripMenuItem });
            this.二值化ToolStripMenuItem1.Text = "二值化";
            this.均值二值化ToolStripMenuItem.Text = "均值二值化";
            this.填充ToolStripMenuItem.Text = "填充";
            this.彩色转灰ToolStripMenuItem.Text = "彩色转灰";
            this.均值滤波ToolStripMenuItem.Text = "均值滤波";
            this.中值滤波ToolStripMenuItem.Text = "中值滤波";
            this.高斯滤波ToolStripMenuItem.Text = "高斯滤波";
            this.膨胀ToolStripMenuItem.Text = "膨胀";
            this.膨胀ToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.灰度膨胀ToolStripMenuItem, this.灰度闭运算ToolStripMenuItem1 });
            this.灰度膨胀ToolStripMenuItem.Text = "灰度膨胀";
            this.灰度闭运算ToolStripMenuItem1.Text = "灰度闭运算";
            this.腐蚀ToolStripMenuItem.Text = "腐蚀";
            this.腐蚀ToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.灰度腐蚀ToolStripMenuItem, this.灰度开运算ToolStripMenuItem1 });
            this.灰度腐蚀ToolStripMenuItem.Text = "灰度腐蚀";
            this.灰度开运算ToolStripMenuItem1.Text = "灰度开运算";
            this.亮度调整ToolStripMenuItem.Text = "亮度调整";
            this.锐化ToolStripMenuItem.Text = "锐化";
            this.对比度ToolStripMenuItem.Text = "对比度";
            this.反色ToolStripMenuItem.Text = "反色";
            this.图像镜像ToolStripMenuItem.Text = "图像镜像";
            this.图像旋转ToolStripMenuItem.Text = "图像旋转";
            this.sobelToolStripMenuItem.Text = "Sobel";
            this.laplaceToolStripMenuItem.Text = "Laplace";
            this.修改图像尺寸ToolStripMenuItem.Text = "修改图像尺寸";
            this.深度转灰度ToolStripMenuItem.Text = "深度转灰度";
            this.深度转彩色ToolStripMenuItem.Text = "深度转彩色";
            this.深度图标定ToolStripMenuItem.Text = "深度图标定";
            this.toolStripButton1.Text = "原图";
            //
            // dataGridView1
            //
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.Location = new Point(5, 30);
            this.dataGridView1.Size = new Size(370, 200);
            this.dataGridView1.Columns.AddRange(new DataGridViewColumn[] { this.Column1, this.Column2, this.Column3 });
            this.Column1.HeaderText = "启用";
            this.Column1.Width = 50;
            this.Column2.HeaderText = "类型";
            this.Column2.ReadOnly = true;
            this.Column3.HeaderText = "名称";
            this.Column3.ReadOnly = true;
            //
            // panel13: 选中处理项的参数
            //
            this.panel13.Location = new Point(5, 235);
            this.panel13.Size = new Size(370, 200);
            this.panel13.Controls.AddRange(new Control[] {
                this.panel12, this.qgaussImage1, this.mirror, this.Rotaimage, this.sobelpanl, this.labpacepane, this.panelforma,
                this.deeptograypanel, this.deeptorgbpanel, this.Zoomf, this.qmeanImage1, this.qcolortoRGB1, this.qmedianrect1,
                this.qgraydilation1, this.qgrayerosion1, this.qgrayOpenIm1, this.qgrayCloseIm1, this.qscaleImage1, this.qemphasize1,
                this.illumite1, this.qvarthreshold1 });
            foreach (Control control in this.panel13.Controls)
            {
                control.Dock = DockStyle.Fill;
                control.Visible = false;
            }
            //
            // panel12: 二值化
            //
            this.panel12.Controls.AddRange(new Control[] { Caption("最小阈值", 20), this.trackBar1, this.label6, Caption("最大阈值", 70), this.trackBar2, this.label5 });
            this.trackBar1.Maximum = 255;
            this.trackBar1.SetBounds(100, 15, 200, 45);
            this.label6.Text = "0";
            this.label6.Location = new Point(310, 20);
            this.trackBar2.Maximum = 255;
            this.trackBar2.Value = 128;
            this.trackBar2.SetBounds(100, 65, 200, 45);
            this.label5.Text = "128";
            this.label5.Location = new Point(310, 70);
            //
            // qgaussImage1: 高斯滤波
            //
            this.qgaussImage1.Controls.AddRange(new Control[] { Caption("尺寸", 20), this.trackBar3, this.label11 });
            this.trackBar3.Maximum = 11;
            this.trackBar3.Value = 5;
            this.trackBar3.SetBounds(100, 15, 200, 45);
            this.label11.Text = "5";
            this.label11.Location = new Point(310, 20);
            //
            // mirror: 图像镜像
            //
            this.mirror.Controls.AddRange(new Control[] { Caption("镜像方式", 20), this.cComboBox1 });
            this.cComboBox1.Items.AddRange(new object[] { "水平镜像", "垂直镜像", "对角镜像" });
            this.cComboBox1.SelectedIndex = 0;
            this.cComboBox1.SetBounds(100, 17, 150, 25);
            //
            // Rotaimage: 图像旋转
            //
            this.Rotaimage.Controls.AddRange(new Control[] { Caption("角度", 20), this.Rotephi, Caption("插值", 60), this.rotecom });
            this.Rotephi.MinValue = -360;
            this.Rotephi.MaxValue = 360;
            this.Rotephi.DecimalPlaces = 1;
            this.Rotephi.Value = 90;
            this.Rotephi.SetBounds(100, 17, 150, 25);
            this.rotecom.Items.AddRange(new object[] { "nearest_neighbor", "constant", "bilinear", "weighted" });
            this.rotecom.TextStr = "constant";
            this.rotecom.SetBounds(100, 57, 150, 25);
            //
            // sobelpanl: Sobel
            //
            this.sobelpanl.Controls.AddRange(new Control[] { Caption("类型", 20), this.sobeltype, Caption("尺寸", 60), this.sobelnum });
            this.sobeltype.Items.AddRange(new object[] { "sum_abs", "sum_sqrt", "thin_max_abs", "thin_sum_abs", "x", "y",
                "sum_abs_binomial", "sum_sqrt_binomial", "thin_max_abs_binomial", "thin_sum_abs_binomial", "x_binomial", "y_binomial" });
            this.sobeltype.TextStr = "sum_abs";
            this.sobeltype.SetBounds(100, 17, 180, 25);
            this.sobelnum.MinValue = 3;
            this.sobelnum.MaxValue = 13;
            this.sobelnum.Value = 3;
            this.sobelnum.SetBounds(100, 57, 150, 25);
            //
            // labpacepane: Laplace
            //
            this.labpacepane.Controls.AddRange(new Control[] { Caption("类型", 20), this.lapcetype, Caption("邻域", 60), this.lapacemark, Caption("尺寸", 100), this.labesize });
            this.lapcetype.Items.AddRange(new object[] { "absolute", "signed_clipped", "signed", "absolute_binomial", "signed_clipped_binomial", "signed_binomial" });
            this.lapcetype.TextStr = "absolute";
            this.lapcetype.SetBounds(100, 17, 180, 25);
            this.lapacemark.Items.AddRange(new object[] { "n_4", "n_8", "n_8_isotropic" });
            this.lapacemark.TextStr = "n_4";
            this.lapacemark.SetBounds(100, 57, 150, 25);
            this.labesize.MinValue = 3;
            this.labesize.MaxValue = 13;
            this.labesize.Value = 3;
            this.labesize.SetBounds(100, 97, 150, 25);
            //
            // panelforma: 修改图像尺寸
            //
            this.panelforma.Controls.AddRange(new Control[] { Caption("宽度", 20), this.cNumwidth, Caption("高度", 60), this.cNumheigh });
            this.cNumwidth.MinValue = 1;
            this.cNumwidth.MaxValue = 10000;
            this.cNumwidth.Value = 200;
            this.cNumwidth.SetBounds(100, 17, 150, 25);
            this.cNumheigh.MinValue = 1;
            this.cNumheigh.MaxValue = 10000;
            this.cNumheigh.Value = 300;
            this.cNumheigh.SetBounds(100, 57, 150, 25);
            //
            // deeptograypanel: 深度转灰度
            //
            this.deeptograypanel.Controls.AddRange(new Control[] { Caption("最小值", 20), this.dlowNumer, Caption("最大值", 60), this.dhightNumer });
            this.dlowNumer.MinValue = -65535;
            this.dlowNumer.MaxValue = 65535;
            this.dlowNumer.Value = -5;
            this.dlowNumer.SetBounds(100, 17, 150, 25);
            this.dhightNumer.MinValue = -65535;
            this.dhightNumer.MaxValue = 65535;
            this.dhightNumer.Value = 5;
            this.dhightNumer.SetBounds(100, 57, 150, 25);
            //
            // deeptorgbpanel: 深度转彩色
            //
            this.deeptorgbpanel.Controls.AddRange(new Control[] { Caption("最小值", 20), this.rgblowNumer, Caption("最大值", 60), this.rgbhightNumer });
            this.rgblowNumer.MinValue = -65535;
            this.rgblowNumer.MaxValue = 65535;
            this.rgblowNumer.Value = -5;
            this.rgblowNumer.SetBounds(100, 17, 150, 25);
            this.rgbhightNumer.MinValue = -65535;
            this.rgbhightNumer.MaxValue = 65535;
            this.rgbhightNumer.Value = 5;
            this.rgbhightNumer.SetBounds(100, 57, 150, 25);
            //
            // Zoomf: 深度图标定
            //
            this.Zoomf.Controls.AddRange(new Control[] { Caption("宽度比例", 20), this.cNumeriWidth, Caption("高度比例", 60), this.cNumeriheight });
            this.cNumeriWidth.MinValue = 0.01;
            this.cNumeriWidth.MaxValue = 100;
            this.cNumeriWidth.DecimalPlaces = 2;
            this.cNumeriWidth.Value = 1;
            this.cNumeriWidth.SetBounds(100, 17, 150, 25);
            this.cNumeriheight.MinValue = 0.01;
            this.cNumeriheight.MaxValue = 100;
            this.cNumeriheight.DecimalPlaces = 2;
            this.cNumeriheight.Value = 1;
            this.cNumeriheight.SetBounds(100, 57, 150, 25);
            //
            // groupBox1: 搜索区域
            //
            this.groupBox1.Text = "ROI";
            this.groupBox1.Location = new Point(5, 440);
            this.groupBox1.Size = new Size(370, 80);
            this.groupBox1.Controls.AddRange(new Control[] { this.radioButton1, this.radioButton2, this.radioButton3, this.radioButton4, this.cCheckBox1 });
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Text = "矩形";
            this.radioButton1.SetBounds(10, 20, 80, 24);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Text = "椭圆";
            this.radioButton2.SetBounds(90, 20, 80, 24);
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.Text = "圆形";
            this.radioButton3.SetBounds(170, 20, 80, 24);
            this.radioButton4.Name = "radioButton4";
            this.radioButton4.Text = "无";
            this.radioButton4.SetBounds(250, 20, 80, 24);
            this.cCheckBox1.Text = "使用ROI";
            this.cCheckBox1.SetBounds(10, 48, 120, 24);
            //
            // label1, linkControls1: 输入图像的链接
            //
            this.label1.Text = "输入图像";
            this.label1.Location = new Point(5, 533);
            this.linkControls1.SetBounds(80, 530, 295, 25);
            //
            // button4, button3
            //
            this.button4.Text = "执行";
            this.button4.Location = new Point(5, 570);
            this.button3.Text = "关闭";
            this.button3.Location = new Point(120, 570);
            //
            // UI_ImagePropre
            //
            this.Text = "图像预处理";
            this.ClientSize = new Size(1100, 620);
            this.Controls.Add(this.hWindow_Final1);
            this.Controls.Add(this.panel1);
            //
            // 事件：初值设好后再连接
            //
            this.二值化ToolStripMenuItem.Click += new System.EventHandler(this.二值化ToolStripMenuItem_Click);
            this.二值化ToolStripMenuItem1.Click += new System.EventHandler(this.二值化ToolStripMenuItem1_Click);
            this.均值二值化ToolStripMenuItem.Click += new System.EventHandler(this.均值二值化ToolStripMenuItem_Click);
            this.填充ToolStripMenuItem.Click += new System.EventHandler(this.填充ToolStripMenuItem_Click);
            this.彩色转灰ToolStripMenuItem.Click += new System.EventHandler(this.彩色转灰ToolStripMenuItem_Click);
            this.均值滤波ToolStripMenuItem.Click += new System.EventHandler(this.均值滤波ToolStripMenuItem_Click);
            this.中值滤波ToolStripMenuItem.Click += new System.EventHandler(this.中值滤波ToolStripMenuItem_Click);
            this.高斯滤波ToolStripMenuItem.Click += new System.EventHandler(this.高斯滤波ToolStripMenuItem_Click);
            this.膨胀ToolStripMenuItem.Click += new System.EventHandler(this.膨胀ToolStripMenuItem_Click);
            this.灰度膨胀ToolStripMenuItem.Click += new System.EventHandler(this.灰度膨胀ToolStripMenuItem_Click);
            this.灰度闭运算ToolStripMenuItem1.Click += new System.EventHandler(this.灰度闭运算ToolStripMenuItem1_Click);
            this.腐蚀ToolStripMenuItem.Click += new System.EventHandler(this.腐蚀ToolStripMenuItem_Click);
            this.灰度腐蚀ToolStripMenuItem.Click += new System.EventHandler(this.灰度腐蚀ToolStripMenuItem_Click);
            this.灰度开运算ToolStripMenuItem1.Click += new System.EventHandler(this.灰度开运算ToolStripMenuItem1_Click);
            this.亮度调整ToolStripMenuItem.Click += new System.EventHandler(this.亮度调整ToolStripMenuItem_Click);
            this.锐化ToolStripMenuItem.Click += new System.EventHandler(this.锐化ToolStripMenuItem_Click);
            this.对比度ToolStripMenuItem.Click += new System.EventHandler(this.对比度ToolStripMenuItem_Click);
            this.反色ToolStripMenuItem.Click += new System.EventHandler(this.反色ToolStripMenuItem_Click);
            this.图像镜像ToolStripMenuItem.Click += new System.EventHandler(this.图像镜像ToolStripMenuItem_Click);
            this.图像旋转ToolStripMenuItem.Click += new System.EventHandler(this.图像旋转ToolStripMenuItem_Click);
            this.sobelToolStripMenuItem.Click += new System.EventHandler(this.sobelToolStripMenuItem_Click);
            this.laplaceToolStripMenuItem.Click += new System.EventHandler(this.laplaceToolStripMenuItem_Click);
            this.修改图像尺寸ToolStripMenuItem.Click += new System.EventHandler(this.修改图像尺寸ToolStripMenuItem_Click);
            this.深度转灰度ToolStripMenuItem.Click += new System.EventHandler(this.深度转灰度ToolStripMenuItem_Click);
            this.深度转彩色ToolStripMenuItem.Click += new System.EventHandler(this.深度转彩色ToolStripMenuItem_Click);
            this.深度图标定ToolStripMenuItem.Click += new System.EventHandler(this.深度图标定ToolStripMenuItem_Click);
            this.toolStripButton1.MouseLeave += new System.EventHandler(this.toolStripButton1_MouseLeave);
            this.toolStripButton1.MouseEnter += new System.EventHandler(this.toolStripButton1_MouseEnter);
            this.dataGridView1.CellClick += new DataGridViewCellEventHandler(this.dataGridView1_CellClick);
            this.trackBar1.ValueChanged += new System.EventHandler(this.trackBar1_ValueChanged);
            this.trackBar2.ValueChanged += new System.EventHandler(this.trackBar2_ValueChanged);
            this.label6.TextChanged += new System.EventHandler(this.label6_TextChanged);
            this.label5.TextChanged += new System.EventHandler(this.label5_TextChanged);
            this.trackBar3.Scroll += new System.EventHandler(this.trackBar3_Scroll);
            this.cComboBox1.SelectedIndexChanged += this.cComboBox1_SelectedIndexChanged;
            this.Rotephi.ValueChanged += this.Rotephi_ValueChanged;
            this.rotecom.SelectedIndexChanged += this.rotecom_SelectedIndexChanged;
            this.sobeltype.SelectedIndexChanged += this.sobeltype_SelectedIndexChanged;
            this.sobelnum.ValueChanged += this.sobelnum_ValueChanged;
            this.lapcetype.SelectedIndexChanged += this.lapcetype_SelectedIndexChanged;
            this.lapacemark.SelectedIndexChanged += this.lapacemark_SelectedIndexChanged;
            this.labesize.ValueChanged += this.labesize_ValueChanged;
            this.cNumwidth.ValueChanged += this.cNumwidth_ValueChanged;
            this.cNumheigh.ValueChanged += this.cNumheigh_ValueChanged;
            this.dlowNumer.ValueChanged += this.dlowNumer_ValueChanged;
            this.dhightNumer.ValueChanged += this.dhightNumer_ValueChanged;
            this.rgblowNumer.ValueChanged += this.rgblowNumer_ValueChanged;
            this.rgbhightNumer.ValueChanged += this.rgbhightNumer_ValueChanged;
            this.cNumeriWidth.ValueChanged += this.cNumeriWidth_ValueChanged;
            this.cNumeriheight.ValueChanged += this.cNumeriheight_ValueChanged;
            this.qmeanImage1.SelectedIndexChanged += this.qmeanImage1_SelectedIndexChanged;
            this.qmeanImage1.nSelectedIndexChanged += this.qmeanImage1_nSelectedIndexChanged;
            this.qcolortoRGB1.SelectedIndexChanged += this.qcolortoRGB1_SelectedIndexChanged;
            this.qcolortoRGB1.NSelectedIndexChanged += this.qcolortoRGB1_NSelectedIndexChanged;
            this.qmedianrect1.SelectedIndexChanged += this.qmedianrect1_SelectedIndexChanged;
            this.qgraydilation1.SelectedIndexChanged += this.qgraydilation1_SelectedIndexChanged;
            this.qgrayerosion1.SelectedIndexChanged += this.qgrayerosion1_SelectedIndexChanged;
            this.qgrayOpenIm1.SelectedIndexChanged += this.qgrayOpenIm1_SelectedIndexChanged;
            this.qgrayCloseIm1.SelectedIndexChanged += this.qgrayCloseIm1_SelectedIndexChanged;
            this.qscaleImage1.SelectedIndexChanged += this.qscaleImage1_SelectedIndexChanged;
            this.qemphasize1.SelectedIndexChanged += this.qemphasize1_SelectedIndexChanged;
            this.illumite1.SelectedIndexChanged += this.illumite1_SelectedIndexChanged;
            this.qvarthreshold1.SelectedIndexChanged += this.qvarthreshold1_SelectedIndexChanged;
            this.radioButton1.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
            this.radioButton2.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
            this.radioButton3.CheckedChanged += new System.EventHandler(this.radioButton3_CheckedChanged);
            this.radioButton4.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
            this.cCheckBox1.CheckChanged += this.cCheckBox1_CheckChanged;
            this.linkControls1.LinkChanged += new System.EventHandler(this.linkControls1_LinkChanged);
            this.button4.Click += new System.EventHandler(this.button4_Click);
            this.button3.Click += new System.EventHandler(this.button3_Click);
            this.Load += new System.EventHandler(this.UI_ImagePropre_Load);
            this.FormClosed += new FormClosedEventHandler(this.UI_ImagePropre_FormClosed);
        }

        private static Label Caption(string text, int top)
        {
            return new Label { Text = text, Location = new Point(10, top), AutoSize = true };
        }

        internal HWindow_Final hWindow_Final1;
        private Panel panel1;
        private ToolStrip toolStrip1;
        private ToolStripDropDownButton toolStripDropDownButton1;
        internal ToolStripMenuItem 二值化ToolStripMenuItem;
        internal ToolStripMenuItem 二值化ToolStripMenuItem1;
        internal ToolStripMenuItem 均值二值化ToolStripMenuItem;
        internal ToolStripMenuItem 填充ToolStripMenuItem;
        internal ToolStripMenuItem 彩色转灰ToolStripMenuItem;
        internal ToolStripMenuItem 均值滤波ToolStripMenuItem;
        internal ToolStripMenuItem 中值滤波ToolStripMenuItem;
        internal ToolStripMenuItem 高斯滤波ToolStripMenuItem;
        internal ToolStripMenuItem 膨胀ToolStripMenuItem;
        internal ToolStripMenuItem 灰度膨胀ToolStripMenuItem;
        internal ToolStripMenuItem 灰度闭运算ToolStripMenuItem1;
        internal ToolStripMenuItem 腐蚀ToolStripMenuItem;
        internal ToolStripMenuItem 灰度腐蚀ToolStripMenuItem;
        internal ToolStripMenuItem 灰度开运算ToolStripMenuItem1;
        internal ToolStripMenuItem 亮度调整ToolStripMenuItem;
        internal ToolStripMenuItem 锐化ToolStripMenuItem;
        internal ToolStripMenuItem 对比度ToolStripMenuItem;
        internal ToolStripMenuItem 反色ToolStripMenuItem;
        internal ToolStripMenuItem 图像镜像ToolStripMenuItem;
        internal ToolStripMenuItem 图像旋转ToolStripMenuItem;
        internal ToolStripMenuItem sobelToolStripMenuItem;
        internal ToolStripMenuItem laplaceToolStripMenuItem;
        internal ToolStripMenuItem 修改图像尺寸ToolStripMenuItem;
        internal ToolStripMenuItem 深度转灰度ToolStripMenuItem;
        internal ToolStripMenuItem 深度转彩色ToolStripMenuItem;
        internal ToolStripMenuItem 深度图标定ToolStripMenuItem;
        internal ToolStripButton toolStripButton1;
        internal DataGridView dataGridView1;
        private DataGridViewCheckBoxColumn Column1;
        private DataGridViewTextBoxColumn Column2;
        private DataGridViewTextBoxColumn Column3;
        internal Panel panel13;
        internal Panel panel12;
        internal TrackBar trackBar1;
        internal TrackBar trackBar2;
        internal Label label6;
        internal Label label5;
        internal Panel qgaussImage1;
        internal TrackBar trackBar3;
        internal Label label11;
        internal Panel mirror;
        internal cComboBox cComboBox1;
        internal Panel Rotaimage;
        internal cNumericUpDown Rotephi;
        internal cComboBox rotecom;
        internal Panel sobelpanl;
        internal cComboBox sobeltype;
        internal cNumericUpDown sobelnum;
        internal Panel labpacepane;
        internal cComboBox lapcetype;
        internal cComboBox lapacemark;
        internal cNumericUpDown labesize;
        internal Panel panelforma;
        internal cNumericUpDown cNumwidth;
        internal cNumericUpDown cNumheigh;
        internal Panel deeptograypanel;
        internal cNumericUpDown dlowNumer;
        internal cNumericUpDown dhightNumer;
        internal Panel deeptorgbpanel;
        internal cNumericUpDown rgblowNumer;
        internal cNumericUpDown rgbhightNumer;
        internal Panel Zoomf;
        internal cNumericUpDown cNumeriWidth;
        internal cNumericUpDown cNumeriheight;
        internal QMeanImage qmeanImage1;
        internal QColortoRGB qcolortoRGB1;
        internal QRectMask qmedianrect1;
        internal QRectMask qgraydilation1;
        internal QRectMask qgrayerosion1;
        internal QRectMask qgrayOpenIm1;
        internal QRectMask qgrayCloseIm1;
        internal QScaleImage qscaleImage1;
        internal QEmphasize qemphasize1;
        internal QEmphasize illumite1;
        internal QVarthreshold qvarthreshold1;
        private GroupBox groupBox1;
        internal RadioButton radioButton1;
        internal RadioButton radioButton2;
        internal RadioButton radioButton3;
        internal RadioButton radioButton4;
        internal cCheckBox cCheckBox1;
        private Label label1;
        internal LinkControls linkControls1;
        internal Button button4;
        internal Button button3;
    }
}
