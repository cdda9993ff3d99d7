using System;
using System.Windows;
using System.Windows.Controls;

namespace Telaio_equivalente.Utility
{
    class Define_snap
    {
        /// <summary>
        /// Tests segment estremo1-estremo2 against segment estremo3-estremo4. intersection is
        /// always set to the crossing of the two infinite lines. inters is true only when both
        /// parameters lie in [0,1], endpoints included. Example: (0,0)-(2,0) and (1,-1)-(1,1) give
        /// u = v = 0.5 and point (1,0).
        /// </summary>
        public void findsnap(Point estremo1, Point estremo2, Point estremo3, Point estremo4, out Point intersection, out bool inters)
        {
            // retrieve the reference components
            //We look for where the line we're building could intersection each segment.
            double x1 = estremo1.X;
            double y1 = estremo1.Y;
            double x2 = estremo2.X;
            double y2 = estremo2.Y;
            double x3 = estremo3.X;
            double y3 = estremo3.Y;
            double x4 = estremo4.X;
            double y4 = estremo4.Y;

            inters = false;

            double a1;
            double a2;

            a1 = (x1 - x3) * (y3 - y4) - (y1 - y3) * (x3 - x4);
            a2 = (x1 - x2) * (y3 - y4) - (y1 - y2) * (x3 - x4);
            // When a2 is zero the lines are parallel and u, v become infinite or NaN; the t check
            // keeps inters false.
            double u = a1 / a2;
            double v = -((x1 - x2) * (y1 - y3) - (y1 - y2) * (x1 - x3)) / ((x1 - x2) * (y3 - y4) - (y1 - y2) * (x3 - x4));
            double t = (x1 - x2) * (y3 - y4) - (y1 - y2) * (x3 - x4);
            intersection = new Point(x1 + u * (x2 - x1), y1 + u * (y2 - y1));

            if (v >= 0.0 & v <= 1.0 & u >= 0.0 & u <= 1.0 & t != 0.0)
            {
                inters = true;
            }
        }
        /// <summary>
        /// Cross product of the two directions, with an absolute tolerance of 1e-10 that is not
        /// scaled by segment length. Collinear segments also count as parallel.
        /// </summary>
        public static Boolean findparal(Point estremo1, Point estremo2, Point estremo3, Point estremo4)    //trova se le rette passanti per le coppie di punti sono parallele
        {
            // retrieve the reference components
            double x1 = estremo1.X;
            double y1 = estremo1.Y;
            double x2 = estremo2.X;
            double y2 = estremo2.Y;
            double x3 = estremo3.X;
            double y3 = estremo3.Y;
            double x4 = estremo4.X;
            double y4 = estremo4.Y;

            double t = (x1 - x2) * (y3 - y4) - (y1 - y2) * (x3 - x4);

            if (t < -0.0000000001 | t > 0.0000000001)
            {
                return false; //non sono parallele
            }
            else
            {
                return true;  //sono parallele
            }


        }

        /// <summary>
        /// Measures to the infinite line through p1 and p2. t is not clamped, so closest may fall
        /// outside the side. Example: pt (1,1), p1 (0,0), p2 (2,0) give closest (1,0) and 1.
        /// </summary>
        public static double FindDistanceToLine(Point pt, Point p1, Point p2, out Point closest)
        {
            //p1 è un estremo del lato, p2 l'altro estremo del lato e pt è il punto nodale della floorload
            //closest è il punto piu vicino sulla retta passante per il lato del pavimento del punto nodale
            //ritorna il quadrato della distanza tra il punto nodale e la retta passante per lato
            double dx = p2.X - p1.X;
            double dy = p2.Y - p1.Y;
            double t = ((pt.X - p1.X) * dx + (pt.Y - p1.Y) * dy) /
                (dx * dx + dy * dy);
            closest = new Point(p1.X + t * dx, p1.Y + t * dy);
            dx = pt.X - closest.X;
            dy = pt.Y - closest.Y;
            return dx * dx + dy * dy;
        }



    }
}
