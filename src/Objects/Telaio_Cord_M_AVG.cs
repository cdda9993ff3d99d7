/*
 * Holds the same members as Telaio_Cord_M, with ID_mat declared last, as a separate type with no
 * conversion defined between the two; it only stores values.
 */
using System.Windows.Media.Media3D;

namespace Telaio_equivalente.Objects
{
    public class Telaio_Cord_M_AVG
    {
        public string NameP { get; set; }

        public string NameC { get; set; }

        public string NameCSection { get; set; }

        public Point3D NodoC_sx_M { get; set; }

        public Point3D NodoC_dx_M { get; set; }

        public Point3D Nodo1C_M { get; set; }

        public Point3D Nodo2C_M { get; set; }

        public string NameNodo1 { get; set; }

        public string NameNodo2 { get; set; }

        public string NameNodo_sx { get; set; }

        public string NameNodo_dx { get; set; }


        public int ID_mat { get; set; }



    }
}
