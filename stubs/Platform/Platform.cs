// Stand-in for the machine-vision platform that hosts the tool (its module base, jobs, job tree and
// output window), written for this project: only what the tool and its start call.
using HalconDotNet;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace QT.VisionWindow
{
    public enum DataType { HObject, Bool }

    public enum RegionType { 未知, 矩形, 圆形, 椭圆 }

    /// <summary>
    /// 模块基类：属于创建时在流程树中选中的流程，输出以“模块显示名.输出名”发布到流程
    /// </summary>
    [Serializable]
    public abstract class ToolBase
    {
        private readonly string jobName;
        public bool Runtool;

        protected ToolBase()
        {
            jobName = UI_Tool.M_instance.jobView.SelectedNode.Text;
        }

        public abstract bool ExeModule();

        public Cthread GetJoeName()
        {
            return Cthread.FindJobByName(jobName);
        }

        private string Prefix
        {
            get { return TypeDescriptor.GetAttributes(this).OfType<DisplayNameAttribute>().First().DisplayName + "."; }
        }

        public void DelectOutput()
        {
            GetJoeName().RemoveOutputs(Prefix);
        }

        public void AddOutPutParam(string name, string type, object value)
        {
            GetJoeName().AddOutPut(Prefix + name, value);
        }
    }

    /// <summary>
    /// 流程：按链接名保存各模块的输出
    /// </summary>
    public class Cthread
    {
        private static readonly Dictionary<string, Cthread> jobs = new Dictionary<string, Cthread>();
        private readonly Dictionary<string, object> outputs = new Dictionary<string, object>();
        public string jobName;

        public Cthread(string jobName)
        {
            this.jobName = jobName;
            jobs[jobName] = this;
        }

        public static Cthread FindJobByName(string name)
        {
            return jobs.TryGetValue(name, out Cthread job) ? job : null;
        }

        public string GetoneImage()
        {
            return outputs.FirstOrDefault(o => o.Value is HImage).Key;
        }

        public object GeOutPutParamByName(string link, DataType type)
        {
            return outputs.TryGetValue(link, out object value) ? value : null;
        }

        public void AddOutPut(string link, object value)
        {
            outputs[link] = value;
        }

        internal void RemoveOutputs(string prefix)
        {
            foreach (string link in outputs.Keys.Where(k => k.StartsWith(prefix)).ToList())
                outputs.Remove(link);
        }
    }

    public class UI_Tool
    {
        public static UI_Tool M_instance = new UI_Tool();
        public TreeView jobView = new TreeView();
    }

    public class UI_Out
    {
        public static UI_Out M_instance = new UI_Out();

        public void Output(string msg, Color color)
        {
            Console.WriteLine(msg);
        }

        public void OutputMsg(string msg, Color color)
        {
            Console.WriteLine(msg);
        }
    }
}

namespace QT.ViewWindow.Halcon
{
    public enum Format { raw, gary }

    [Serializable]
    public class HImageEX : HImage
    {
        public Format Format;

        public HImageEX()
        {
        }

        private HImageEX(HImage image) : base(image)
        {
        }

        public static HImageEX Instance(HImage image)
        {
            return new HImageEX(image);
        }
    }
}

/// <summary>
/// 平台日志：打印到控制台
/// </summary>
public static class Log
{
    public static void SaveLog(string what, string value)
    {
        Console.WriteLine(what + ": " + value);
    }

    public static void SaveLog(string what, string oldValue, string newValue)
    {
        Console.WriteLine(what + ": " + oldValue + " -> " + newValue);
    }

    public static void SaveError(Exception e)
    {
        Console.WriteLine(e);
    }
}
