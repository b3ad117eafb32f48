/*
 * Identifies a fiscal by matricula and name, with a TipoFiscal classification.
 */
namespace Dominio.DemandaTarefa.ObjetoValor.Rest.Resposta
{
    public class Fiscal
    {
        public string Matricula { get; set; }

        public string Nome { get; set; }

        public TipoFiscal Tipo { get; set; }
    }
}
