/*
 * Pairs a folder code with its new description text, stored unchanged.
 */
using InfraEstrutura.Geral;

namespace Dominio.Autenticador.Especificacao.Comandos
{
    /// <summary>
    /// Renomeia e pasta
    /// </summary>
    public class RenomearPastaComando : Comando
    {
        public RenomearPastaComando(int codigoPasta, string descricao)
        {
            CodigoPasta = codigoPasta;
            Descricao = descricao;
        }

        public int CodigoPasta { get; set; }
        
        public string Descricao { get; set; }
    }
}
