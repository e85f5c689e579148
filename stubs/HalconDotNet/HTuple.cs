// Stands in for HALCON's .NET library (HalconDotNet), written for this project:
// control tuples of ints, doubles and strings.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace HalconDotNet
{
    [Serializable]
    public class HTuple
    {
        private readonly List<object> v = new List<object>();

        public HTuple()
        {
        }

        public HTuple(HTuple tuple)
        {
            v.AddRange(tuple.v);
        }

        internal HTuple(IEnumerable<object> items)
        {
            v.AddRange(items);
        }

        internal List<object> V => v;

        internal object One => v.Count == 1 ? v[0] : throw new HalconException("Tuple must hold one element");

        internal double D => Num(One);

        public static implicit operator HTuple(int value) => new HTuple(new object[] { value });

        public static implicit operator HTuple(double value) => new HTuple(new object[] { value });

        public static implicit operator HTuple(string value) => new HTuple(new object[] { value });

        // The first element, truncated if it is a double.
        public static explicit operator int(HTuple tuple) => tuple.v.Count == 0 ? throw new HalconException("Empty tuple")
            : tuple.v[0] is int i ? i : (int)Num(tuple.v[0]);

        public static HTuple operator +(HTuple a, HTuple b) => Op(a, b, '+');

        public static HTuple operator -(HTuple a, HTuple b) => Op(a, b, '-');

        public static HTuple operator *(HTuple a, HTuple b) => Op(a, b, '*');

        public static HTuple operator /(HTuple a, HTuple b) => Op(a, b, '/');

        public static HTuple operator -(HTuple a) => Op(0, a, '-');

        // Writing at the index just past the end appends.
        public HTuple this[HTuple index]
        {
            get => TupleSelect(index);
            set
            {
                // An index more than one past the end throws in this stub, while HALCON's HTuple
                // grows the tuple to reach a larger index.
                int k = (int)index;
                if (k == v.Count)
                    v.Add(value.One);
                else if (k >= 0 && k < v.Count)
                    v[k] = value.One;
                else
                    throw new HalconException("Tuple index out of range");
            }
        }

        public HTuple TupleLength() => v.Count;

        public HTuple TupleEqual(HTuple tuple) => v.Count == tuple.v.Count && v.Zip(tuple.v, Same).All(b => b) ? 1 : 0;

        public HTuple TupleSelect(HTuple index) => new HTuple(index.v.Select(i =>
        {
            int k = (int)Num(i);
            return k >= 0 && k < v.Count ? v[k] : throw new HalconException("Tuple index out of range");
        }));

        public HTuple TupleConcat(HTuple tuple) => new HTuple(v.Concat(tuple.v));

        public HTuple TupleMin() => new HTuple(new[] { v.Count > 0 ? v.OrderBy(Num).First() : throw new HalconException("Empty tuple") });

        public HTuple TupleMax() => new HTuple(new[] { v.Count > 0 ? v.OrderBy(Num).Last() : throw new HalconException("Empty tuple") });

        public HTuple TupleReal() => new HTuple(v.Select(x => (object)Num(x)));

        public HTuple TupleInt() => new HTuple(v.Select(x => x is int ? x : (int)Num(x)));

        public HTuple TupleAdd(HTuple tuple) => this + tuple;

        public static HTuple TupleGenSequence(HTuple start, HTuple end, HTuple step)
        {
            double s = start.D, e = end.D, d = step.D;
            if (d == 0)
                throw new HalconException("Step must not be 0");
            bool ints = start.One is int && end.One is int && step.One is int;
            var r = new List<object>();
            for (int k = 0; k <= Math.Floor((e - s) / d + 1e-9); k++)
                r.Add(ints ? (object)(int)(s + k * d) : s + k * d);
            return new HTuple(r);
        }

        // True while the value has not passed end in the direction of step.
        public bool Continue(HTuple end, HTuple step) => step.D >= 0 ? D <= end.D : D >= end.D;

        public void Dispose()
        {
            v.Clear();
        }

        internal static double Num(object x) => x is int i ? i : x is double d ? d : throw new HalconException("Tuple element is not a number");

        private static bool Same(object a, object b) => a is string || b is string ? Equals(a, b) : Num(a) == Num(b);

        private static HTuple Op(HTuple a, HTuple b, char op)
        {
            int n = a.v.Count, m = b.v.Count;
            if (n != m && n != 1 && m != 1 && n * m != 0)
                throw new HalconException("Tuple lengths differ");
            var r = new List<object>();
            for (int k = 0; k < (n * m == 0 ? 0 : Math.Max(n, m)); k++)
            {
                object x = a.v[n == 1 ? 0 : k], y = b.v[m == 1 ? 0 : k];
                if (op == '+' && (x is string || y is string))
                    r.Add(Convert.ToString(x, CultureInfo.InvariantCulture) + Convert.ToString(y, CultureInfo.InvariantCulture));
                else if (op == '/' && Num(y) == 0)
                    throw new HalconException("Division by zero");
                else if (x is int i && y is int j)
                    r.Add(op == '+' ? i + j : op == '-' ? i - j : op == '*' ? i * j : i / j);
                else
                {
                    double p = Num(x), q = Num(y);
                    r.Add(op == '+' ? p + q : op == '-' ? p - q : op == '*' ? p * q : p / q);
                }
            }
            return new HTuple(r);
        }
    }
}
