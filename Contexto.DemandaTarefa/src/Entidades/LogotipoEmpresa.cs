/*
 * Holds a company's logo as a raw byte array keyed by CodigoEmpresa.
 */
namespace Contexto.DemandaTarefa.Entidades
{
    public class LogotipoEmpresa
    {
        public int CodigoEmpresa { get; set; }
        public byte[] Logotipo { get; set; }
    }
}
