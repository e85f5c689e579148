// Stands in for HALCON's .NET library (HalconDotNet), written for this project:
// the operator calls of HDevelop-exported code, on tuples of images and regions.
using System;
using System.Collections.Generic;
using System.Linq;

namespace HalconDotNet
{
    [Serializable]
    public static class HOperatorSet
    {
        public static void GenEmptyObj(out HObject emptyObject)
        {
            emptyObject = HObject.Of(new List<object>());
        }

        public static void ScaleImage(HObject image, out HObject imageScaled, HTuple mult, HTuple add)
        {
            double m = mult.D, a = add.D;
            imageScaled = Each(image, x => x.ScaleImage(m, a).I);
        }

        public static void CountObj(HObject objects, out HTuple number)
        {
            number = objects.Objs.Count;
        }

        public static void SelectObj(HObject objects, out HObject objectSelected, HTuple index)
        {
            objectSelected = CopyObjects(objects, index.V.Select(i => (int)HTuple.Num(i)));
        }

        public static void CountChannels(HObject image, out HTuple channels)
        {
            channels = new HTuple(image.Objs.Select(x => (object)Of(x).C.Length));
        }

        public static void AccessChannel(HObject multiChannelImage, out HObject image, HTuple channel)
        {
            int k = (int)channel;
            image = Each(multiChannelImage, x => x.I.Pick(k - 1));
        }

        // An image passed as the region stands for its domain.
        public static void MinMaxGray(HObject regions, HObject image, HTuple percent, out HTuple min, out HTuple max, out HTuple range)
        {
            object r = regions.Objs.Count > 0 ? regions.Objs[0] : throw new HalconException("No region");
            new HImage(image).MinMaxGray(new HRegion(r as Reg ?? Of(r).D), percent.D, out double lo, out double hi, out double span);
            min = lo;
            max = hi;
            range = span;
        }

        public static void Threshold(HObject image, out HObject region, HTuple minGray, HTuple maxGray)
        {
            double lo = minGray.D, hi = maxGray.D;
            region = Each(image, x => x.Threshold(lo, hi).G);
        }

        // Sets the pixels of the regions to grayval (one value, or one per channel); type must be "fill".
        public static void PaintRegion(HObject region, HObject image, out HObject imageResult, HTuple grayval, HTuple type)
        {
            // 'margin' throws here, while HALCON's paint_region also accepts it and paints only
            // the region's outline.
            if (!"fill".Equals(type.One))
                throw new HalconException("Only type \"fill\" is supported");
            var regs = region.Objs.Select(x => x as Reg ?? throw new HalconException("Object is not a region")).ToList();
            imageResult = Each(image, x =>
            {
                Img m = x.I;
                var ch = m.C.Select((c, k) =>
                {
                    var o = (double[])c.Clone();
                    double g = HTuple.Num(grayval.V[Math.Min(k, grayval.V.Count - 1)]);
                    foreach (int i in regs.SelectMany(r => r.Index(m.W, m.H)))
                        o[i] = g;
                    return o;
                });
                return Img.Make(m.W, m.H, m.T, ch.ToArray(), m.D);
            });
        }

        // numObj objects from index (1-based) on; a negative count takes all the rest.
        public static void CopyObj(HObject objects, out HObject objectsSelected, HTuple index, HTuple numObj)
        {
            int first = (int)index, n = (int)numObj;
            objectsSelected = CopyObjects(objects, Enumerable.Range(first, n < 0 ? Math.Max(0, objects.Objs.Count - first + 1) : n));
        }

        public static void AppendChannel(HObject multiChannelImage, HObject image, out HObject imageExtended)
        {
            Img add = new HImage(image).I;
            imageExtended = Each(multiChannelImage, x => x.I.Join(add));
        }

        public static void ConcatObj(HObject objects1, HObject objects2, out HObject objectsConcat)
        {
            objectsConcat = HObject.Of(objects1.Objs.Concat(objects2.Objs).ToList());
        }

        public static void ConvertImageType(HObject image, out HObject imageConverted, HTuple newType)
        {
            string t = newType.One as string ?? throw new HalconException("Type must be a string");
            imageConverted = Each(image, x => x.ConvertImageType(t).I);
        }

        private static Img Of(object x) => x as Img ?? throw new HalconException("Object is not an image");

        private static HObject Each(HObject images, Func<HImage, object> f) => HObject.Of(images.Objs.Select(x => f(new HImage(Of(x)))).ToList());

        private static HObject CopyObjects(HObject objects, IEnumerable<int> indices) =>
            HObject.Of(indices.Select(i => i >= 1 && i <= objects.Objs.Count ? objects.Objs[i - 1] : throw new HalconException("Object index out of range")).ToList());
    }
}
