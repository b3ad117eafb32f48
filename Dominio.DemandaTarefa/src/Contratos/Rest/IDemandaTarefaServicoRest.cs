/*
 * Declares the operations behind the FiscolApp REST endpoints. These cover login and session
 * handling, incremental sync driven by last-modified records, loading and registering demands,
 * tasks, their apontamentos and collaborators, and filling in the addresses of apontamentos and
 * their photos. Query members return entities or value objects, while write members return
 * RespostaComando, RespostaComandoGenerico<T> or IRespostaComando. Like the data contract, it
 * extends IDisposable, so the caller disposes the instance after use.
 */
namespace Dominio.DemandaTarefa.Contratos.Rest
{
    using System;
    using System.Collections.Generic;
    using Contexto.DemandaTarefa.Entidades;
    using Contexto.DemandaTarefa.Entidades.FiscolApp;
    using Contexto.DemandaTarefa.Tipos;
    using Dominio.DemandaTarefa.Comandos;
    using Dominio.DemandaTarefa.ObjetoValor;
    using Dominio.DemandaTarefa.ObjetoValor.Rest.Resposta;
    using Dominio.DemandaTarefa.ObjetoValor.v2;
    using InfraEstrutura;
    using InfraEstrutura.Geral.CQRS.Comando;

    public interface IDemandaTarefaServicoRest : IDisposable
    {
        DadosApoio CarregarDadosDeApoio(int codigoEmpresa, int codigoUsuario);

        /// <summary>
        /// Returns DateTime?, so callers must handle null. Here ifModifiedSince is required, while
        /// the last-modified loaders below accept a nullable date.
        /// </summary>
        DateTime? CarregarUltimaSincronizacao(
            int codigoUsuario, TiposInformacoesModificadas tipoInformacaoModificada,
            DateTime ifModifiedSince);

        Usuario CarregarUsuarioLogin(string usuario);

        Usuario CarregarUsuarioCodigo(int codigoUsuario);

        /// <summary>
        /// Both this method and GerarTokenSessao take the user and device id; only this one also
        /// takes the password.
        /// </summary>
        string GerarMd5UsuarioLogin(string usuario, string idDispositivo, string senha);

        bool RegistrarSessao(RegistrarFiscolAppSessaoComando comando);

        /// <summary>
        /// Takes a long id and returns a string, unlike the int codes used elsewhere.
        /// </summary>
        string CarregarGuidDemanda(long id);

        string CarregarGuidTarefa(long id);

        void RegistrarVersaoAppParaSessao(AtualizarVersaoFiscolAppSessaoComando comando);

        FiscolAppSessao CarregarSessaoPorToken(string token);

        /// <summary>
        /// The single-type form takes one TiposInformacoesModificadas value. The list form below
        /// takes several, and the demand and task forms add a long record code. In all of them
        /// ifModifiedSince may be null.
        /// </summary>
        IEnumerable<FiscolAppLastModified> CarregarUltimasModificacoesPorUsuario(
            TiposInformacoesModificadas tipoInformacaoModificada, int codigoUsuario,
            DateTime? ifModifiedSince);

        IEnumerable<Demanda> CarregarDemandas(List<int> codigos);

        /// <summary>
        /// Each removal command here pairs by name with a last-modified loader: by user, by demand
        /// or by task.
        /// </summary>
        RespostaComando RemoverUltimasModificacoesPorUsuarioData(
            RemoverLastModifiedUsuarioComando comando);

        IEnumerable<FiscolAppLastModified> CarregarListaUltimasModificacoesPorUsuario(
            List<TiposInformacoesModificadas> tiposInformacoesModificadas,
            int codigoUsuario, DateTime? ifModifiedSince);

        RespostaComando RegistrarStatusDispositivo(RegistrarFiscolAppStatusComando comando);

        IEnumerable<Tarefa> CarregarTarefas(List<int> codigosTarefas);

        DemandaMobile CarregarDemanda(long id);

        TarefaMobile CarregarTarefa(long id);

        string GerarTokenSessao(string usuario, string idDispositivo);

        IEnumerable<FiscolAppLastModified> CarregarUltimasModificacoesPorCodigoDemanda(
            List<TiposInformacoesModificadas> tiposInformacoesModificadas, int codigoUsuario,
            DateTime? ifModifiedSince, long codigoDemanda);

        RespostaComando RemoverUltimasModificacoesPorUsuarioDataDemanda(
            RemoverLastModifiedDemandaComando comando);

        IEnumerable<FiscolAppLastModified> CarregarUltimasModificacoesPorCodigoTarefa(
            List<TiposInformacoesModificadas> tiposInformacoesModificadas,
            int codigoUsuario, DateTime? ifModifiedSince, long codigoTarefa);

        RespostaComando RemoverUltimasModificacoesPorUsuarioDataTarefa(
            RemoverLastModifiedTarefaComando comando);

        /// <summary>
        /// Besides the summary and codes, the fiscal's name and e-mail are passed in separately.
        /// </summary>
        RespostaComandoGenerico<Demanda> RegistrarDemandas(
            ResumoDemanda demanda, int codigoUsuario, int codigoEmpresa,
            string nomeFiscal, string emailFiscal);

        RespostaComandoGenerico<TarefaApontamento> RegistrarApontamentoTarefa(
            ApontamentoTarefa tarefa);

        RespostaComandoGenerico<DemandaApontamento> RegistrarApontamentoDemandas(
            ApontamentoDemanda apontamentoDemanda);

        IEnumerable<Demanda> CarregarDemandasAtivasParaFiscal(int codigoUsuario);

        IEnumerable<Tarefa> CarregarTarefasAtivasParaFiscal(int codigoUsuario);

        /// <summary>
        /// The four SemEndereco loaders take a count qtde. By name, each pairs with a
        /// Marcar...ComoProspectado and an AtualizarEndereco... method below, one pair per kind of
        /// apontamento or photo.
        /// </summary>
        List<DemandaApontamento> CarregarApontamentosDemandasSemEndereco(int qtde);

        List<DemandaApontamentoFoto> CarregarApontamentosDemandasFotosSemEndereco(int qtde);

        List<TarefaApontamento> CarregarApontamentosTarefasSemEndereco(int qtde);

        List<TarefaApontamentoFoto> CarregarApontamentosTarefasFotosSemEndereco(int qtde);

        IRespostaComando MarcarEnderecoDemandaApontamentoComoProspectado(
            List<int> codigosDemanda);

        /// <summary>
        /// This is the only address update that needs two codes, the apontamento and its demand;
        /// the other three take a single code.
        /// </summary>
        IRespostaComando AtualizarEnderecoDemandaApontamento(
            int codigoApontamento, int codigoDemanda, string endereco);

        IRespostaComando MarcarEnderecoDemandaApontamentoFotoComoProspectado(
            List<int> codigosDemandaFoto);

        IRespostaComando AtualizarEnderecoDemandaApontamentoFoto(
            int codigoDemandaFoto, string endereco);

        IRespostaComando MarcarEnderecoTarefaApontamentoComoProspectado(
            List<int> codigosTarefa);

        IRespostaComando AtualizarEnderecoTarefaApontamento(
            int codigoTarefa, string endereco);

        IRespostaComando MarcarEnderecoTarefaApontamentoFotoComoProspectado(
            List<int> codigosTarefaFoto);

        IRespostaComando AtualizarEnderecoTarefaApontamentoFoto(
            int codigoTarefaFoto, string endereco);

        DadosApoioV2 CarregarDadosDeApoioV2(int codigoEmpresa, int codigoUsuario);

        IEnumerable<DemandaColaborador> CarregarColaboradoresDemanda(int codigoDemanda);

        RespostaComandoGenerico<DemandaColaborador> RegistrarColaboradorDemanda(
            ColaboradoresDemanda demandaColaborador, string nomeColaborador,
            int codigoEmpresa);

        IEnumerable<TarefaColaborador> CarregarColaboradoresTarefa(int codigoTarefa);

        RespostaComandoGenerico<TarefaColaborador> RegistrarColaboradorTarefa(
             ColaboradoresTarefa tarefaColaborador, string nomeColaborador,
            int codigoEmpresa);

        IEnumerable<Dominio.DemandaTarefa.ObjetoValor.TabelasDinamicas.Medidas> CarregarMedidasEmCache(
            int codigoEmpresa);
    }
}
