/*
 * Describes a Cordoli section through numeric properties and two material name strings, all
 * settable. The copy constructor builds a separate duplicate of another instance, and the empty
 * constructor lets callers fill values through object initializers.
 */
using static Telaio_equivalente.MainWindow;

namespace Telaio_equivalente.Objects
{
    public class Cordoli
    {
        public string Name { get; set; }
        public double Altezza { get; set; }
        public double Base { get; set; }
        public double Copriferro { get; set; }
        public double Nfinf { get; set; }
        public double Fiinf { get; set; }
        public double Nfsup { get; set; }
        public double Fisup { get; set; }
        public double Nbr { get; set; }
        public double Pstaff { get; set; }
        public double Fistaff { get; set; }
        public string MaterialeCls { get; set; }
        public string MaterialeAcc { get; set; }

        /// <summary>
        /// Copies all thirteen properties. Each is a double or an immutable string, so later edits
        /// to the copy never change prevMat. A null prevMat throws NullReferenceException.
        /// </summary>
        public Cordoli(Cordoli prevMat)
        {
            Name = prevMat.Name;
            Altezza = prevMat.Altezza;
            Base = prevMat.Base;
            Copriferro = prevMat.Copriferro;
            Nfinf = prevMat.Nfinf;
            Fiinf = prevMat.Fiinf;
            Nfsup = prevMat.Nfsup;
            Fisup = prevMat.Fisup;
            Nbr = prevMat.Nbr;
            Pstaff = prevMat.Pstaff;
            Fistaff = prevMat.Fistaff;
            MaterialeCls = prevMat.MaterialeCls;
            MaterialeAcc = prevMat.MaterialeAcc;
        }

        /// <summary>
        /// Needed because declaring the copy constructor removes the implicit parameterless one.
        /// </summary>
        public Cordoli()
        {
        }

    }
}
