/*
 * Plain data record for a vehicle: codes, identifier, type, company, and Cadeirante text.
 */
namespace SinoticoTerminais.Entidades
{
    public class PainelGestaoVeiculos
    {
        public int Codigo { get; set; }
        public string Identificador { get; set; }
        public int CodigoTipo { get; set; }
        public int CodigoEmpresa { get; set; }
        public string Cadeirante { get; set; }
    }
}
