/*
 * One application entry with its code, description, group code and mobile identifier.
 */
using System.Net.Http;


namespace Dominio.Controle.ObjetoValor.TabelasVerticais
{
    public class Aplicacoes
    {
        public int CodigoGrupo { get; set; }
        public string Descricao { get; set; }
        public int Codigo { get; set; }
        public string IdentificadorMobile { get; set; }
    }
}
