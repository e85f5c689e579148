// Stands in for HALCON's .NET library (HalconDotNet), written for this project:
// iconic objects, the exception type and the dispose helper of HDevelop-exported code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace HalconDotNet
{
    // A tuple of images or regions; not initialized until it holds a (possibly empty) tuple.
    [Serializable]
    public class HObject : IDisposable
    {
        internal List<object> Items;

        public HObject()
        {
        }

        public HObject(HObject obj)
        {
            if (obj?.Items != null)
                Items = new List<object>(obj.Items);
        }

        internal List<object> Objs => Items ?? throw new HalconException("Object not initialized");

        public void Dispose()
        {
            Items = null;
        }

        public bool IsInitialized()
        {
            return Items != null;
        }

        // An HImage or HRegion when all the objects are of that kind.
        internal static HObject Of(List<object> items)
        {
            HObject o = items.Count == 0 ? new HObject()
                : items.All(x => x is Img) ? new HImage()
                : items.All(x => x is Reg) ? new HRegion() : new HObject();
            o.Items = items;
            return o;
        }
    }

    [Serializable]
    public class HalconException : Exception
    {
        public HalconException(string message) : base(message)
        {
        }
    }

    [Serializable]
    public class HDevDisposeHelper : IDisposable
    {
        public void Dispose()
        {
        }
    }
}
