/*
 * Fetches, for one user code, a dictionary mapping integer keys to vehicle lists from the shared
 * query client.
 */
using System.Collections.Generic;
using Contexto.Comum.Entidades;

namespace Dominio.Comum.Servicos.Aplicacao
{
    public partial class ComumConsultaServico
    {
        public Dictionary<int, List<Veiculo>> CarregarVeiculosPorOperacao(int codigoUsuario)
        {
            Dictionary<string, string> parametros = new Dictionary<string, string>();

            parametros["codigoUsuario"] = codigoUsuario.ToString();

            // The whole dictionary is deserialised in one GET call.
            return _client.GetObject<Dictionary<int, List<Veiculo>>>("Comum/Consulta/CarregarVeiculosPorOperacao", parametros);
        }
    }
}
