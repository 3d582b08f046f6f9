using System.Collections.Generic;

namespace TORNEVAN.Calculate
{
    /// <summary>
    /// Shear on each anchor, one entry per anchor in the order of arm: the X and Y components, their
    /// resultant and its angle.
    /// </summary>
    public class ShearLoads
    {
        public List<double> shearX = new List<double>();
        public List<double> shearY = new List<double>();
        public List<double> totalShear = new List<double>();
        public List<double> shearAngle = new List<double>();
    }

    /// <summary>
    /// Lever arm installation codes read from Leverarm.Installation.
    /// </summary>
    public enum LeverarmInstallation
    {
        NotApplicable = 0,
        OverConcreteEdge = 1
    }

    /// <summary>
    /// Slot direction of an anchor hole, as Layout sets AnchorLayout.slotType (0 = no slot).
    /// </summary>
    public enum SlotType
    {
        X = 1,
        Y = 2,
        XY = 3
    }

    /// <summary>
    /// A point of the plane for the convex hull, ordered by x and then by y.
    /// </summary>
    public class Point : Ordered<Point>
    {
        public double x;
        public double y;

        public Point(double x, double y)
        {
            this.x = x;
            this.y = y;
        }

        public override bool Less(Ordered<Point> that)
        {
            Point p = (Point)that;
            return x < p.x || (x == p.x && y < p.y);
        }

        /// <summary>
        /// Twice the signed area of the triangle a, b, c: positive when c lies left of a→b
        /// (counter-clockwise), negative when right, zero when the three are on one line.
        /// </summary>
        public static double Area2(Point a, Point b, Point c)
        {
            return (b.x - a.x) * (c.y - a.y) - (c.x - a.x) * (b.y - a.y);
        }
    }

    /// <summary>
    /// A node of a circular doubly linked list; a new node is a list of one.
    /// </summary>
    public class CDLL<T>
    {
        public T val;
        public CDLL<T> Next;
        public CDLL<T> Prev;

        public CDLL(T val)
        {
            this.val = val;
            Next = this;
            Prev = this;
        }

        /// <summary>
        /// Inserts node after this one and returns it.
        /// </summary>
        public CDLL<T> Append(CDLL<T> node)
        {
            node.Prev = this;
            node.Next = Next;
            Next.Prev = node;
            Next = node;
            return node;
        }

        /// <summary>
        /// Inserts node before this one and returns it.
        /// </summary>
        public CDLL<T> Prepend(CDLL<T> node)
        {
            node.Next = this;
            node.Prev = Prev;
            Prev.Next = node;
            Prev = node;
            return node;
        }

        /// <summary>
        /// Takes this node out of its list.
        /// </summary>
        public void Delete()
        {
            Prev.Next = Next;
            Next.Prev = Prev;
            Next = this;
            Prev = this;
        }

        public int Size()
        {
            int size = 1;
            for (CDLL<T> l = Next; !ReferenceEquals(l, this); l = l.Next)
            {
                size++;
            }
            return size;
        }

        /// <summary>
        /// Copies the values from this node onwards into array, starting at index.
        /// </summary>
        public void CopyInto(T[] array, int index)
        {
            CDLL<T> l = this;
            do
            {
                array[index++] = l.val;
                l = l.Next;
            }
            while (!ReferenceEquals(l, this));
        }
    }

    public static class Polysort
    {
        /// <summary>
        /// Sorts the array in place, smallest first by Ordered.Less.
        /// </summary>
        public static void Quicksort<T>(Ordered<T>[] array)
        {
            Quicksort(array, 0, array.Length - 1);
        }

        private static void Quicksort<T>(Ordered<T>[] array, int low, int high)
        {
            if (low >= high) return;
            Ordered<T> pivot = array[(low + high) / 2];
            int i = low, j = high;
            while (i <= j)
            {
                while (array[i].Less(pivot)) i++;
                while (pivot.Less(array[j])) j--;
                if (i <= j)
                {
                    Ordered<T> swap = array[i];
                    array[i] = array[j];
                    array[j] = swap;
                    i++;
                    j--;
                }
            }
            Quicksort(array, low, j);
            Quicksort(array, i, high);
        }
    }
}
