using System.Collections.Generic;
using System.Windows.Media.Media3D;
using System.Windows;

namespace Telaio_equivalente
{
    public static class Gv
    {
        /// <summary>
        /// Shared by every caller for the whole process. Nothing here clears these lists, and
        /// List&lt;T&gt; is not safe for concurrent writes.
        /// </summary>
        public static List<Nodes> ListNodes = new List<Nodes>();
        public static List<Spandrels> ListSpandrels = new List<Spandrels>();
        public static List<Piers> ListPiers = new List<Piers>();
    }

    // Proprietà generiche
    public struct Nodes
    {
        public string Name { get; set; }            // Nome del nodo
        public string LvlName { get; set; }          // Nome del livello
        public Point3D Coord { get; set; }          // Coordinateo centroide nel piano orizzontale

        /// <summary>
        /// List properties are null on a default instance. Copying the struct shares the same list,
        /// so adding through one copy shows in the other.
        /// </summary>
        public List<string> Piers { get; set; }     // nome del/i maschi che iniziano da quel nodo
        public List<int> facade { get; set; }     // indice della/e facciata/e a cui appartiene il nodo
    }
    
   
    public struct Spandrels
    {
        public string Name { get; set; }            // Nome spandrel
        public Point3D Centroid { get; set; }       // Coordinateo centroide
        public Point3D NodeI { get; set; }          // Punto nodo i
        public Point3D NodeJ { get; set; }          // Punto nodo j
        public double H { get; set; }               // Altezza
        public int Level { get; set; }              // Piano di appartenenza della trave
        /// <summary>
        /// Marks a beam that shares its level with another beam in the same Facade and must be
        /// joined with it.
        /// </summary>
        public bool merged { get; set; }            // Vero se trave da unire
        public Point3D Offset_I { get; set; }       // Offset al nodo I
        public Point3D Offset_J { get; set; }       // Offset al nodo J
        public string FEMNodeI { get; set; }       // Da usare se offset calcolato a traverso interpolazione
        public string FEMNodeJ { get; set; }       // Da usare se offset calcolato a traverso interpolazione
    }

   
    /// <summary>
    /// This is a struct, so an element read from a List is a copy. Change the copy and store it
    /// back at its index, or the edit is lost.
    /// </summary>
    public struct Piers
    {
        public string Name { get; set; }            // Nome maschio
        /// <summary>
        /// Plan coordinates only. Vertical position comes from H, Ztop and Centroid.
        /// </summary>
        public System.Windows.Point NodeI { get; set; }          // Punto nodo i
        public System.Windows.Point NodeJ { get; set; }          // Punto nodo j
        public Point3D Centroid { get; set; }       // Coordinateo centroide
        public double Thickness { get; set; }       // Spessore
        public double H { get; set; }               // Altezza
        public int IDwall { get; set; }             // Identificativo della parete/facciata in cui insiste il maschio
        public int IDfacade { get; set; }           // Identificativo generale della parete/facciata in cui insiste il maschio
        /// <summary>
        /// Kept as a pair with SenDir. For a pier at 45° both are about 0.7071.
        /// </summary>
        public double CosDir { get; set; }           // Coseno direzionale del maschio rispetto orizzonadatele
        public double SenDir { get; set; }           // Seno direzionale del maschio rispetto orizzontale
        public Point3D Offset_bot { get; set; }     // Offset al nodo base
        public Point3D Offset_top { get; set; }     // Offset al nodo top
        public string FEMNodeI { get; set; }       // Da usare se offset calcolato a traverso interpolazione
        public string FEMNodeJ { get; set; }       // Da usare se offset calcolato a traverso interpolazione
        public string lvlname { get; set; }
        public double Ztop { get; set; }
        public List<string> InterNode { get; set; } // nome Nodi interferenti top
        public List<string> InterNodeBase { get; set; } // nome Nodi interferenti base
        public List<string> InterPier { get; set; } // nome Pier interferenti base 
    }

    public struct ElasticBeam
    {
        public string Name { get; set; }            // Nome ElasticBeamColumn
        public string FEMNodeI { get; set; }       // Da usare se offset calcolato a traverso interpolazione
        public string FEMNodeJ { get; set; }       // Da usare se offset calcolato a traverso interpolazione
    }


    public struct Openings
    {
        public System.Windows.Point NodeI { get; set; }          // Estremo nodo i
        public System.Windows.Point NodeJ { get; set; }          // Estremo nodo j
        public System.Windows.Point NodeI_Rot { get; set; }      // Estremo nodo i ruotato
        public System.Windows.Point NodeJ_Rot { get; set; }      // Estremo nodo j ruotato
        public double H_bot { get; set; }           // Altezza quota base
        public double H_top { get; set; }           // Altezza quota top
        public int IDwall { get; set; }             // Identificativo della parete/facciata in cui insiste il maschio
        public double CosDir { get; set; }           // Coseno direzionale del maschio rispetto orizzonadatele
        public double SenDir { get; set; }           // Seno direzionale del maschio rispetto orizzontale
    }


    public struct Facade
    {
        public List<int> IDwall { get; set; }           // id delle facciate su cui è identificata la trave
        /// <summary>
        /// One entry per level is expected. Entries on the same level are flagged through
        /// Spandrels.merged to be joined.
        /// </summary>
        public List<Spandrels> Spandrel { get; set; }   // Elenco travi [uguale al numero di livelli] appartenente alla fascia (se ci sono più travi sullo stesso livello sono da unire)
    }
}
