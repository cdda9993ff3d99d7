/*
 * Ranks points by straight-line distance from a reference point and returns their original
 * indices, nearest first.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace Telaio_equivalente
{
    public static class UtilGG
    {
        public static int[] ReorderList(List<Point> List, Point point)
        {
            double[] distance = new double[List.Count];
            int[] result = new int[List.Count];
            for (int i = 0; i < List.Count; i++)
            {
                double x1 = List[i].X - point.X;
                double y1 = List[i].Y - point.Y;

                distance[i] = Math.Sqrt(x1 * x1 + y1 * y1);

                result[i] = i;
            }
            // Sorts the distances and moves the indices along with them, so distances 5, 2, 3 give
            // 1, 2, 0; equal distances come out in no guaranteed order.
            Array.Sort(distance, result);
            return result;
        }
    }

}
