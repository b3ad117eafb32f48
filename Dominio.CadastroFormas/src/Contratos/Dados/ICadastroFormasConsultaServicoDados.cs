/*
 * Declares the data-level query service for forms, entity types, entities, vehicles grouped by an
 * int key for a user, operations by code list, and tracking history. Several methods take
 * ODataQueryOptions, so filtering, ordering and paging come from the incoming OData query rather
 * than fixed parameters.
 */
namespace Dominio.CadastroFormas.Contratos.Dados
{
    using Contexto.CadastroFormas.Entidades;
    using Dominio.CadastroFormas.ObjetoValor;
    using System;
    using System.Collections.Generic;
    using System.Web.Http.OData.Query;

    public interface ICadastroFormasConsultaServicoDados : IDisposable
    {
        #region [ Consultas para Aplicação Servico de Dados ]
        IEnumerable<FormaOV> CarregarFormas(int codigoEmpresa);
        IEnumerable<TabelasVerticaisEntidades> CarregarTiposEntidades(ODataQueryOptions queryOptions);
        IEnumerable<Forma> ConsultarFormas(ODataQueryOptions queryOptions);
        /// <summary>
        /// Only codigoEmpresa is required; the other filters default to empty, zero, false or null
        /// when omitted.
        /// </summary>
        IEnumerable<FormaOV> ConsultarFormasFiltro(int codigoEmpresa, string descricao = "", int entidade = 0, bool referenciaDefinida = false, bool formaDefinida = false, int? codigoForma = null);

        IEnumerable<EntidadeOV> ConsultarEntidadesPorTipo(string descricao, int codigoTipoEntidade);
        FormaOV CarregarFormasCodigo(int codigoEmpresa, int codigo);

        Dictionary<int, List<Veiculo>> CarregarVeiculosPorUsuario(int codigoUsuario);

        IEnumerable<RastreamentoHistorico> CarregarRastreamentosHistoricos(ODataQueryOptions queryOptions);

        IEnumerable<Operacoes> CarregarOperacoes(List<int> codigos);
        #endregion
    }
}
