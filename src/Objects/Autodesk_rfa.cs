/*
 * Pairs a Livello name and a file Path with an Eyeshot ReadFileAsync translator.
 */
namespace Telaio_equivalente.Objects
{
    public class Autodesk_rfa
    {
        public string Livello { get; set; }
        public string Path { get; set; }
        public devDept.Eyeshot.Translators.ReadFileAsync rfa { get; set; }
    }
}
