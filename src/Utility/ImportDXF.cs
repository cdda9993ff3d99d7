using Microsoft.Win32;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Telaio_equivalente.Utility
{
    class ImportDXF
    {
        //questa funzione serve ad identificare quante linee sono presenti nel file dxf
        public int getdxf(string[] datidxf)
        {
            // Only entries exactly equal to "LINE" count, with no trimming. The result sizes the
            // array in formamatrice and must match its own count.
            int cline=0;

            foreach (string line in datidxf)
            {
                switch (line)
                {
                    case "LINE":
                        cline++;
                        break;
                    default:
                        break;
                }
            }

            return cline;
        }

        //questa funzione forma una matrice nn *6 contenente tutti i dati delle linee del dxf
        //  colonna 0 -> x iniziale
        //  colonna 1 -> y iniziale
        //  colonna 2 -> z iniziale
        //  colonna 3 -> x finale
        //  colonna 4 -> y finale
        //  colonna 5 -> z finale
        //  ogni riga è una linea del file dxf
        public double [,] formamatrice(string[] datidxf, int num)
        {
            //datidxf -> vettore contenente ogni singolo parametro del file dxf
            //num-> numero di linee presenti nel dxf
            double[,] dxf_line_coord = new double[num, 6];
            // The offsets assume the same fixed layout after every "LINE" marker, with each value
            // on the entry after its group code. A shorter entity near the end of the file throws
            // IndexOutOfRangeException.
            int i = 0;

            for (int j = 0; j < datidxf.Length; j++)
            {
                switch (datidxf[j])
                {
                    case "LINE":
                        dxf_line_coord[i, 0] = Convert.ToDouble(datidxf[j + 12]);
                        dxf_line_coord[i, 1] = Convert.ToDouble(datidxf[j + 14]);
                        dxf_line_coord[i, 2] = Convert.ToDouble(datidxf[j + 16]);
                        dxf_line_coord[i, 3] = Convert.ToDouble(datidxf[j + 18]);
                        dxf_line_coord[i, 4] = Convert.ToDouble(datidxf[j + 20]);
                        dxf_line_coord[i, 5] = Convert.ToDouble(datidxf[j + 22]);
                        i++;
                        break;
                    default:
                        break;
                }
            }

            return dxf_line_coord;
        }

    }
}
