/*
 * Builds small parameter panels for image filters, each a vertical stack of labelled numeric or
 * combo controls laid out by the shared AddRow helper in QParamPanel. Each subclass wires its
 * controls' change events to an event of its own. It exposes the current values as properties,
 * read-only except in QMeanImage, and casts numeric values to int where a whole number is wanted.
 * Most panels report every change through the base SelectedIndexChanged; QMeanImage and
 * QColortoRGB split changes across two events, so a listener must subscribe to both to see them
 * all.
 */
using System;
using System.Windows.Forms;
using ZalbetoControl;

namespace QComponent
{
    /// <summary>
    /// 参数面板基类：一列带标签的参数控件，值改变时触发 SelectedIndexChanged
    /// </summary>
    public class QParamPanel : UserControl
    {
        public event Action SelectedIndexChanged;
        /// <summary>
        /// Y position of the next row. It starts at 10 and grows by 32 with each AddRow call, so
        /// rows sit at 10, 42, 74 and so on, in the order the subclass adds them.
        /// </summary>
        private int top = 10;

        protected void OnSelectedIndexChanged()
        {
            SelectedIndexChanged?.Invoke();
        }

        /// <summary>
        /// Places a 90-pixel label at x 10, 3 pixels lower so its text lines up with the control,
        /// and the control at x 100, 150 pixels wide. It returns the same control so the subclass
        /// can keep a typed reference to it.
        /// </summary>
        protected T AddRow<T>(string text, T control) where T : Control
        {
            Controls.Add(new Label { Text = text, Left = 10, Top = top + 3, Width = 90 });
            control.Left = 100;
            control.Top = top;
            control.Width = 150;
            Controls.Add(control);
            top += 32;
            return control;
        }

        protected cNumericUpDown AddNum(string text, double min, double max, double value, int decimals = 0)
        {
            // decimals defaults to 0, for parameters that take whole numbers.
            return AddRow(text, new cNumericUpDown { MaxValue = max, MinValue = min, DecimalPlaces = decimals, Value = value });
        }
    }

    /// <summary>
    /// 均值滤波参数：宽度改变触发 nSelectedIndexChanged，高度改变触发 SelectedIndexChanged
    /// </summary>
    public class QMeanImage : QParamPanel
    {
        public cNumericUpDown cNumericUpDown1, cNumericUpDown2;
        public event Action nSelectedIndexChanged;

        public QMeanImage()
        {
            cNumericUpDown1 = AddNum("宽度", 1, 501, 5);
            cNumericUpDown2 = AddNum("高度", 1, 501, 5);
            // Width and height raise different events: a listener to SelectedIndexChanged alone
            // hears only height changes, while width changes go to nSelectedIndexChanged.
            cNumericUpDown1.ValueChanged += v => nSelectedIndexChanged?.Invoke();
            cNumericUpDown2.ValueChanged += v => OnSelectedIndexChanged();
        }

        public int Wite
        {
            // The cast truncates toward zero, so 4.9 gives 4; with no decimal places set, the
            // value is whole anyway.
            get { return (int)cNumericUpDown1.Value; }
            set { cNumericUpDown1.Value = value; }
        }

        public int Heigh
        {
            get { return (int)cNumericUpDown2.Value; }
            set { cNumericUpDown2.Value = value; }
        }
    }

    /// <summary>
    /// 彩色转灰参数：转换方式改变触发 SelectedIndexChanged，通道改变触发 NSelectedIndexChanged；
    /// 通道即转换方式名中的各字母（通用转换比例无通道）
    /// </summary>
    public class QColortoRGB : QParamPanel
    {
        public cComboBox cComboBox1, cComboBox2;
        public event Action NSelectedIndexChanged;

        public QColortoRGB()
        {
            cComboBox1 = AddRow("转换方式", new cComboBox());
            cComboBox2 = AddRow("通道", new cComboBox());
            cComboBox1.Items.AddRange(new object[] { "通用转换比例", "RGB", "HSV", "hsi", "yuv" });
            // This is set before the handler below is attached, so the handler does not run for
            // the default and the channel list starts empty.
            cComboBox1.SelectedIndex = 0;
            cComboBox1.SelectedIndexChanged += () =>
            {
                cComboBox2.Items.Clear();
                // Index 0, the general ratio mode, yields no channels. Any other mode lists each
                // letter of its text, so RGB gives R, G, B and hsi gives h, s, i.
                string channels = cComboBox1.SelectedIndex > 0 ? cComboBox1.TextStr : "";
                foreach (char channel in channels)
                    cComboBox2.Items.Add(channel.ToString());
                // Fires only after the channel list has been rebuilt for the new mode.
                OnSelectedIndexChanged();
            };
            cComboBox2.SelectedIndexChanged += () =>
            {
                // Only an actual selection (index 0 or more) is passed on; an index of -1, meaning
                // nothing is chosen, raises nothing.
                if (cComboBox2.SelectedIndex >= 0)
                    NSelectedIndexChanged?.Invoke();
            };
        }

        public string Colortranl
        {
            get { return cComboBox1.TextStr; }
        }

        public string Colortrannum
        {
            // Text of the channel combo, i.e. the single letter chosen from the mode name.
            get { return cComboBox2.TextStr; }
        }
    }

    /// <summary>
    /// 矩形掩膜参数（中值滤波、灰度膨胀、腐蚀、开运算、闭运算）
    /// </summary>
    public class QRectMask : QParamPanel
    {
        public cNumericUpDown cNumericUpDown1, cNumericUpDown2;

        public QRectMask()
        {
            cNumericUpDown1 = AddNum("宽度", 1, 501, 5);
            cNumericUpDown2 = AddNum("高度", 1, 501, 5);
            cNumericUpDown1.ValueChanged += v => OnSelectedIndexChanged();
            cNumericUpDown2.ValueChanged += v => OnSelectedIndexChanged();
        }

        public int With
        {
            get { return (int)cNumericUpDown1.Value; }
        }

        public int Heigh
        {
            get { return (int)cNumericUpDown2.Value; }
        }

        /// <summary>
        /// Gives the same value as Heigh, read from the second spinner.
        /// </summary>
        public int Height1
        {
            get { return Heigh; }
        }
    }

    /// <summary>
    /// 亮度调整参数
    /// </summary>
    public class QScaleImage : QParamPanel
    {
        public cNumericUpDown cNumericUpDown1, cNumericUpDown2;

        public QScaleImage()
        {
            // The scale factor runs from -100 to 100 with three decimals, starting at 0.1. The
            // gain runs from -255 to 255 in whole steps.
            cNumericUpDown1 = AddNum("比例", -100, 100, 0.1, 3);
            cNumericUpDown2 = AddNum("增益", -255, 255, 0);
            cNumericUpDown1.ValueChanged += v => OnSelectedIndexChanged();
            cNumericUpDown2.ValueChanged += v => OnSelectedIndexChanged();
        }

        public double Mult
        {
            get { return cNumericUpDown1.Value; }
        }

        public int Add
        {
            // Truncated toward zero, while Mult keeps its fraction.
            get { return (int)cNumericUpDown2.Value; }
        }
    }

    /// <summary>
    /// 掩膜与因子参数（锐化、对比度）
    /// </summary>
    public class QEmphasize : QParamPanel
    {
        public cNumericUpDown cNumericUpDown1, cNumericUpDown2, cNumericUpDown3;

        public QEmphasize()
        {
            // Unlike the other panels, height comes first here and width second, so
            // cNumericUpDown1 holds the height.
            cNumericUpDown1 = AddNum("高度", 1, 501, 5);
            cNumericUpDown2 = AddNum("宽度", 1, 501, 5);
            // The factor runs from 0 to 20 with two decimal places, starting at 0.3.
            cNumericUpDown3 = AddNum("因子", 0, 20, 0.3, 2);
            cNumericUpDown1.ValueChanged += v => OnSelectedIndexChanged();
            cNumericUpDown2.ValueChanged += v => OnSelectedIndexChanged();
            cNumericUpDown3.ValueChanged += v => OnSelectedIndexChanged();
        }

        public int Heigh
        {
            get { return (int)cNumericUpDown1.Value; }
        }

        public int With
        {
            get { return (int)cNumericUpDown2.Value; }
        }

        public double factor
        {
            get { return cNumericUpDown3.Value; }
        }
    }

    /// <summary>
    /// 均值二值化参数
    /// </summary>
    public class QVarthreshold : QParamPanel
    {
        public cNumericUpDown cNumericUpDown1, cNumericUpDown2, cNumericUpDown3;
        public cComboBox cComboBox1;

        public QVarthreshold()
        {
            // Defaults are a 15 x 15 window and an absolute threshold of 2.
            cNumericUpDown1 = AddNum("宽度", 1, 501, 15);
            cNumericUpDown2 = AddNum("高度", 1, 501, 15);
            cNumericUpDown3 = AddNum("绝对阈值", 0, 255, 2);
            cComboBox1 = AddRow("亮暗", new cComboBox());
            // These four strings are the only LightDark values HImage.VarThreshold accepts; any
            // other text makes it throw a HalconException.
            cComboBox1.Items.AddRange(new object[] { "dark", "light", "equal", "not_equal" });
            cComboBox1.SelectedIndex = 0;
            cNumericUpDown1.ValueChanged += v => OnSelectedIndexChanged();
            cNumericUpDown2.ValueChanged += v => OnSelectedIndexChanged();
            cNumericUpDown3.ValueChanged += v => OnSelectedIndexChanged();
            // The combo's event takes no arguments, so the base method is attached directly. The
            // spinners' ValueChanged passes a value, which the lambdas drop.
            cComboBox1.SelectedIndexChanged += OnSelectedIndexChanged;
        }

        public int With
        {
            get { return (int)cNumericUpDown1.Value; }
        }

        public int Heigh
        {
            get { return (int)cNumericUpDown2.Value; }
        }

        public int absThreshold
        {
            get { return (int)cNumericUpDown3.Value; }
        }

        public string lightDark
        {
            get { return cComboBox1.TextStr; }
        }
    }
}
