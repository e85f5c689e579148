// Stand-in for the platform's form base and its controls, written for this project: thin wrappers
// of the WinForms controls with the members and events the tool's window uses.
using QT.VisionWindow;
using System;
using System.Windows.Forms;

namespace ZalbetoControl
{
    public class UI_Base : Form
    {
        public ToolBase ModuleObjBase;
    }

    public class cNumericUpDown : UserControl
    {
        private readonly NumericUpDown num = new NumericUpDown { Dock = DockStyle.Fill };
        public event Action<double> ValueChanged;

        public cNumericUpDown()
        {
            Controls.Add(num);
            Height = num.Height;
            num.ValueChanged += (s, e) => ValueChanged?.Invoke(Value);
        }

        public double Value
        {
            get { return (double)num.Value; }
            set { num.Value = (decimal)value; }
        }

        public double MaxValue
        {
            get { return (double)num.Maximum; }
            set { num.Maximum = (decimal)value; }
        }

        public double MinValue
        {
            get { return (double)num.Minimum; }
            set { num.Minimum = (decimal)value; }
        }

        public int DecimalPlaces
        {
            get { return num.DecimalPlaces; }
            set { num.DecimalPlaces = value; num.Increment = (decimal)Math.Pow(10, -value); }
        }
    }

    public class cComboBox : UserControl
    {
        private readonly ComboBox box = new ComboBox { Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList };
        public event Action SelectedIndexChanged;

        public cComboBox()
        {
            Controls.Add(box);
            Height = box.Height;
            box.SelectedIndexChanged += (s, e) => SelectedIndexChanged?.Invoke();
        }

        public ComboBox.ObjectCollection Items
        {
            get { return box.Items; }
        }

        public int SelectedIndex
        {
            get { return box.SelectedIndex; }
            set { box.SelectedIndex = value; }
        }

        public string TextStr
        {
            get { return box.SelectedItem?.ToString(); }
            set { box.SelectedIndex = box.Items.IndexOf(value); }
        }
    }

    public class cCheckBox : CheckBox
    {
        public event Action<bool> CheckChanged;

        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            CheckChanged?.Invoke(Checked);
        }
    }

    /// <summary>
    /// 链接框：输入流程输出的链接名，离开输入框（验证）时提交
    /// </summary>
    public class LinkControls : TextBox
    {
        public DataType DataType = DataType.HObject;
        public event EventHandler LinkChanged;

        protected override void OnValidated(EventArgs e)
        {
            base.OnValidated(e);
            LinkChanged?.Invoke(this, e);
        }
    }
}
