/*
 * Pre-processing tool step that loads an image from its job thread by a link name, optionally
 * crops it to a drawn search region, runs it through an ordered list of configured operations, and
 * publishes the result as an HImageEX with a run-status flag. The constructor and GetImage resolve
 * the input through Linkstring and the owning Cthread. DrawSearchRegion and LoadFrom keep
 * L_regions, searchRegionType, CheckRoi and the settings grid of the UI_ImagePropre singleton in
 * step, and ExeModule reads that shared state on every run. Depth images can be mapped to byte
 * gray through scale_image_range or to false color through DeepValueImage and the GenMyLut table.
 */
using HalconDotNet;
using QT.ViewWindow.Halcon;
using QT.VisionWindow;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Windows.Forms;
using ViewWindow;
using ViewWindow.Model;

namespace ZenviNo
{
    /// <summary>
    /// The class is serializable with its configuration fields, while fields marked NonSerialized
    /// are left out and rebuilt in OnDeSerializingMethod or lazily in GetImage.
    /// </summary>
    [Serializable]
    [Category("模块列表")]
    [DisplayName("预先处理")]
    public class ImagePropre : ToolBase
    {
        /// <summary>
        /// 输入图像对象
        /// </summary>
        [NonSerialized]
        internal HImage inputImage = null;
        /// <summary>
        /// 输出图像对象
        /// </summary>
        [NonSerialized]
        internal HImage outputTemp = null;
        /// <summary>
        /// Wrapper published as the "图像" output; replaced on each run that reaches the end of
        /// ExeModule, with a Format set from the final pixel type.
        /// </summary>
        [NonSerialized]
        internal HImageEX outputHImageEX = null;

        /// <summary>
        /// 图像处理项列表
        /// </summary>
        internal List<ItemType> L_item = new List<ItemType>();

        internal Binary binary;                   //二值化
        internal ColorTran colorTran;             //彩色转灰色
        internal MeanImage meanImage;             //均值滤波
        internal Medianrect medianrect;           //中值滤波
        internal GaussImage gaussImage;           //高斯滤波
        internal Graydilation graydimage;         //灰度膨胀
        internal GrayErosion grayErosion;         //灰度腐蚀
        internal GrayOpenIm OpenImgray;           //灰度开运算
        internal GrayCloseIm grayCloseIm;         //灰度闭运算
        internal ScaleImage scaleImage;           //亮度调整
        internal Emphasize emphasize;             //锐化
        internal Varthreshold varthreshold;       //均值二值化
        internal internerimage inver;             //反色
        internal Mirrorimage mirrorimage;         //镜像
        internal Rotate rotate;                   //旋转
        internal Illnuma illnuma;                 //照度归一化
        internal Sobelt sobel;                    //Sobel算子
        internal Laplace label;                   //拉普拉斯算子
        internal Changeforma forma;               //修改图像尺寸
        internal Deeptogray deeptogray;                //深度转灰度
        internal DeeptoRGB deeptorgb;               //深度转彩色
        internal ScaleWH ScaleWh;                //深度标定
        /// <summary>
        /// Default conversion-mode text; the same label selects Rgb1ToGray in the color switch of
        /// ExeModule.
        /// </summary>
        internal string Colortranl = "通用转换比例";
        internal string Colortrannum = string.Empty;

        /// <summary>
        /// Holds the intermediate result of the depth-to-gray step and is reused across runs, being
        /// disposed before each reuse.
        /// </summary>
        [NonSerialized]
        HObject hObjectImage = new HObject();
        /// <summary>
        /// Name of the job output to read as input; while it is null, GetImage keeps whatever
        /// inputImage already holds.
        /// </summary>
        internal string Linkstring = null;

        /// <summary>
        /// Cropping to the ROI happens only when this flag is set and searchRegionType is not 未知.
        /// </summary>
        internal bool CheckRoi = false;

        /// <summary>
        /// 搜索区域类型
        /// </summary>
        internal RegionType searchRegionType = RegionType.未知;
        /// <summary>
        /// 搜索区域ROI集合
        /// </summary>
        internal List<ViewWindow.Model.ROI> L_regions = new List<ViewWindow.Model.ROI>();

        /// <summary>
        /// 初始化对象
        /// </summary>
        public ImagePropre() : base()
        {
            // Gives the UI the same list instance as L_regions, so both refer to one ROI
            // collection until either field is reassigned.
            UI_ImagePropre.Instance.regions = L_regions;
            // Requires a node to be selected in jobView, since its Text is read directly;
            // Linkstring must be set here before GetImage below reads it.
            Linkstring = Cthread.FindJobByName(UI_Tool.M_instance.jobView.SelectedNode.Text).GetoneImage();
            UI_ImagePropre.Instance.linkControls1.Text = this.Linkstring;
            GetImage();
        }

        /// <summary>
        /// Linear search by itemName that returns the first match, so with duplicate names later
        /// items are never returned; null when nothing matches.
        /// </summary>
        internal ItemType FindItemByName(string itemName)
        {
            for (int i = 0; i < L_item.Count; i++)
            {
                if (L_item[i].itemName == itemName)
                    return L_item[i];
            }
            return null;
        }

        private HObject _searchRegion;
        /// <summary>
        /// 搜索区域
        /// </summary>
        internal HObject SearchRegion
        {
            get
            {
                // Each read rebuilds the region from the first ROI, so a value assigned through
                // the setter is returned only while L_regions is null or empty; ROIs beyond index
                // 0 are ignored.
                if (L_regions != null && L_regions.Count > 0) _searchRegion = L_regions[0].getRegion();
                return _searchRegion;
            }
            set
            {
                _searchRegion = value;
            }
        }

        /// <summary>
        /// Owning job thread, looked up lazily in GetImage; not serialized, so after loading it
        /// stays null until the first GetImage call finds it again.
        /// </summary>
        [NonSerialized]
        private Cthread unitCell;
        public void GetImage()
        {
            try
            {
                if (unitCell == null)
                {
                    unitCell = GetJoeName();
                }

                // With no link name, inputImage keeps whatever the previous call or
                // deserialization left in it.
                if (Linkstring != null)
                {
                    // The link control's DataType goes with the name into the lookup; the explicit
                    // cast to HImage throws InvalidCastException for any non-null value of another
                    // type, which the catch below turns into inputImage = null.
                    DataType type = UI_ImagePropre.Instance.linkControls1.DataType;
                    inputImage = (HImage)unitCell.GeOutPutParamByName(this.Linkstring, type);
                    
                }
                if (inputImage != null)
                {
                    // Drawing happens only when the settings form is visible and the job selected
                    // in the tree is this tool's own job, so runs of other jobs do not repaint
                    // this form.
                    if (UI_ImagePropre.Instance.Visible)
                    {
                        if (unitCell.jobName == Cthread.FindJobByName(UI_Tool.M_instance.jobView.SelectedNode.Text).jobName)
                        {
                            UI_ImagePropre.Instance.hWindow_Final1.HobjectToHimage(this.inputImage);
                        }
                    }
                }

            }
            catch
            {
                // Clearing the input makes ExeModule report missing input rather than process an
                // image from an earlier call.
                inputImage = null;
                UI_Out.M_instance.Output("获取对象失败", System.Drawing.Color.Red);
            }

        }

        /// <summary>
        /// 保存点击ROI区域
        /// </summary>
        /// <param name="sender"></param>
        internal void DrawSearchRegion(object sender)
        {
            try
            {
                // Guards against a null list so that Clear and the ref calls below have a target.
                if (L_regions == null) L_regions = new List<ViewWindow.Model.ROI>();
                // The current input is shown first so the new ROI is drawn over it; DrawModel is
                // raised for the duration and lowered at the end.
                UI_ImagePropre.Instance.hWindow_Final1.HobjectToHimage(inputImage);
                UI_ImagePropre.Instance.hWindow_Final1.DrawModel = true;
                // The sender must be a RadioButton; its Name decides the shape, and both the
                // designer names radioButton1 to radioButton3 and the shape names are accepted as
                // aliases.
                string name = ((RadioButton)sender).Name;
                switch (name)
                {
                    case "Rectangle1":
                    case "radioButton1":
                        // Choosing the shape that is already active only redisplays the existing
                        // ROI and keeps its current geometry; switching shapes discards it and
                        // creates a shape with fixed default coordinates.
                        if (this.searchRegionType == RegionType.矩形)
                        {
                            UI_ImagePropre.Instance.hWindow_Final1.viewWindow.displayROI(this.L_regions);
                            break;
                        }

                        this.L_regions.Clear();
                        // genRect1 receives L_regions by ref, so it may add to the list or replace
                        // the list instance.
                        UI_ImagePropre.Instance.hWindow_Final1.viewWindow.genRect1(200, 200, 600, 800, ref L_regions);
                        this.searchRegionType = RegionType.矩形;
                        break;
                    case "Ellipse":
                    case "radioButton2":
                        if (this.searchRegionType == RegionType.椭圆)
                        {
                            UI_ImagePropre.Instance.hWindow_Final1.viewWindow.displayROI(this.L_regions);
                            break;
                        }
                        this.L_regions.Clear();
                        UI_ImagePropre.Instance.hWindow_Final1.viewWindow.genEllipse(200, 200, 0, 200, 100, ref L_regions);
                        this.searchRegionType = RegionType.椭圆;
                        break;

                    case "radioButton3":
                    case "Circle":
                        if(this.searchRegionType == RegionType.圆形)
                        {
                            UI_ImagePropre.Instance.hWindow_Final1.viewWindow.displayROI(this.L_regions);
                            break;
                        }
                        this.L_regions.Clear();
                        UI_ImagePropre.Instance.hWindow_Final1.viewWindow.genCircle(400,500,200,ref L_regions);
                        this.searchRegionType = RegionType.圆形;
                        break;
                    // Any other button, such as radioButton4, clears the ROI list and marks the
                    // type unknown, which makes ExeModule skip cropping.
                    default:
                        this.L_regions.Clear();
                        this.searchRegionType = RegionType.未知;
                        break;
                }
                // Reassigned because the ref calls above can replace the list instance, which
                // would otherwise leave the UI holding the old one.
                UI_ImagePropre.Instance.regions = this.L_regions;
                UI_ImagePropre.Instance.hWindow_Final1.DrawModel = false;
            }
            catch (Exception e)
            {
                Log.SaveError(e);
            }
        }


        /// <summary>
        /// 将处理项列表及区域设置加载到窗口
        /// </summary>
        internal void LoadFrom()
        {
            try
            {
                // Rebuilds the grid from scratch with one row per L_item entry in list order:
                // column 0 is the enable check box, 1 the type text, 2 the item name.
                UI_ImagePropre.Instance.dataGridView1.Rows.Clear();
                for (int i = 0; i < this.L_item.Count; i++)
                {
                    int index = UI_ImagePropre.Instance.dataGridView1.Rows.Add();
                    ((DataGridViewCheckBoxCell)UI_ImagePropre.Instance.dataGridView1.Rows[index].Cells[0]).Value = this.L_item[i].enable;
                    UI_ImagePropre.Instance.dataGridView1.Rows[index].Cells[1].Value = this.L_item[i].type;
                    UI_ImagePropre.Instance.dataGridView1.Rows[index].Cells[2].Value = this.L_item[i].itemName;
                }
                // Selecting the first row gives the form a current item whenever the list is not
                // empty.
                if (UI_ImagePropre.Instance.dataGridView1.Rows.Count > 0) UI_ImagePropre.Instance.dataGridView1.Rows[0].Selected = true;
                // The button mapping mirrors DrawSearchRegion: rectangle is radioButton1, ellipse
                // radioButton2, circle radioButton3 and anything else radioButton4.
                switch (this.searchRegionType)
                {
                    case RegionType.矩形:
                        UI_ImagePropre.Instance.radioButton1.Checked = true;
                        break;
                    case RegionType.圆形:
                        UI_ImagePropre.Instance.radioButton3.Checked = true;
                        break;
                    case RegionType.椭圆:
                        UI_ImagePropre.Instance.radioButton2.Checked = true;
                        break;
                    default:
                        UI_ImagePropre.Instance.radioButton4.Checked = true;
                        break;
                }
                if (CheckRoi)
                    UI_ImagePropre.Instance.cCheckBox1.Checked = true;
                else
                    UI_ImagePropre.Instance.cCheckBox1.Checked = false;
            }
            catch
            {
                // Any UI failure ends the load without logging.
                return;
            }
        }

        /// <summary>
        /// Linearly maps gray values so that Min goes to a lower limit and Max to an upper limit,
        /// then clips each channel of each image to those limits. Min and Max may each be one value
        /// or a pair whose second element replaces the default limit of 0 or 255. Example: Min 100
        /// and Max 600 give Mult 255 / 500 = 0.51 and Add -51, so 100 becomes 0, 350 becomes 127.5,
        /// 600 becomes 255, and 700 becomes 306, which is then clipped to 255.
        /// </summary>
        private void scale_image_range(HObject ho_Image, out HObject ho_ImageScaled,
           HTuple hv_Min, HTuple hv_Max)
        {

            // Local iconic variables 

            HObject ho_ImageSelected = null, ho_ImageSelectedScaled = null;
            HObject ho_ImageC1 = null, ho_RegionLow = null, ho_RegionHigh = null;
            // ho_ImageWork is the handle that is reassigned and disposed below, leaving the
            // caller's ho_Image handle untouched.
            HObject ho_ImageWork = new HObject(ho_Image);

            // Local control variables 

            HTuple hv_LowerLimit = new HTuple(), hv_UpperLimit = new HTuple();
            HTuple hv_Mult = new HTuple(), hv_Add = new HTuple();
            HTuple hv_NumObjs = new HTuple(), hv_I = new HTuple();
            HTuple hv_Channels = new HTuple(), hv_j = new HTuple();
            HTuple hv_Min1 = new HTuple(), hv_Max1 = new HTuple(), hv_Range = new HTuple();
            HTuple hv_MaxCopy = new HTuple(hv_Max);
            HTuple hv_MinCopy = new HTuple(hv_Min);
            // Initialize local and output iconic variables 

            HOperatorSet.GenEmptyObj(out ho_ImageScaled);
            HOperatorSet.GenEmptyObj(out ho_ImageSelected);
            HOperatorSet.GenEmptyObj(out ho_ImageC1);
            HOperatorSet.GenEmptyObj(out ho_RegionLow);
            HOperatorSet.GenEmptyObj(out ho_RegionHigh);
            HOperatorSet.GenEmptyObj(out ho_ImageSelectedScaled);

            //This procedure operates like scale_image, but maps
            //the grey values to the entire value range of the
            //image type using the parameters 'min_gray' and
            //'max_gray'.
            if ((int)new HTuple(new HTuple(hv_MinCopy.TupleLength()).TupleEqual(2)) != 0)
            {
                hv_LowerLimit.Dispose();
                using (new HDevDisposeHelper())
                {
                    hv_LowerLimit = hv_MinCopy.TupleSelect(1);
                }
                using (new HDevDisposeHelper())
                {
                    HTuple ExpTmpLocVar_Min = hv_MinCopy.TupleSelect(0);
                    hv_MinCopy.Dispose();
                    hv_MinCopy = ExpTmpLocVar_Min;
                }
            }
            else
            {
                hv_LowerLimit.Dispose();
                hv_LowerLimit = 0.0;
            }
            // A two-element Max works the same way for the upper limit, which otherwise defaults
            // to 255.
            if ((int)new HTuple(new HTuple(hv_MaxCopy.TupleLength()).TupleEqual(2)) != 0)
            {
                hv_UpperLimit.Dispose();
                using (new HDevDisposeHelper())
                {
                    hv_UpperLimit = hv_MaxCopy.TupleSelect(1);
                }
                using (new HDevDisposeHelper())
                {
                    HTuple ExpTmpLocVar_Max = hv_MaxCopy.TupleSelect(0);
                    hv_MaxCopy.Dispose();
                    hv_MaxCopy = ExpTmpLocVar_Max;
                }
            }
            else
            {
                hv_UpperLimit.Dispose();
                hv_UpperLimit = 255.0;
            }
            //Derive linear transformation parameters.
            //Calculate Mult and Add such that img_scaled = img*Mult+Add
            //transforms hv_Min to the lower limit
            //(e.g., 0 for byte images) and hv_Max
            //to the upper limit
            //(e.g., 255 for byte images).
            hv_Mult.Dispose();
            using (new HDevDisposeHelper())
            {
                // TupleReal forces floating-point division; with limits 0 and 255, Min 100 and Max
                // 600, this yields 0.51.
                hv_Mult = (hv_UpperLimit - hv_LowerLimit).TupleReal() / (hv_MaxCopy - hv_MinCopy);
            }
            hv_Add.Dispose();
            using (new HDevDisposeHelper())
            {
                // Add moves the scaled Min onto the lower limit: -0.51 * 100 + 0 = -51.
                hv_Add = ((-hv_Mult) * hv_MinCopy) + hv_LowerLimit;
            }
            {
                HObject ExpTmpOutVar_0;
                HOperatorSet.ScaleImage(ho_ImageWork, out ExpTmpOutVar_0, hv_Mult, hv_Add);
                ho_ImageWork.Dispose();
                ho_ImageWork = ExpTmpOutVar_0;
            }
            //Clip the grey values to the limits channel by channel.
            ho_ImageScaled.Dispose();
            HOperatorSet.GenEmptyObj(out ho_ImageScaled);
            hv_NumObjs.Dispose();
            // Loops over every image in the object tuple and over every channel of each, because
            // one HALCON object can hold several images.
            HOperatorSet.CountObj(ho_ImageWork, out hv_NumObjs);
            HTuple end_val_I = hv_NumObjs;
            HTuple step_val_I = 1;
            hv_I = 1;
            for (; hv_I.Continue(end_val_I, step_val_I); hv_I = hv_I.TupleAdd(step_val_I))
            {
                ho_ImageSelected.Dispose();
                HOperatorSet.SelectObj(ho_ImageWork, out ho_ImageSelected, hv_I);
                hv_Channels.Dispose();
                HOperatorSet.CountChannels(ho_ImageSelected, out hv_Channels);
                HTuple end_val_j = hv_Channels;
                HTuple step_val_j = 1;
                hv_j = 1;
                for (; hv_j.Continue(end_val_j, step_val_j); hv_j = hv_j.TupleAdd(step_val_j))
                {
                    ho_ImageC1.Dispose();
                    HOperatorSet.AccessChannel(ho_ImageSelected, out ho_ImageC1, hv_j);
                    hv_Min1.Dispose();
                    hv_Max1.Dispose();
                    hv_Range.Dispose();
                    HOperatorSet.MinMaxGray(ho_ImageC1, ho_ImageC1, 0, out hv_Min1, out hv_Max1, out hv_Range);
                    using (new HDevDisposeHelper())
                    {
                        ho_RegionLow.Dispose();
                        // Selects pixels at or below the lower limit; the lower bound is the
                        // smaller of the channel minimum and the limit, so the range stays valid
                        // even when no pixel lies below the limit.
                        HOperatorSet.Threshold(ho_ImageC1, out ho_RegionLow, hv_Min1.TupleConcat(hv_LowerLimit).TupleMin(), hv_LowerLimit);
                    }
                    using (new HDevDisposeHelper())
                    {
                        ho_RegionHigh.Dispose();
                        // Same for the upper side: the upper bound is the larger of the limit and
                        // the channel maximum.
                        HOperatorSet.Threshold(ho_ImageC1, out ho_RegionHigh, hv_UpperLimit, hv_UpperLimit.TupleConcat(hv_Max1).TupleMax());
                    }
                    {
                        HObject ExpTmpOutVar_0;
                        // Painting with the limit value clamps the selected pixels; pixels already
                        // equal to the limit keep their value.
                        HOperatorSet.PaintRegion(ho_RegionLow, ho_ImageC1, out ExpTmpOutVar_0, hv_LowerLimit, "fill");
                        ho_ImageC1.Dispose();
                        ho_ImageC1 = ExpTmpOutVar_0;
                    }
                    {
                        HObject ExpTmpOutVar_0;
                        HOperatorSet.PaintRegion(ho_RegionHigh, ho_ImageC1, out ExpTmpOutVar_0, hv_UpperLimit, "fill");
                        ho_ImageC1.Dispose();
                        ho_ImageC1 = ExpTmpOutVar_0;
                    }
                    // The first channel starts a new image and later channels are appended,
                    // rebuilding the multichannel image in its original channel order.
                    if ((int)new HTuple(hv_j.TupleEqual(1)) != 0)
                    {
                        ho_ImageSelectedScaled.Dispose();
                        HOperatorSet.CopyObj(ho_ImageC1, out ho_ImageSelectedScaled, 1, 1);
                    }
                    else
                    {
                        HObject ExpTmpOutVar_0;
                        HOperatorSet.AppendChannel(ho_ImageSelectedScaled, ho_ImageC1, out ExpTmpOutVar_0);
                        ho_ImageSelectedScaled.Dispose();
                        ho_ImageSelectedScaled = ExpTmpOutVar_0;
                    }
                }
                {
                    HObject ExpTmpOutVar_0;
                    // Each rebuilt image is appended to the output, so the output holds as many
                    // images as the input.
                    HOperatorSet.ConcatObj(ho_ImageScaled, ho_ImageSelectedScaled, out ExpTmpOutVar_0);
                    ho_ImageScaled.Dispose();
                    ho_ImageScaled = ExpTmpOutVar_0;
                }
            }
            // All temporaries are disposed before returning; only ho_ImageScaled goes back to the
            // caller, who has to dispose it.
            ho_ImageWork.Dispose();
            ho_ImageSelected.Dispose();
            ho_ImageC1.Dispose();
            ho_RegionLow.Dispose();
            ho_RegionHigh.Dispose();
            ho_ImageSelectedScaled.Dispose();

            hv_MaxCopy.Dispose();
            hv_MinCopy.Dispose();
            hv_LowerLimit.Dispose();
            hv_UpperLimit.Dispose();
            hv_Mult.Dispose();
            hv_Add.Dispose();
            hv_NumObjs.Dispose();
            hv_I.Dispose();
            hv_Channels.Dispose();
            hv_j.Dispose();
            hv_Min1.Dispose();
            hv_Max1.Dispose();
            hv_Range.Dispose();
        }
        /// <summary>
        /// Working objects for DeepValueImage, kept as fields and recreated in
        /// OnDeSerializingMethod because they are not serialized.
        /// </summary>
        [NonSerialized]
        private HRegion hRegion = new HRegion();
        [NonSerialized]
        private HRegion h_region = new HRegion();
        [NonSerialized]
        private HImage InputImageOri = new HImage();
        [NonSerialized]
        private HImage h_imageR = new HImage();
        [NonSerialized]
        private HImage h_imageG = new HImage();
        [NonSerialized]
        private HImage h_imageB = new HImage();
        /// <summary>
        /// 在图像显示控件上显示图像
        /// </summary>
        internal void Dispobjimage()
        {
            // Shows the unprocessed input; Dispoutimage shows the last result that ExeModule
            // produced.
            UI_ImagePropre.Instance.hWindow_Final1.HobjectToHimage(inputImage);
        }

        /// <summary>
        /// 在图像显示控件上显示图像
        /// </summary>
        internal void Dispoutimage()
        {
            UI_ImagePropre.Instance.hWindow_Final1.HobjectToHimage(outputTemp);
        }

        /// <summary>
        /// 执行函数
        /// </summary>
        /// <returns></returns>
        public override bool ExeModule()
        {

            try
            {
                // The early returns below add no status output; only the final success path and
                // the catch publish 模块运行状态.
                base.DelectOutput();
                //验证
                if (UI_ImagePropre.Instance == null)
                {
                    UI_Out.M_instance.OutputMsg("未实例，需要重新配置参数", System.Drawing.Color.Red);
                    return false;
                }
                // The input is fetched again on every run, so the image currently stored under
                // Linkstring is the one processed.
                GetImage();
                if (inputImage == null)
                {
                    UI_Out.M_instance.Output("无图像输入", System.Drawing.Color.Red);
                    return false;
                }
                if (this.inputImage != null && this.inputImage.IsInitialized())
                {
                    try
                    {
                        // GetImageSize serves only as a probe: an image that is uninitialized or
                        // broken throws here and is reported as abnormal input.
                        inputImage.GetImageSize(out int w, out int h);
                    }
                    catch
                    {
                        UI_Out.M_instance.OutputMsg("输入图像异常", System.Drawing.Color.Red);
                        return false;
                    }
                }
                else
                {
                    UI_Out.M_instance.OutputMsg("输入图像异常", System.Drawing.Color.Red);
                    return false;
                }
                // Without both a known region type and CheckRoi the full input is processed;
                // outputTemp then refers to the same HImage as inputImage, and each step below
                // assigns a new result rather than altering that image.
                if (searchRegionType == RegionType.未知|| !CheckRoi)
                {
                    outputTemp = inputImage;
                }
                else
                {
                    // ReduceDomain limits the image to the first ROI's region, and CropDomain cuts
                    // it to that region's bounding box, so later steps see a smaller image.
                    HImage image= inputImage.ReduceDomain((HRegion)SearchRegion);
                    outputTemp = image.CropDomain();
                    UI_ImagePropre.Instance.hWindow_Final1.HobjectToHimage(outputTemp);
                }

               

                // Items run in list order, each taking the previous step's output, so order
                // changes the result; a type text with no matching case leaves the image
                // unchanged.
                for (int i = 0; i < L_item.Count; i++)
                {
                    switch (L_item[i].type)
                    {
                        case "二值化":
                            // L_item[i].item must be the class that matches the type text, or the
                            // cast throws and the catch reports a failed run.
                            Binary binaryItem = (Binary)L_item[i].item;
                            HRegion binaryRegion = outputTemp.Threshold(binaryItem.lowThreshold, binaryItem.highThreshold);
                            outputTemp.GetImageSize(out int binaryWidth, out int binaryHeight);
                            // RegionToBin paints the thresholded region with 0 and the rest with
                            // 255 at the current size, so foreground pixels are black in the
                            // resulting byte image.
                            outputTemp = binaryRegion.RegionToBin(0, 255, binaryWidth, binaryHeight);
                            break;
                        case "均值二值化":
                            Varthreshold varThresholdItem = (Varthreshold)L_item[i].item;
                            // The standard deviation scale is fixed at 0.2; only the mask size,
                            // absolute threshold and light/dark mode come from the item.
                            HRegion varRegion = outputTemp.VarThreshold(varThresholdItem.maskWidth, varThresholdItem.maskHeight, 0.2, varThresholdItem.absThreshold, varThresholdItem.lightDark);
                            outputTemp.GetImageSize(out int varWidth, out int varHeight);
                            outputTemp = varRegion.RegionToBin(0, 255, varWidth, varHeight);
                            break;
                        case "填充":
                            // Expects a binary image from an earlier step: pixels of value 0, the
                            // foreground of the threshold steps above, form the region, FillUp
                            // closes its holes, and the result is written back as 0 inside and 255
                            // outside.
                            HRegion filledRegion = outputTemp.Threshold(0, 0).FillUp();
                            outputTemp.GetImageSize(out int fillWidth, out int fillHeight);
                            outputTemp = filledRegion.RegionToBin(0, 255, fillWidth, fillHeight);
                            break;
                        case "均值滤波":
                            MeanImage meanItem = (MeanImage)L_item[i].item;
                            // MeanImage and MedianRect take width before height, while the four
                            // gray morphology steps below take height first, matching the HALCON
                            // operator signatures.
                            outputTemp = outputTemp.MeanImage(meanItem.Width, meanItem.Heght);
                            break;
                        case "中值滤波":
                            Medianrect medianItem = (Medianrect)L_item[i].item;
                            outputTemp = outputTemp.MedianRect(medianItem.Width, medianItem.Heght);
                            break;
                        case "高斯滤波":
                            GaussImage gaussItem = (GaussImage)L_item[i].item;
                            outputTemp = outputTemp.GaussFilter(gaussItem.Gausize);
                            break;
                        case "灰度膨胀":
                            Graydilation dilationItem = (Graydilation)L_item[i].item;
                            outputTemp = outputTemp.GrayDilationRect(dilationItem.Heght, dilationItem.Width);
                            break;
                        case "灰度腐蚀":
                            GrayErosion erosionItem = (GrayErosion)L_item[i].item;
                            outputTemp = outputTemp.GrayErosionRect(erosionItem.Heght, erosionItem.Width);
                            break;
                        case "灰度开运算":
                            GrayOpenIm openingItem = (GrayOpenIm)L_item[i].item;
                            outputTemp = outputTemp.GrayOpeningRect(openingItem.Heght, openingItem.Width);
                            break;
                        case "灰度闭运算":
                            GrayCloseIm closingItem = (GrayCloseIm)L_item[i].item;
                            outputTemp = outputTemp.GrayClosingRect(closingItem.Heght, closingItem.Width);
                            break;
                        case "亮度调整":
                            ScaleImage scaleItem = (ScaleImage)L_item[i].item;
                            // Each gray value g becomes g * Mult + Add; for example, Mult 1.5 and
                            // Add 10 turn 100 into 160.
                            outputTemp = outputTemp.ScaleImage(scaleItem.Mult, scaleItem.Add);
                            break;
                        case "锐化":
                            Emphasize emphasizeItem = (Emphasize)L_item[i].item;
                            outputTemp = outputTemp.Emphasize(emphasizeItem.Width, emphasizeItem.Heght, emphasizeItem.factor);
                            break;
                        case "对比度":
                            Illnuma illuminateItem = (Illnuma)L_item[i].item;
                            outputTemp = outputTemp.Illuminate(illuminateItem.Width, illuminateItem.Heght, illuminateItem.factor);
                            break;
                        case "彩色转灰":
                            ColorTran colorItem = (ColorTran)L_item[i].item;
                            // Colortranl picks the color model and Colortrannum the channel; both
                            // are compared as exact, case-sensitive strings, so HSV uses "H", "S",
                            // "V" while hsi and yuv use lower-case keys.
                            switch (colorItem.Colortranl)
                            {
                                case "通用转换比例":
                                    outputTemp = this.outputTemp.Rgb1ToGray();
                                    break;
                                case "RGB":
                                    // Single-channel images pass through unchanged, and so does
                                    // any image whose channel key matches none of the cases.
                                    if (this.outputTemp.CountChannels() > 1)
                                    {
                                        HImage imageR = this.outputTemp.Decompose3(out HImage imageG, out HImage imageB);
                                        switch (colorItem.Colortrannum)
                                        {
                                            case "R":
                                                this.outputTemp = imageR;
                                                break;
                                            case "G":
                                                this.outputTemp = imageG;
                                                break;
                                            case "B":
                                                this.outputTemp = imageB;
                                                break;
                                            default:
                                                break;
                                        }
                                    }
                                    break;
                                case "HSV":
                                    if (this.outputTemp.CountChannels() > 1)
                                    {
                                        HImage imageR = this.outputTemp.Decompose3(out HImage imageG, out HImage imageB);

                                        // TransFromRgb returns the first channel of the target
                                        // space and the other two through out parameters; the hsi
                                        // and yuv cases follow the same pattern.
                                        HImage imageH = imageR.TransFromRgb(imageG, imageB, out HImage imageS, out HImage imageV, "hsv");
                                        switch (colorItem.Colortrannum)
                                        {
                                            case "H":
                                                this.outputTemp = imageH;
                                                break;
                                            case "S":
                                                this.outputTemp = imageS;
                                                break;
                                            case "V":
                                                this.outputTemp = imageV;
                                                break;
                                            default:
                                                break;
                                        }
                                    }

                                    break;
                                case "hsi":
                                    if (this.outputTemp.CountChannels() > 1)
                                    {
                                        HImage imageR = this.outputTemp.Decompose3(out HImage imageG, out HImage imageB);
                                        HImage imageH = imageR.TransFromRgb(imageG, imageB, out HImage imageS, out HImage imageI, "hsi");
                                        switch (colorItem.Colortrannum)
                                        {
                                            case "h":
                                                this.outputTemp = imageH;
                                                break;
                                            case "s":
                                                this.outputTemp = imageS;
                                                break;
                                            case "i":
                                                this.outputTemp = imageI;
                                                break;
                                            default:
                                                break;
                                        }
                                    }

                                    break;
                                case "yuv":
                                    if (this.outputTemp.CountChannels() > 1)
                                    {
                                        HImage imageR = this.outputTemp.Decompose3(out HImage imageG, out HImage imageB);
                                        HImage imageY = imageR.TransFromRgb(imageG, imageB, out HImage imageU, out HImage imageV, "yuv");
                                        switch (colorItem.Colortrannum)
                                        {
                                            case "y":
                                                this.outputTemp = imageY;
                                                break;
                                            case "u":
                                                this.outputTemp = imageU;
                                                break;
                                            case "v":
                                                this.outputTemp = imageV;
                                                break;
                                            default:
                                                break;
                                        }
                                    }
                                    break;
                                default:
                                    break;
                            }
                            break;
                        case "反色":
                            outputTemp = outputTemp.InvertImage();
                            break;
                        case "镜像":
                            Mirrorimage mirrorItem = (Mirrorimage)L_item[i].item;
                            switch (mirrorItem.mirrortype)
                            {
                                case mirrortype.Horimirror:
                                    // In HALCON's mirror_image modes, column mirrors left to
                                    // right, row mirrors top to bottom and diagonal mirrors across
                                    // the main diagonal.
                                    outputTemp = outputTemp.MirrorImage("column");
                                    break;
                                case mirrortype.vermirror:
                                    outputTemp = outputTemp.MirrorImage("row");
                                    break;
                                case mirrortype.hvmirror:
                                    outputTemp = outputTemp.MirrorImage("diagonal");
                                    break;
                                default:
                                    break;
                            }
                            break;
                        case "旋转":
                            Rotate rotateItem = (Rotate)L_item[i].item;
                            outputTemp = outputTemp.RotateImage(rotateItem.Phi, rotateItem.Interpolation);
                            break;
                        case "Sobel":
                            Sobelt sobelItem = (Sobelt)L_item[i].item;
                            outputTemp = outputTemp.SobelAmp(sobelItem.FilterType, sobelItem.Size);
                            break;
                        case "Laplace":
                            Laplace laplaceItem = (Laplace)L_item[i].item;
                            outputTemp = outputTemp.Laplace(laplaceItem.FilterType, laplaceItem.Size, laplaceItem.Mask);
                            break;
                        case "修改图像尺寸":
                            Changeforma sizeItem = (Changeforma)L_item[i].item;
                            // Resizes to the exact width and height with constant interpolation,
                            // so the aspect ratio can change.
                            outputTemp = outputTemp.ZoomImageSize(sizeItem.Width, sizeItem.Heght, "constant");
                            break;
                        case "深度转灰度":
                            // The three depth steps act only on non-byte images, so a byte image
                            // passes through them unchanged.
                            if (outputTemp.GetImageType() != "byte")
                            {

                                Deeptogray depthtogray = (Deeptogray)L_item[i].item;
                                // hObjectImage is disposed before it is reused as the out target,
                                // and again before it takes the byte conversion, so each run frees
                                // the previous intermediate.
                                if (hObjectImage == null)
                                    hObjectImage = new HObject();
                                hObjectImage.Dispose();
                                // Maps lowdate to 0 and hightdate to 255 and clips values outside
                                // them, so the byte conversion that follows stays in range;
                                // lowdate 100 and hightdate 600 turn depth 350 into 127.5 before
                                // conversion.
                                scale_image_range(outputTemp,out hObjectImage,depthtogray.lowdate,depthtogray.hightdate);
                                HOperatorSet.ConvertImageType(hObjectImage, out HObject ExpTmpOutVar_0, "byte");
                                hObjectImage.Dispose();
                                hObjectImage = ExpTmpOutVar_0;
                                outputTemp=new HImage(hObjectImage);
                            }
                            break;
                        case "深度转彩色":
                            if (outputTemp.GetImageType() != "byte")
                            {
                                DeeptoRGB depthtorgb = (DeeptoRGB)L_item[i].item;
                                // Pixels outside [lowdate, hightdate] drop out of the domain;
                                // values inside are colored through the GenMyLut ramp.
                                outputTemp = DeepValueImage(outputTemp,depthtorgb.lowdate,depthtorgb.hightdate);
                            }
                            
                            break;
                        case "深度图标定":
                            if (outputTemp.GetImageType() != "byte")
                            {
                                ScaleWH scalewh = (ScaleWH)L_item[i].item;
                                // Scales width and height by separate factors with bilinear
                                // interpolation; factors 0.5 and 2 turn a 1000 x 400 image into
                                // 500 x 800.
                                outputTemp = this.outputTemp.ZoomImageFactor(scalewh.scaleWidth,
                                    scalewh.scaleHeight, "bilinear");    

                            }
                                break;

                    }

                }
                if (outputHImageEX == null) outputHImageEX = new HImageEX();
                outputHImageEX = HImageEX.Instance(outputTemp);
                // The Format tag follows the final pixel type: raw for anything other than byte,
                // gary for byte.
                if (outputTemp.GetImageType() != "byte")
                {
                    outputHImageEX.Format = Format.raw;
                }
                else { outputHImageEX.Format = Format.gary; }
                
                if (Runtool)
                {
                    UI_ImagePropre.Instance.hWindow_Final1.HobjectToHimage(outputHImageEX);
                }
                // Only a run that reaches this point publishes the image and a true status.
                AddOutPutParam("图像", DataType.HObject.ToString(), outputHImageEX);
                AddOutPutParam("模块运行状态", DataType.Bool.ToString(), true);
                return true;
            }
            catch (Exception e1)
            {
                // Any exception in the run, including a failed cast of an item object that does
                // not match its type text, ends here with a false status.
                AddOutPutParam("模块运行状态", DataType.Bool.ToString(), false);
                Log.SaveError(e1);
                return false;
            }
        }

        /// <summary>
        /// 深度图转伪彩色RGB图像
        /// </summary>
        /// <param name="Himage"></param>
        /// <param name="rgbmin"></param>
        /// <param name="rgbmax"></param>
        /// <returns></returns>
        internal HImage DeepValueImage(HImage Himage, int rgbmin, int rgbmax)
        {
            // Colors depth values between rgbmin and rgbmax: pixels in that range are stretched
            // linearly to 0..255, converted to byte and passed through the GenMyLut tables, and
            // the three results are composed into one RGB image. Example: rgbmin 100 and rgbmax
            // 600 give Mult 0.51 and Add -51, so depth 300 becomes 102, which the tables map to R
            // 0, G 255, B 103.
            try
            {
                // The working fields are not serialized, so any that are null are recreated before
                // use.
                if (hRegion == null)
                    hRegion = new HRegion();
                if (InputImageOri == null)
                    InputImageOri = new HImage();
                if (h_region == null)
                    h_region = new HRegion();
                if(h_imageR==null)
                    h_imageR= new HImage();
                if( h_imageG== null)
                    h_imageG= new HImage();
                if(h_imageB== null)
                    h_imageB= new HImage();
                hRegion = Himage.GetDomain();
                double minval;
                double maxval, range;
                double min = -1, max = -1;
                Himage.MinMaxGray(hRegion, 0, out minval, out maxval, out range);
                //定义绝对值阈值（用来作为RGB图像的颜色）
                HTuple lutR = new HTuple();
                HTuple lutG = new HTuple();
                HTuple lutB = new HTuple();
                //生成伪彩渐变色表（R,G,B分量）
                GenMyLut(out lutR, out lutG, out lutB);
                //所要染色的范围
                min = rgbmin;
                max = rgbmax;
                //将输入的灰度图像备份下来
                InputImageOri = Himage.Clone();
                //选择指定范围的区域（确定需要染色的区域）
                h_region = InputImageOri.Threshold(min, max);
                //将要染色的区域保存下来
                InputImageOri = InputImageOri.ReduceDomain(h_region);
                //扩展灰度值。（255-0）/（max-min）=255/（max-min）
                double Mult = 0;
                Mult = 255 * 1.0 / (max - min);
                double Add = 0;
                //偏移值，使max*Mult+Add=255
                Add = -1 * Mult * min;
                //灰度值转换
                InputImageOri = InputImageOri.ScaleImage(Mult, Add);
                //将图像信息由浮点型转化为字节类型
                InputImageOri = InputImageOri.ConvertImageType("byte");
                //色彩变换
                h_imageR = InputImageOri.LutTrans(lutR);
                h_imageG = InputImageOri.LutTrans(lutG);
                h_imageB = InputImageOri.LutTrans(lutB);
                //将R,G,B三个分量合成彩色图像
                Himage = h_imageR.Compose3(h_imageG, h_imageB);

                return Himage;
            }
            catch (Exception e)
            {
                Log.SaveError(e);
                // On failure the input image comes back unchanged, so ExeModule continues with the
                // depth image instead of stopping.
                return Himage;
            }
        }

        /// <summary>
        /// Builds three 256-entry tables that form a blue, cyan, green, yellow, red ramp in four
        /// equal segments of Cycle = int(256 / 4.0) = 64 entries. In each segment one component
        /// ramps while the other two are held at 0 or 255; entry 32 is (0, 127, 255), entry 96 is
        /// (0, 255, 127), and entry 255 is (255, 3, 0).
        /// </summary>
        internal void GenMyLut(out HTuple hv_R, out HTuple hv_G, out HTuple hv_B)
        {

            // Local control variables
            HTuple hv_Start = new HTuple(), hv_End = new HTuple();
            HTuple hv_Cycle = new HTuple(), hv_I = new HTuple();
            hv_R = new HTuple();
            hv_G = new HTuple();
            hv_B = new HTuple();
            try
            {
                hv_Start.Dispose();
                hv_Start = 0;
                hv_End.Dispose();
                hv_End = 255;
                hv_Cycle.Dispose();
                using (new HDevDisposeHelper())
                {
                    // Multiplying by 1.0 makes Cycle real, so the ratios (I - Start) / Cycle below
                    // are fractions rather than integer divisions that would give 0.
                    hv_Cycle = 1.0 * (((hv_End + 1 - hv_Start) / 4.0).TupleInt());
                }
                //初始化R,G,B分量表
                hv_R.Dispose();
                using (new HDevDisposeHelper())
                {
                    // Filling with 0..255 sizes each table to 256 entries; the four loops then
                    // overwrite every index from 0 to 255.
                    hv_R = HTuple.TupleGenSequence(0, 255, 1);
                }
                hv_G.Dispose();
                using (new HDevDisposeHelper())
                {
                    hv_G = HTuple.TupleGenSequence(0, 255, 1);
                }
                hv_B.Dispose();
                using (new HDevDisposeHelper())
                {
                    hv_B = HTuple.TupleGenSequence(0, 255, 1);
                }
                //第一段：蓝色渐变到青色
                HTuple ExpTmpLocVar_End7 = (hv_Start - 1) + hv_Cycle;
                HTuple ExpTmpLocVar_Step8 = 1;
                hv_I = hv_Start;
                for (; hv_I.Continue(ExpTmpLocVar_End7, ExpTmpLocVar_Step8); hv_I = hv_I.TupleAdd(ExpTmpLocVar_Step8))
                {
                    if (hv_R == null)
                        hv_R = new HTuple();
                    hv_R[hv_I] = 0;
                    if (hv_G == null)
                        hv_G = new HTuple();
                    hv_G[hv_I] = (((hv_I - hv_Start) / hv_Cycle) * 255).TupleInt();
                    if (hv_B == null)
                        hv_B = new HTuple();
                    hv_B[hv_I] = 255;
                }
                //第二段：青色渐变到绿色
                HTuple ExpTmpLocVar_End9 = (hv_Start - 1) + (2 * hv_Cycle);
                HTuple ExpTmpLocVar_Step10 = 1;
                hv_I = hv_Start + hv_Cycle;
                for (; hv_I.Continue(ExpTmpLocVar_End9, ExpTmpLocVar_Step10); hv_I = hv_I.TupleAdd(ExpTmpLocVar_Step10))
                {
                    if (hv_R == null)
                        hv_R = new HTuple();
                    hv_R[hv_I] = 0;
                    if (hv_G == null)
                        hv_G = new HTuple();
                    hv_G[hv_I] = 255;
                    if (hv_B == null)
                        hv_B = new HTuple();
                    // B falls from 255 at index 64 to 3 at index 127, because TupleInt truncates
                    // 3.98.
                    hv_B[hv_I] = (255 * (1 - ((hv_I - (hv_Start + hv_Cycle)) / hv_Cycle))).TupleInt();
                }
                //第三段：绿色渐变到黄色
                HTuple ExpTmpLocVar_End11 = (hv_Start - 1) + (3 * hv_Cycle);
                HTuple ExpTmpLocVar_Step12 = 1;
                hv_I = hv_Start + (2 * hv_Cycle);
                for (; hv_I.Continue(ExpTmpLocVar_End11, ExpTmpLocVar_Step12); hv_I = hv_I.TupleAdd(ExpTmpLocVar_Step12))
                {
                    if (hv_R == null)
                        hv_R = new HTuple();
                    // R rises from 0 at index 128 to 251 at index 191.
                    hv_R[hv_I] = (((hv_I - (hv_Start + (2 * hv_Cycle))) / hv_Cycle) * 255).TupleInt();
                    if (hv_G == null)
                        hv_G = new HTuple();
                    hv_G[hv_I] = 255;
                    if (hv_B == null)
                        hv_B = new HTuple();
                    hv_B[hv_I] = 0;
                }
                //第四段：黄色渐变到红色
                HTuple ExpTmpLocVar_End13 = hv_End;
                HTuple ExpTmpLocVar_Step13 = 1;
                hv_I = hv_Start + (3 * hv_Cycle);
                for (; hv_I.Continue(ExpTmpLocVar_End13, ExpTmpLocVar_Step13); hv_I = hv_I.TupleAdd(ExpTmpLocVar_Step13))
                {
                    if (hv_R == null)
                        hv_R = new HTuple();
                    hv_R[hv_I] = 255;
                    if (hv_G == null)
                        hv_G = new HTuple();
                    // G falls from 255 at index 192 to 3 at index 255, the End of the last
                    // segment.
                    hv_G[hv_I] = (255 * (1 - ((hv_I - (hv_Start + (3 * hv_Cycle))) / hv_Cycle))).TupleInt();
                    if (hv_B == null)
                        hv_B = new HTuple();
                    hv_B[hv_I] = 0;
                }
                hv_Start.Dispose();
                hv_End.Dispose();
                hv_Cycle.Dispose();
                hv_I.Dispose();

                return;

            }
            catch (HalconDotNet.HalconException e)
            {
                // On a HALCON error the error is logged and the tables keep whatever had been
                // written so far.
                hv_Start.Dispose();
                hv_End.Dispose();
                hv_Cycle.Dispose();
                hv_I.Dispose();
                Log.SaveError(e);
                return;
            }
        }

        /// <summary>
        /// A formatter restores the object without running the constructor or field initializers,
        /// so every NonSerialized HALCON field would be null; they are recreated here as empty
        /// objects, while unitCell stays null until GetImage looks it up again.
        /// </summary>
        [OnDeserialized]
        internal void OnDeSerializingMethod(StreamingContext context)
        {
            hRegion = new HRegion();
            h_region = new HRegion();
            InputImageOri = new HImage();
            h_imageR = new HImage();
            h_imageG = new HImage();
            h_imageB = new HImage();
            hObjectImage = new HObject();
            inputImage=new HImage();
            outputTemp=new HImage();
            outputHImageEX=new HImageEX();
        }
    }
}
