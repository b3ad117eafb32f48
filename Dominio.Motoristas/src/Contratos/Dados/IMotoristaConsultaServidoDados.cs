/*
 * Declares the data-layer reads behind the query service. Its signatures mostly mirror
 * IMotoristaConsultaServico, with three differences: configurations are loaded through
 * ODataQueryOptions instead of a company code, a single convocação is read by code and company,
 * and CarregarEmpresas returns Empresa records. Like the other contracts, it is IDisposable.
 */
using Contexto.Motoristas.Entidades;
using Contexto.Motoristas.Projecoes.Avisos;
using Contexto.Motoristas.Projecoes.Detalhamentos;
using Contexto.Motoristas.Projecoes.Relatorios;
using Dominio.Comum.ObjetoValor;
using Dominio.Motoristas.ObjetoValor;
using System;
using System.Collections.Generic;
using System.Web.Http.OData.Query;

namespace Dominio.Motoristas.Contratos.Dados
{
    public interface IMotoristaConsultaServidoDados : IDisposable
    {
        IEnumerable<ConvocacaoMotoristaOV> CarregarConvocacoes(int codigoEmpresa, int codigousuario);
        ConfiguracaoConvocacao CarregarConfiguracaoConvocacao(int codigoEmpresa);
        IEnumerable<ConfiguracaoConvocacao> CarregarConfiguracoesConvocacao(ODataQueryOptions queryOptions);
        GeralFiltroConvocacao CarregarConvocacoesFiltro(FiltroConvocacao filtro);
        IEnumerable<ItemSelecionavel> CarregarTiposAlarmesMotorista(int codigoEmpresa);
        ConvocacaoMotoristaOV CarregarConvocacao(int codigoConvocacao, int codigoEmpresa);
        IEnumerable<AlarmesConvocacaoOV> CarregarAlarmesConvocacao(int codigoConvocacao);
        IEnumerable<Empresa> CarregarEmpresas();
        IEnumerable<AnexoConvocacao> CarregarAnexosConvocacao(int codigoConvocacao);
    }

}
