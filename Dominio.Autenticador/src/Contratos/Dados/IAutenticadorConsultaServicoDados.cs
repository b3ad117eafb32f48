/*
 * The authenticator's data-level read contract. Most lookups take ODataQueryOptions, so each
 * caller supplies its own filter, ordering and paging through the OData query options instead of
 * relying on a fixed query. Several of these calls return sequences even when the name suggests
 * one item. The contract also inherits the per-user cache lookups of
 * IAutenticadorConsultaServicoDadosBDCache and is disposable.
 */
using System;
using System.Collections.Generic;
using InfraEstrutura;
using System.Web.Http.OData.Query;
using Dominio.Autenticador.ObjetoValor;
using Dominio.Comum.Enumeradores;
using Contexto.Comum.Entidades;

namespace Dominio.Autenticador.Contratos.Dados
{
    public interface IAutenticadorConsultaServicoDados : IAutenticadorConsultaServicoDadosBDCache, IDisposable 
    {
        /// <summary>
        /// This overload takes OData options, while the overload below takes only a user code.
        /// </summary>
        IEnumerable<AplicativoDalnolia> CarregarAplicativosDalnolia(ODataQueryOptions filtro);
        IEnumerable<Usuario> CarregarUsuariosPorEmpresa(ODataQueryOptions filtro);
        IEnumerable<UsuarioAutenticador> CarregarUsuariosAtivos(ODataQueryOptions filtro);
        IEnumerable<AplicativoDalnolia> CarregarAplicativosDalnolia(int codigoUsuario);
        /// <summary>
        /// Returns a single UsuarioAutenticador, while CarregarPastaPorCodigo below returns a
        /// sequence, so callers handle zero or more folders there.
        /// </summary>
        UsuarioAutenticador CarregarUsuarioPorCodigo(int codigoUsuario);
        IEnumerable<UsuarioAutenticador> CarregarUsuarioAutenticador(ODataQueryOptions queryOptions);
        IEnumerable<UsuarioAplicativos> CarregarAplicativosPorPasta(ODataQueryOptions queryOptions);
        IEnumerable<UsuarioAplicativos> CarregarAplicativosPorAutenticador(ODataQueryOptions queryOptions);
        IEnumerable<PastaAutenticador> CarregarPastaPorCodigo(ODataQueryOptions queryOptions);
        IEnumerable<PastaAutenticador> CarregarPastasFilhas(ODataQueryOptions queryOptions);
        IEnumerable<UsuarioAutenticador> CarregaUsuarioPorLogin(ODataQueryOptions queryOptions);
        VinculoUsuarioAplicativo CarregarGuidPorAplicativo(int codigoUsuario, int codigoAplicativo);
        IEnumerable<UsuarioAutenticador> CarregarUsuarioPorGuid(ODataQueryOptions queryOptions);
        /// <summary>
        /// Takes only a folder code and returns AcessosUsuarioOV, the same shape as
        /// ConsultarAplicativosPorPasta on the application read contract.
        /// </summary>
        AcessosUsuarioOV CarregarAplicativosUsuarioPorPasta(int codigoPasta);
        IEnumerable<VinculoUsuarios> CarregarVinculoUsuarioPorCodigos(int codigoUsuarioAutenticador, int codigoEmpresa);
        IEnumerable<VinculoUsuarios> CarregarVinculoUsuario(int codigoUsuarioAutenticador);
        IEnumerable<VinculoUsuarios> CarregarVinculosUsuarios(ODataQueryOptions queryOptions);
        IEnumerable<Usuario> CarregarUsuarios(ODataQueryOptions queryOptions);
        IEnumerable<Empresa> CarregarEmpresas(ODataQueryOptions queryOptions);
        IEnumerable<UsuarioUrl> CarregarUsuarioUrlPorGuid(ODataQueryOptions queryOptions);
        IEnumerable<FiltroUsuarioVeiculo> CarregarFiltrosUsuariosVeiculos(ODataQueryOptions queryOptions);
        IEnumerable<FiltroUsuario> CarregarFiltrosUsuarios(ODataQueryOptions queryOptions);
       
        IEnumerable<UsuarioDashboard> CarregarUsuariosDashboard();

        /// <summary>
        /// Has the same signature as ProcessoEsqueceuSenha on IAutenticadorConsultaServico and
        /// returns a RespostaComando from a read contract.
        /// </summary>
        RespostaComando ProcessoEsqueceuSenha(string userName);
    }
}
