/*
 * One photo of a blocked-road report, with code, identifier and the photo as text.
 */
namespace Dominio.Setores.ObjetoValor
{
    public class ViaObstruidaFoto
    {
        public int Codigo { get; set; }
        public string Identificador { get; set; }
        public string Foto { get; set; }
    }
}
