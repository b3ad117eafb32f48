/*
 * Reads fleet data for vehicle swaps from a remote service. Each method puts its arguments in a
 * query-string dictionary and fetches a list from a fixed operation path through the injected
 * client. A method reshapes that list only where it sorts, removes duplicates or picks one item.
 */
using System.Collections.Generic;
using InfraEstrutura.Geral;
using Dominio.GestaoFrota.Contratos.Aplicacao;
using Contexto.Operacao.Entidades;
using System.Linq;

namespace Dominio.GestaoFrota.Servicos.Aplicacao
{
    [ActiveClassUnityAplicacao]
    public class GestaoFrotaConsultaServico : IGestaoFrotaConsultaServico
    {
        private readonly IClienteGenerico _client;

        public GestaoFrotaConsultaServico(IClienteGenerico client, ICache cache)
        {
            _client = client;
        }

        public IEnumerable<LinhaTabelaJornadaTrocaVeiculo> CarregarLinhasTabelasComVeiculos(int codigoUsuario)
        {
            var parametrosGet = new Dictionary<string, string>();

            parametrosGet["codigoUsuario"] = codigoUsuario.ToString();

            var retorno = _client.GetListaObjeto<LinhaTabelaJornadaTrocaVeiculo>("Operacao/Consulta/CarregarLinhasTabelasComVeiculos", parametrosGet);

            if (retorno != null)
                return retorno.OrderBy(r => r.IdentificadorLinha).ThenBy(r => r.IdentificadorTabela).ThenBy(r => r.IdentificadorJornada).ThenBy(r => r.DescricaoLinha).ThenBy(r => r.Codigo).GroupBy(r => r.Codigo).Select(grupo => grupo.First());
            else
                return retorno;

        }

        public void Dispose()
        {
            _client.Dispose();
        }

        public LinhaTabelaJornadaTrocaVeiculo CarregarLinhaTabela(int codigoUsuario, int codigoLinhaTabela)
        {
            var parametrosGet = new Dictionary<string, string>();

            parametrosGet["codigoUsuario"] = codigoUsuario.ToString();
            parametrosGet["codigoLinhaTabela"] = codigoLinhaTabela.ToString();

            var retorno = _client.GetListaObjeto<LinhaTabelaJornadaTrocaVeiculo>("Operacao/Consulta/CarregarLinhaTabelaParaGestaoFrota", parametrosGet);

            // Only the first item is used, and an empty or null list gives null.
            if (retorno != null)
                return retorno.FirstOrDefault();
            else
                return null;
        }

        public IEnumerable<Veiculo> CarregarVeiculosDisponiveis(int codigoUsuario)
        {
            var parametrosGet = new Dictionary<string, string>();

            parametrosGet["codigoUsuario"] = codigoUsuario.ToString();

            // The client's list is returned unchanged, including null.
            return _client.GetListaObjeto<Veiculo>("Operacao/Consulta/CarregarVeiculosDisponiveisTrocaLinhaTabela", parametrosGet);
        }

        public IEnumerable<LinhaJornadaTrocaVeiculo> CarregarJornadasTrocasEfetuadas(System.DateTime dataReferencia)
        {
            var parametrosGet = new Dictionary<string, string>();

            // The "u" format writes yyyy-MM-dd HH:mm:ssZ without converting to UTC, so a local
            // time is sent marked as universal.
            parametrosGet["dataAte"] = dataReferencia.ToString("u");

            return _client.GetListaObjeto<LinhaJornadaTrocaVeiculo>("Operacao/Consulta/CarregarJornadasTrocasEfetuadas", parametrosGet);
        }
    }

}
