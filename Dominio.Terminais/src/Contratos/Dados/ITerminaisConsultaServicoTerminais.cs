using Dominio.Terminais.ObjetoValor;
using Dominio.Terminais.ObjetoValor.PainelFinal;
using InfraEstrutura;
using System.Collections.Generic;

namespace Dominio.Terminais.Contratos.Dados
{
    /// <summary>
    /// Does not extend IDisposable but declares its own Dispose, so it cannot be used in a using
    /// statement through this type.
    /// </summary>
    public interface ITerminaisConsultaServicoTerminais
    {
        void Dispose();

        #region Terminais

        #region Paineis

        /// <summary>
        /// Método para carregar os paineis ativos
        /// </summary>
        List<PainelAtivo> CarregarPaineisAtivos();

        #endregion Paineis

        #region Veiculo Cadeirate

        /// <summary>
        /// Método para carregar o veiculo ativo pelo codigo
        /// </summary>
        VeiculoCadeirante CarregarVeiculo(int codigoVeiculo);

        #endregion Veiculo Cadeirate

        #region Linhas

        /// <summary>
        /// Método para carregar o identificador do terminal pelo codigo da entidade.
        /// </summary>
        string CarregarIdentificadorTerminal(int codigoGrupoEntidade);

        /// <summary>
        /// Resolves a terminal from its string code.
        /// </summary>
        string CarregarTerminal(string codigo);

        /// <summary>
        /// All terminals, without a company filter.
        /// </summary>
        List<ObjetoValor.Terminais> CarregarTerminais();

        /// <summary>
        /// Line lookup without a company. CarregarDescricaoLinhaPorEmpresa is the company-scoped
        /// variant.
        /// </summary>
        LinhaModelTerminais CarregarDescricaoLinha(string identificadorLinha);

        #endregion Linhas

        /// <summary>
        /// Batch form of CarregarIdentificadorTerminal for several entity group codes.
        /// </summary>
        List<ObjetoValor.Terminais> CarregarIdentificadorTerminalLista(List<int> codigoGrupoEntidade);

        /// <summary>
        /// Método para carregar o veiculo fecv ativo pelo codigo
        /// </summary>
        VeiculoCadeirante CarregarVeiculoFcv(int codigoFCV);

        /// <summary>
        /// The line code is nullable, so the distance may be requested without a line.
        /// </summary>
        PlataformaDistanciaTerminal CarregarPlataformaDistancia(int cdGrupoEnlaceAtual, int cdGrupoProximoEnlace, int? codigoLinha);

        #endregion Terminais

        #region Ferramentas

        /// <summary>
        /// Método para carregar as fcvs inativas que não estão setadas nos terminais;
        /// </summary>
        IEnumerable<FcvInativa> CarregarFcvInativasTerminais(int tempoLimite);
        #endregion Ferramentas
        /// <summary>
        /// Company-scoped version of CarregarDescricaoLinha.
        /// </summary>
        LinhaModelTerminais CarregarDescricaoLinhaPorEmpresa(string identificadorLinha, int codigoEmpresa);
    }
}
