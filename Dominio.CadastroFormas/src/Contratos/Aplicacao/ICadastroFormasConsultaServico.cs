namespace Dominio.CadastroFormas.Contratos.Aplicacao
{
    using Contexto.CadastroFormas.Entidades;
    using Dominio.CadastroFormas.ObjetoValor;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Application-level shape queries with plain parameters and no OData options.
    /// </summary>
    public interface ICadastroFormasConsultaServico : IDisposable
    {
        #region [ Consultas para Aplicação Servico ]
        IEnumerable<FormaOV> CarregarFormas(int codigoEmpresa);
        IEnumerable<TabelasVerticaisEntidades> CarregarTiposEntidades();
        /// <summary>
        /// Returns entities rather than FormaOV, unlike the other shape queries here.
        /// </summary>
        IEnumerable<Forma> CarregarFormasPorIdentificadorEDescricao(string identificador, string descricao);

        /// <summary>
        /// Consulta as formas no banco conforme parametros passados
        /// </summary>
        /// <param name="codigoEmpresa">Codigo da empresa que possui a forma</param>
        /// <param name="descricao">Descrição da forma a ser pesquisada</param>
        /// <param name="entidade">codigo da entidade que esta forma esta vinculada</param>
        /// <param name="referenciaDefinida">Identifica se esta forma já esta sendo usada</param>
        /// <param name="formaDefinida">Identifica se esta forma foi criada para uso no next</param>
        IEnumerable<FormaOV> CarregarFormasFiltro(int codigoEmpresa, string descricao, int entidade, bool referenciaDefinida, bool formaDefinida);

        IEnumerable<EntidadeOV> CarregarEntidadesPorTipoEDescricao(string descricao, int codigoTipoEntidade);
        FormaOV CarregarFormasCodigo(int codigoEmpresa, int codigo);

        /// <summary>
        /// The dictionary key is an int; the parameter passed in is a user code, though the name
        /// refers to operations.
        /// </summary>
        Dictionary<int, List<Veiculo>> CarregarVeiculosPorOperacao(int codigoUsuario);

        /// <summary>
        /// Looks up one vehicle's history between the start and end date-times.
        /// </summary>
        List<HistoricoOV> CarregarHistoricoPorData(int codigoVeiculo, DateTime dataHoraInicio, DateTime dataHoraFim);

        /// <summary>
        /// Loads operations matching the given list of codes.
        /// </summary>
        IEnumerable<Operacoes> CarregarOperacoes(List<int> codigosOperacoes);
        #endregion
    }
}
