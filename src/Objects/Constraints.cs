/*
 * Groups a NameFL, a Nodo_master name and slave node names, whose list starts empty rather than
 * null.
 */
using System.Collections.Generic;
using static Telaio_equivalente.MainWindow;

namespace Telaio_equivalente.Objects
{
    public class Constraints
    {
        public string NameFL { get; set; }
        public string Nodo_master { get; set; }
        public List<string> List_node_slave = new List<string>();
    }
}
