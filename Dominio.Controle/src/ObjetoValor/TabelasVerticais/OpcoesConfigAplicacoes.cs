/*
 * One choice offered by a configuration item, with its code, group code, description and mobile
 * identifier.
 */
using System.Net.Http;


namespace Dominio.Controle.ObjetoValor.TabelasVerticais
{
    public class OpcoesConfigAplicacoes
    {
        public int CodigoGrupo { get; set; }
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public string IdentificadorMobile { get; set; }

    }
}
