/*
 * Creates the job and its image output, selects its node in the shared job tree, and only then
 * opens the preprocessing window as the main form.
 */
using HalconDotNet;
using QT.VisionWindow;
using System;
using System.Windows.Forms;
using ZenviNo;

/// <summary>
/// 启动：做平台的那一部分——把命令行给出的图片作为流程的采集输出，选中该流程，打开图像预处理的设置窗口
/// </summary>
static class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        Cthread job = new Cthread("流程1");
        // Needs a file path argument; without one, args[0] throws IndexOutOfRangeException before
        // any window opens.
        job.AddOutPut("图像采集.图像", new HImage(args[0]));
        UI_Tool.M_instance.jobView.SelectedNode = UI_Tool.M_instance.jobView.Nodes.Add(job.jobName);
        UI_ImagePropre window = new UI_ImagePropre();
        window.ModuleObjBase = new ImagePropre();
        Application.Run(window);
    }
}
