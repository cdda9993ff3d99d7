/*
 * Holds process-wide settings and material lists as public static fields, so every part of the
 * program reads and changes the same values. TempVar keeps a second set of the four material
 * lists.
 */
using System.Collections.Generic;
using Telaio_equivalente.Objects;
using System.Windows.Media.Media3D;

namespace Telaio_equivalente
{
    public class Variables
    {
        public Variables()
        {
        }

        public static List<Mat_mur> Mat_murList = new List<Mat_mur>();
        public static List<Mat_cls> Mat_clsList = new List<Mat_cls>();
        public static List<Mat_acc> Mat_accList = new List<Mat_acc>();
        public static List<Cordoli> Mat_cordoliList = new List<Cordoli>();

        public static string[] Mat_selected = new string[4];

        /// <summary>
        /// Height threshold for Fasce: those with H below it get no nodes in crea_nodi_M_AVG and
        /// keep no node alive in the Checknodi methods.
        /// </summary>
        public static double Hmin = 0.05;
        public static double Elas_H = 0.3;
        public static double Elas_B = 0.003;
        public static double Elas_E = 300000000000000000;
        public static int round = 6;
        public static bool cap_split = false;

    }

    public class TempVar
    {
        public TempVar()
        {
        }

        public static List<Mat_mur> Mat_murListTemp = new List<Mat_mur>();
        public static List<Mat_cls> Mat_clsListTemp = new List<Mat_cls>();
        public static List<Mat_acc> Mat_accListTemp = new List<Mat_acc>();
        public static List<Cordoli> Mat_cordoliListTemp = new List<Cordoli>();
    }
}
