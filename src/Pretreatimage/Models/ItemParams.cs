using System;

namespace ZenviNo
{
    /// <summary>
    /// Every class here is marked serializable, so its internal fields are written and read along
    /// with it; binary serialization also needs the base type itemBase to carry the attribute.
    /// </summary>
    [Serializable]
    class Binary : itemBase
    {
        /// <summary>
        /// The two thresholds start as the range 0 to 128; this class stores whatever values are
        /// assigned and applies no range check or order between them.
        /// </summary>
        internal int highThreshold = 128;
        internal int lowThreshold = 0;

        /// <summary>
        /// Field initializers run before this empty body, so each new instance starts with the
        /// defaults above; binary deserialization skips constructors and initializers, so fields
        /// then take the stored values.
        /// </summary>
        public Binary()
        {
        }

    }

    [Serializable]
    class ColorTran : itemBase
    {

        /// <summary>
        /// Both settings are free-form strings; nothing in this class limits them to a fixed set of
        /// values.
        /// </summary>
        internal string Colortranl = "通用转换比例";
        internal string Colortrannum="R";
        public ColorTran()
        {
        }


    }

    [Serializable]

    class MeanImage : itemBase
    {

        /// <summary>
        /// Like the other window-style classes below, this starts at 5 by 5 and leaves validation
        /// of the sizes to whatever code reads the fields.
        /// </summary>
        internal int Width = 5;
        internal int Heght = 5;
        public MeanImage()
        {
        }
    }

    [Serializable]
    class Medianrect : itemBase
    {
        internal int Width = 5;
        internal int Heght = 5;

        public Medianrect()
        {
        }


    }

    [Serializable]
    class GaussImage : itemBase
    {
        internal int Gausize = 5;
        public GaussImage()
        {
        }
    }
    [Serializable]
    class Graydilation : itemBase
    {
        internal int Width = 5;

        internal int Heght = 5;
        public Graydilation()     
        {
        }
    }
    [Serializable]
    class GrayErosion : itemBase
    {

        internal int Width = 5;

        internal int Heght = 5;
        public GrayErosion()       
        {
        }
    }
   

    [Serializable]
    class GrayOpenIm : itemBase
    {
        internal int Width = 5;
        internal int Heght = 5;
        public GrayOpenIm()
        {
        }
    }
    [Serializable]
    class GrayCloseIm : itemBase
    {

        internal int Width = 5;

        internal int Heght = 5;
        public GrayCloseIm()
        {
        }
    }

    [Serializable]
    class ScaleImage : itemBase
    {
        /// <summary>
        /// Mult is a double and Add an int, so the defaults are a factor of 0.1 and an offset of 0.
        /// </summary>
        internal double Mult = 0.1;
        internal int Add = 0;
        public ScaleImage()
        {
        }
    }

    [Serializable]
    class Emphasize : itemBase
    {
        internal int Width = 5;
        internal int Heght = 5;
        internal double factor = 0.3;
        public Emphasize()
        {
        }

    }
    [Serializable]
    class Varthreshold : itemBase
    {
        internal int maskWidth = 15;
        internal int maskHeight = 15;
        internal int absThreshold = 2;
        /// <summary>
        /// The mode is held as text with the default "dark", not as an enum.
        /// </summary>
        internal string lightDark = "dark";
        public Varthreshold()
        {
        }

    }

    /// <summary>
    /// Holds no settings, so only its type and the itemBase state describe it.
    /// </summary>
    [Serializable]
    class internerimage:itemBase
    {
        public internerimage()
        {
        }

    }

    [Serializable]
    class Mirrorimage :itemBase
    {
        /// <summary>
        /// The field has the same name as its enum type, which C# permits; it defaults to
        /// Horimirror.
        /// </summary>
        internal mirrortype mirrortype = mirrortype.Horimirror;
        public Mirrorimage()
        {
        }

    }


    //旋转图片


    [Serializable]
    class Rotate : itemBase
    {
        /// <summary>
        /// Phi is a double that defaults to 90, stored alongside an interpolation name that
        /// defaults to "constant".
        /// </summary>
        internal double Phi = 90;
        internal string Interpolation = "constant";
        public Rotate()
        {
        }

    }


    [Serializable]
    class Illnuma : itemBase
    {

        internal  int Width = 5;
        internal  int Heght = 5;
        internal  double factor = 0.3;
        public Illnuma()
        {
        }

    }
    //边缘检测

    [Serializable]
    class Sobelt : itemBase
    {
        internal string FilterType = "sum_abs";
        internal int Size = 3;

        public Sobelt()
        {
        }

    }

    [Serializable]
    class Laplace : itemBase
    {
        internal string FilterType = "absolute";
        internal int Size = 3;

        internal string Mask = "n_4";

        public Laplace()
        {
        }
    }

    //灰度图片改大小

    [Serializable]
    class Changeforma: itemBase
    {
        internal int Width = 200;

        internal int Heght = 300;

        public Changeforma()
        {
        }

    }

    //深度图像转灰度图像Convert 3D ToGray

    [Serializable]

    class Deeptogray: itemBase
    {
        /// <summary>
        /// Both bounds are signed ints, so they can be negative; they default to -5 and 5.
        /// </summary>
        internal int lowdate = -5;

        internal int hightdate = 5;

        public Deeptogray()
        {
        }

    }
    //深度图像转RGB

    [Serializable]
    class DeeptoRGB: itemBase
    {
        internal int lowdate = -5;

        internal int hightdate = 5;

        public DeeptoRGB()
        {
        }
    }

    [Serializable]
    class ScaleWH : itemBase
    {
        /// <summary>
        /// Width and height factors are separate doubles, each starting at 1.
        /// </summary>
        internal double scaleWidth = 1;
        internal double scaleHeight = 1;

        public ScaleWH()
        {
        }
    }

}
