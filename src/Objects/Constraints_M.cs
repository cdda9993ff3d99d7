/*
 * Like Constraints, but it carries its own NomeConstraints and keeps several NameFL entries; both
 * lists start empty rather than null.
 */
using System.Collections.Generic;
using static Telaio_equivalente.MainWindow;

namespace Telaio_equivalente.Objects
{
    public class Constraints_M
    {
        public string NomeConstraints { get; set; }
        public string Nodo_master { get; set; }
        public List<string> NameFL = new List<string>();
        public List<string> List_node_slave = new List<string>();
    }
}
