/*
 * Acts as the application-side command gateway for sectors. Each public command method packs its
 * arguments into a command object and posts it through the injected client to a route under
 * "Setores/Comando/", then returns the server's response as received. The alarm lock methods make
 * no remote call; they forward to a SetoresComandoServicoCache built over the injected ICache.
 * TratarAlarmes is the only command that acts on the result: it parses the returned alarms and
 * hands them to DBClientMQObservable. The class keeps no state beyond the client, the cache
 * wrapper and the query service, and Dispose releases the client and the wrapper.
 */
using Contexto.Setores.Entidades;
using Contexto.Setores.Tipos;
using Dominio.Setores.Contratos.Aplicacao;
using Dominio.Setores.Especificacao.Comandos;
using Dominio.Setores.Eventos;
using Dominio.Setores.ObjetoValor;
using System;
using System.Linq;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS.Comando;
using System.Collections.Generic;

namespace Dominio.Setores.Servicos.Aplicacao
{
    /// <summary>
    /// Implements both ISetoresComandoServico and IDisposable, and disposing it also disposes the
    /// injected client.
    /// </summary>
    [ActiveClassUnityAplicacao]
    public sealed class SetoresComandoServico : ISetoresComandoServico, IDisposable
    {
        /// <summary>
        /// Sends every command in this class. PostObject takes the response type first and the
        /// command type second, and the route string picks the server-side handler.
        /// </summary>
        private readonly IClienteGenerico _client;
        /// <summary>
        /// Built by the constructor rather than injected, so this class owns it and disposes it.
        /// </summary>
        private readonly SetoresComandoServicoCache _servicoCache;
        /// <summary>
        /// Read only by TratarAlarmes, which passes it to DBClientMQObservable.Instance.
        /// </summary>
        private readonly ISetoresConsultaServico _setoresServico;

        /// <summary>
        /// The ICache is not stored in this class; it goes straight to the cache wrapper, the only
        /// code here that uses it.
        /// </summary>
        public SetoresComandoServico(IClienteGenerico client, ICache cache, ISetoresConsultaServico setoresServico)
        {
            _client = client;
            _setoresServico = setoresServico;
            _servicoCache = new SetoresComandoServicoCache(cache);
        }

        #region Cache

        /// <summary>
        /// Like the other lock methods, this forwards to the wrapper and returns its result. A
        /// false from TravarAlarme or TravarAlarmesUsuario means at least one alarm was already
        /// locked.
        /// </summary>
        public bool RemoverTravaAlarme(int codigoAlarme)
        {
            return _servicoCache.RemoverTravaAlarme(codigoAlarme);
        }

        public bool RemoverTravaAlarmesUsuario(string connectionId)
        {
            return _servicoCache.RemoverTravaAlarmesUsuario(connectionId);
        }

        /// <summary>
        /// Removes the listed alarms from the connection's record and also deletes their lock keys,
        /// whichever connection holds them.
        /// </summary>
        public bool RemoverTravaAlarmesUsuario(string connectionId, List<int> codigosAlarmes)
        {
            return _servicoCache.RemoverTravaAlarmesUsuario(connectionId, codigosAlarmes);
        }

        public bool TravarAlarme(int codigoAlarme)
        {
            return _servicoCache.TravarAlarme(codigoAlarme);
        }

        public bool TravarAlarmesUsuario(string connectionId, List<int> codigosAlarmes)
        {
            return _servicoCache.TravarAlarmesUsuario(connectionId, codigosAlarmes);
        }

        #endregion

        #region ISetores

        /// <summary>
        /// Posts the treatment command. Only when Sucesso is true does it read Objeto as the list
        /// of affected vehicle alarms.
        /// </summary>
        public RespostaComando TratarAlarmes(List<int> codigosAlarmes, string status, int? codigoJustificativa, string observacao, int codigoUsuario)
        {
            var comando = new TratarAlarmeComando(codigosAlarmes, status, codigoJustificativa, observacao, codigoUsuario);

            var retorno = _client.PostObject<RespostaComando, TratarAlarmeComando>("Setores/Comando/TratarAlarmes", comando);

            if (retorno.Sucesso)
            {
                // Objeto is converted to its string form and parsed, so that form must be JSON for
                // a list of VeiculoAlarme.
                var veiculoAlarmes = retorno.Objeto.ToString().JsonToObject<List<VeiculoAlarme>>();
                // Runs before the response is returned, so the caller gets the result only after
                // this call returns.
                DBClientMQObservable.Instance(_setoresServico).ProcessarAlarmesTratados(veiculoAlarmes);
            }
            return retorno;
        }

        /// <summary>
        /// Unlike TratarAlarmes, this returns the edit result with no follow-up processing.
        /// </summary>
        public RespostaComando EditarAlarmes(List<int> codigosAlarmes, string status, int? codigoJustificativa, string observacao, int codigoUsuario)
        {
            var comando = new EditarAlarmeComando(codigosAlarmes, status, codigoJustificativa, observacao, codigoUsuario);
            
            return _client.PostObject<RespostaComando, EditarAlarmeComando>("Setores/Comando/EditarAlarmes", comando);
        }

        /// <summary>
        /// The status defaults to EmAberto. The command constructor takes status before the pacmans
        /// flag, the reverse of this method's parameter order.
        /// </summary>
        public RespostaComando SalvarContestacao(List<Pacman> trechos, int codigoSetor, DateTime dataColeta, string observacao, int codigoUsuario, int codigoEmpresa, bool pacmans, StatusContestacao status = StatusContestacao.EmAberto)
        {
            var comando = new SalvarContestacaoComando(trechos, codigoSetor, dataColeta, observacao, codigoUsuario, codigoEmpresa, status, pacmans);

            return _client.PostObject<RespostaComando, SalvarContestacaoComando>("Setores/Comando/SalvarContestacao", comando);
        }

        public RespostaComando ResponderContestacao(List<TrechoContestacao> trechos, string observacao, int codigoUsuario,
          int codigoEmpresa, int codigoContestacao, List<string> files, int justificativa, DateTime data)
        {
            var comando = new ResponderContestacaoComando(trechos, observacao, codigoUsuario, codigoEmpresa, codigoContestacao, files, justificativa, data);

            return _client.PostObject<RespostaComando, ResponderContestacaoComando>("Setores/Comando/ResponderContestacao", comando);
        }

        /// <summary>
        /// Attaches files to a history entry identified by codigoHistoricoContestacao, whereas
        /// SalvarArquivoJustificativa attaches them to a justification.
        /// </summary>
        public RespostaComando SalvarArquivoContestacao(int codigoHistoricoContestacao, List<string> files, DateTime data)
        {
            var comando = new SalvarArquivoContestacaoComando(codigoHistoricoContestacao, files, data);

            return _client.PostObject<RespostaComando, SalvarArquivoContestacaoComando>("Setores/Comando/SalvarArquivoContestacao", comando);
        }

        public RespostaComando SalvarContestacao(List<TrechoContestacao> trechos, string observacao, int codigoUsuario,
          int codigoEmpresa, int codigoContestacao, List<string> files, int justificativa, DateTime data)
        {
            var comando = new ResponderContestacaoComando(trechos, observacao, codigoUsuario, codigoEmpresa, codigoContestacao, files, justificativa, data);

            return _client.PostObject<RespostaComando, ResponderContestacaoComando>("Setores/Comando/ResponderContestacao", comando);
        }

        /// <summary>
        /// Here data and justificativa are nullable, unlike in ResponderContestacao, and both go to
        /// the command as given.
        /// </summary>
        public RespostaComando EditarContestacao(List<TrechoContestacao> trechos, int codigoContestacao, string observacao, int codigoUsuario, int codigoEmpresa, bool acaoContestar, List<string> files, DateTime? data, int? justificativa)
        {
            var comando = new EditarContestacaoComando(trechos, codigoContestacao, observacao, codigoUsuario, codigoEmpresa, acaoContestar, files, data, justificativa);

            return _client.PostObject<RespostaComando, EditarContestacaoComando>("Setores/Comando/EditarContestacao", comando);
        }

        public RespostaComando FinalizarContestacao(int codigoContestacao, int codigoEmpresa, StatusContestacao status, int codigoUsuario, string observacao)
        {
            var comando = new FinalizarContestacaoComando(codigoContestacao, codigoEmpresa, status, codigoUsuario, observacao);

            return _client.PostObject<RespostaComando, FinalizarContestacaoComando>("Setores/Comando/FinalizarContestacao", comando);
        }

        public RespostaComando SalvarOcorrencia(int codigoAlarme, string titulo, string observacao, DateTime dataOcorrencia,
            int codigoSetor, int codigoSetorCumprimento, IEnumerable<Pacman> justificativasTrechos)
        {
            var comando = new SalvarOcorrenciaComando(codigoAlarme, titulo, observacao, dataOcorrencia, codigoSetor, codigoSetorCumprimento, justificativasTrechos);

            return _client.PostObject<RespostaComando, SalvarOcorrenciaComando>("Setores/Comando/SalvarOcorrencia", comando);
        }

        public RespostaComando SalvarJustificativa(ContestacaoJustificativa justificativa, int codigoUsuario)
        {
            var comando = new SalvarJustificativaComando(justificativa, codigoUsuario);

            return _client.PostObject<RespostaComando, SalvarJustificativaComando>("Setores/Comando/SalvarJustificativa", comando);
        }

        /// <summary>
        /// Copies each configuration field into the command. EmpresasConfigTiposReferencias is
        /// copied with ToList when present and passed as null when absent, so a missing collection
        /// does not throw here.
        /// </summary>
        public RespostaComando SalvarEmpresaConfiguracao(EmpresaConfiguracao empresaConfiguracao)
        {
            var comando = new SalvarEmpresaConfiguracaoComando(empresaConfiguracao.Codigo,
                empresaConfiguracao.CodigoEmpresa, empresaConfiguracao.TipoContestacaoSetor, empresaConfiguracao.PermitirRecontestar,
                empresaConfiguracao.ContestarTempoReal, empresaConfiguracao.ExibirPercentual, empresaConfiguracao.HorarioEncerramento,
                empresaConfiguracao.EmpresasConfigTiposReferencias?.ToList(), empresaConfiguracao.QueimaPorSequencia);

            return _client.PostObject<RespostaComando, SalvarEmpresaConfiguracaoComando>("Setores/Comando/SalvarEmpresaConfiguracao", comando);
        }

        /// <summary>
        /// The only method that takes a ready-made command and returns
        /// RespostaComandoGenerico&lt;string&gt;, so the caller gets a typed string payload instead
        /// of a plain RespostaComando.
        /// </summary>
        public RespostaComandoGenerico<string> ReprocessarSetores(ReprocessarSetorComando reprocessamentoComando)
        {
            return _client.PostObject<RespostaComandoGenerico<string>, ReprocessarSetorComando>("Setores/Comando/ReprocessarSetores", reprocessamentoComando);
        }

        public RespostaComando ExcluirJustificativa(int codigoJustificativa, int codigoUsuario)
        {
            var comando = new ExcluirJustificativaComando(codigoJustificativa, codigoUsuario);

            return _client.PostObject<RespostaComando, ExcluirJustificativaComando>("Setores/Comando/ExcluirJustificativa", comando);
        }

        #endregion

        /// <summary>
        /// Disposes the injected client as well as the cache wrapper. The null-conditional calls
        /// let Dispose run even if the constructor was given a null client.
        /// </summary>
        public void Dispose()
        {
            _client?.Dispose();
            _servicoCache?.Dispose();
        }

        public RespostaComando SalvarArquivoJustificativa(int codigoJustificativa, List<string> files, DateTime data)
        {
            var comando = new SalvarArquivoJustificativaComando(codigoJustificativa, files, data);

            return _client.PostObject<RespostaComando, SalvarArquivoJustificativaComando>("Setores/Comando/SalvarArquivoJustificativa", comando);
        }

        public RespostaComando ReabrirContestacao(int codigoContestacao, int codigoEmpresa, int codigoUsuario)
        {
            var comando = new ReabrirContestacaoComando(codigoContestacao, codigoEmpresa, codigoUsuario);

            return _client.PostObject<RespostaComando, ReabrirContestacaoComando>("Setores/Comando/ReabrirContestacao", comando);
        }

        /// <summary>
        /// Sends only the realized-sector code, with no user or company code.
        /// </summary>
        public RespostaComando HomologarRD(int codigoSetorRealizado)
        {
            var comando = new HomologarRDComando(codigoSetorRealizado);

            return _client.PostObject<RespostaComando, HomologarRDComando>("Setores/Comando/HomologarRD", comando);
        }
    
        /// <summary>
        /// Sends the reprocessing object's SetoresRealizados and Pacmans together as one command.
        /// </summary>
        public RespostaComando SalvarEdicaoPacmans(ReprocessamentoPacmans reprocessamentoPacmans)
        {
            var comando = new SalvarEdicaoPacmansComando(reprocessamentoPacmans.SetoresRealizados, reprocessamentoPacmans.Pacmans);

            return _client.PostObject<RespostaComando, SalvarEdicaoPacmansComando>("Setores/Comando/SalvarEdicaoPacmans", comando);
        }

        /// <summary>
        /// Approves all the given sector codes for one collection date in a single command.
        /// </summary>
        public RespostaComando AprovarContestacaoSetores(DateTime dataColeta, List<int> setores, int codigoEmpresa, int codigoUsuario)
        {
            var comando = new AprovarContestacaoSetoresComando(dataColeta, setores, codigoEmpresa, codigoUsuario);

            return _client.PostObject<RespostaComando, AprovarContestacaoSetoresComando>("Setores/Comando/AprovarContestacaoSetores", comando);
        }
    }
}
