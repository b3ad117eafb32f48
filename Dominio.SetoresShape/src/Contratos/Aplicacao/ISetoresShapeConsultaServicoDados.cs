/*
 * Defines the data-access queries. Several mirror the application query service one to one, while
 * others return raw records such as last periodic points, linked operations and control groups.
 * Two of the methods accept the OData query options of a Web API request.
 */
using System;
using System.Collections.Generic;
using Contexto.SetoresShape.Entidades;
using Dominio.SetoresShape.Comandos;
using Dominio.SetoresShape.ObjetoValor;
using InfraEstrutura.Geral.CQRS.Comando;
using System.Web.Http.OData.Query;

namespace Dominio.SetoresShape.Contratos.Aplicacao
{
    public interface ISetoresShapeConsultaServicoDados
    {
        IEnumerable<Setor> CarregarSetoresAreasECoordenadas();
        IEnumerable<VeiculoItemGrid> CarregarVeiculosParaGrid();
        IEnumerable<VeiculoPeriodico> CarregarUltimosPeriodicos();
        IEnumerable<OperacaoVinculadaVeiculo> CarregarOperacoesVinculadasVeiculos();
        ConfiguracaoMarker CarregarConfiguracaoMarkerUsuario(int codigoUsuario, int codigoEmpresa);
        UsuarioConfiguracao CarregarConfiguracaoUsuario(int codigoEmpresa);
        IEnumerable<TipoVeiculo> CarregarTiposVeiculos(ODataQueryOptions queryOptions);
        VeiculoItemGrid CarregarVeiculosParaGridDetalhes(int codigoVeiculo);
        /// <summary>
        /// Only metros and codigoVeiculo are required. distancia, fator, the two date bounds and
        /// rhLast default to 0, 1, null and null.
        /// </summary>
        IEnumerable<RastreamentoHistorico> CarregarRastreamentoHistoricoPorMetros(int metros, int codigoVeiculo, double distancia = 0, int fator = 1, DateTime? dataHora = null, DateTime? dataHoraMax = null, RastreamentoHistorico rhLast = null);
        IEnumerable<RastreamentoHistorico> CarregarHistoricoVeiculo(ODataQueryOptions queryOptions);
        IEnumerable<GrupoControleVeiculo> CarregarGruposControleVeiculos();
        IEnumerable<TipoVeiculo> CarregarTiposVeiculosConfiguracaoUsuario(int codigoEmpresa);
    }
}
