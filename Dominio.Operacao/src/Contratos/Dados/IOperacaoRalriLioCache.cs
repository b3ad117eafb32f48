using System.Collections.Generic;
using Dominio.Operacao.ObjetoValor;
using Contexto.Operacao.Entidades;

namespace Dominio.Operacao.Contratos.Dados
{
    /// <summary>
    /// Cache contract for schedules (FCVs), filters, alarm lists and bus stops, kept separate from
    /// the database-facing services. Storage, eviction and lookup methods come in single-item and
    /// list forms, and the single-item methods act on one FCV code, so updating one FCV should not
    /// require reloading them all. RemoverFCVs clears every cached FCV, so use RemoverFCV when only
    /// one entry changed. CarregarFiltros takes plain int lists where the query service takes
    /// UsuarioLinhas objects, so callers must project the user's lines to their codes first. The
    /// paged load takes first and skip as ints with no defined range, so callers must supply
    /// consistent, non-negative paging values. AtualizarListaAlarmes replaces the alarm list on a
    /// cached FCV, so the list passed must be complete and not just the changed alarms.
    /// </summary>
    public interface IOperacaoRalriLioCache
    {
        /// <summary>
        /// OPERACAO - Carrega todos FCVs
        /// </summary>
        /// <returns>Lista dos FCVs</returns>
        List<FcvOP> CarregarFCVs();

        /// <summary>
        /// OPERACAO - Carregar FCVs por código
        /// </summary>
        /// <param name="fcvs">Lista de códigos dos FCVs</param>
        /// <returns>Lista de entidades do tipo FCV</returns>
        List<FcvOP> CarregarFCVsPorCodigos(List<int> fcvs);

        /// <summary>
        /// OPERACAO - Carregar FCVs ativas/inativas
        /// </summary>
        /// <returns>Lista de FCVs</returns>
        IEnumerable<FcvOP> CarregarFCVsAtivasInativas();

        /// <summary>
        /// OPERACAO - Carrega FCV por código
        /// </summary>
        /// <param name="codigoFCV">Código da FCV</param>
        /// <returns>Entidade FCV</returns>
        FcvOP CarregarFCV(int codigoFCV);

        /// <summary>
        /// OPERACAO - Armazena FCVs
        /// </summary>
        /// <param name="fcvs">Lista de entidades FCV</param>
        void ArmazenarFCVs(List<FcvOP> fcvs);

        /// <summary>
        /// OPERACAO - Armazenar FCV
        /// </summary>
        /// <param name="fcv">Entidade de FCV</param>
        void ArmazenarFCV(FcvOP fcv);

        /// <summary>
        /// OPERACAO - Remover todas FCVS do cache
        /// </summary>
        void RemoverFCVs();

        /// <summary>
        /// OPERACAO - Remover FCV por código
        /// </summary>
        /// <param name="codigoFCV">Código da FCV</param>
        void RemoverFCV(int codigoFCV);

        /// <summary>
        /// OPERACAO - Carrega Filtros Cache
        /// </summary>
        /// <param name="operacoesUsuario">Lista de operações do usuário</param>
        /// <param name="list">Lista de linhas do usuário</param>
        /// <param name="codigoEmpresa">Código da empresa</param>
        /// <returns>Lista de data</returns>
        FiltrosDisponiveisOP CarregarFiltros(List<int> operacoesUsuario, List<int> list, int codigoEmpresa);

        /// <summary>
        /// OPERACAO - Carregar FCVs ativas/inativas paginadas
        /// </summary>
        /// <returns>Lista de FCVs</returns>
        IEnumerable<FcvOP> CarregarFCVsAtivasInativasPaginadas(int first, int skip);

        /// <summary>
        /// OPERACAO - Atualizar lista de alarmes na fcv do cache
        /// </summary>
        /// <param name="codigoFCV">Código da fcv</param>
        /// <param name="alarmes">Lista de Alarmes atualizada</param>
        void AtualizarListaAlarmes(int codigoFCV, List<VeiculoAlarme> alarmes);

        /// <summary>
        /// OPERACAO - Carregar Ponto de Ônibus
        /// </summary>
        /// <param name="pontos">Ponto de Ônibus</param>
        void AdicionarCargaPontosOnibus(List<LinhaEnlacePontoOnibusOP> pontos);

        /// <summary>
        /// OPERACAO - Carregar Ponto de Ônibus
        /// </summary>
        /// <param name="codigoLinha">Código da Linha</param>
        /// <param name="codigoGrupoEntidadeIni">Ínicio da carga</param>
        /// <param name="codigoGrupoEntidadeFim">Fim da carga</param>
        /// <returns>Lista de Ponto de Ônibus</returns>
        List<LinhaEnlacePontoOnibusOP> CarregarPorEnlace(int codigoLinha, int codigoGrupoEntidadeIni, int codigoGrupoEntidadeFim);
    }
}
