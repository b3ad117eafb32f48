/*
 * Turns route-editor operations into command objects and posts each one, through the injected
 * client, to a route under "EditorRotas/Comando/", handing back the client's RespostaComando.
 * SalvarSetorRota and CriarRotaCompleta first run local field checks. On failure they return a
 * failed response with the messages joined by ";;" and never call the client. CriarRotaCompleta
 * also asks the server to check the route and sector descriptions, then starts the creation in a
 * background task and answers at once. Filter calls go to a cache-backed service built in the
 * constructor, and disposal releases both that service and the client.
 */
using System;
using InfraEstrutura;
using Dominio.EditorRotas.Contratos.Aplicacao;
using Dominio.EditorRotas.Contratos.Dados;
using Dominio.EditorRotas.ObjetoValor;
using InfraEstrutura.Geral;
using System.Collections.Generic;
using Dominio.Geral.Contratos.Aplicacao;
using Dominio.Geral.ObjetoValor;
using Dominio.EditorRotas.Comandos;
using Dominio.Comum.FabricaDependencia;
using System.Threading.Tasks;
using Dominio.Comum.ObjetoValor;

namespace Dominio.EditorRotas.Servicos.Aplicacao
{
    using Task = System.Threading.Tasks.Task;

    [ActiveClassUnityAplicacao]
    public class EditorRotasComandoServico : IEditorRotasComandoServico, IDisposable
    {


        readonly IClienteGenerico _client;
        /// <summary>
        /// Typed as the same interface as this class but backed by the cache; in this class only
        /// the two filter methods are routed to it.
        /// </summary>
        private readonly IEditorRotasComandoServico _servicoCache;

        public EditorRotasComandoServico(IClienteGenerico client, ICache cache)
        {
            _client = client;
            // The cache service is created here rather than injected, so this instance owns it and
            // disposes it in Dispose(bool).
            _servicoCache = new EditorRotasComandoServicoCache(cache);
        }

        public RespostaComando SalvarSetorRota(RotaSetor setorRota)
        {
            // Validation happens before any network call. Both local checks are collected, so an
            // empty Descricao together with CodigoSetor 0 produces two messages, returned as
            // "first;;second".
            Validacao validar = ValidarRota(setorRota);

            if(validar.Sucesso)
            {
                var comando = new SalvarSetorRotaComando(setorRota);
                return _client.PostObject<RespostaComando, SalvarSetorRotaComando>("EditorRotas/Comando/SalvarSetorRota", comando);
            }
            else
            {
                return new RespostaComando
                {
                    Sucesso = false,
                    MensagemErro = String.Join(";;", validar.Erros)
                };
            }
        }


        public RespostaComando CriarRotaCompleta(RotaSetor setorRota)
        {

            // Built up front, but it is returned in Objeto only when the server-side description
            // checks fail, not when the local validation fails.
            string ErroLogExecucao = $"Rota Descrição: {setorRota.Descricao} | Setor Código: {setorRota.CodigoSetor}";

            Validacao validar = ValidarRota(setorRota);

            if(validar.Sucesso)
            {
                // Both server checks run even if the first one fails, so every returned message
                // accumulates in validar before the decision below.
                var respostaRota = _client.PostObject<RespostaComando, RotaSetor>("EditorRotas/Comando/ValidarDescricaoRota", setorRota);

                if (!respostaRota.Sucesso)
                    validar.AdicionarErro(respostaRota.MensagemErro);

                var respostaSetor = _client.PostObject<RespostaComando, RotaSetor>("EditorRotas/Comando/ValidarDescricaoSetor", setorRota);

                if (!respostaSetor.Sucesso)
                    validar.AdicionarErro(respostaSetor.MensagemErro);

                // Local validation has already passed at this point, so any errors found here come
                // only from the two server responses.
                if (validar.PossuiErro())
                {
                    return new RespostaComando
                    {
                        Sucesso = false,
                        MensagemErro = String.Join(";;", validar.Erros),
                        Objeto = ErroLogExecucao
                    };
                }

                else
                {
                    var comando = new CriarRotaCompletaComando(setorRota);

                    // The task is started but not awaited or kept, so the response below carries
                    // nothing from the CriarRotaCompleta post; its result and any exception from
                    // PostObject are not observed in this method.
                    var task = new Task(() => _client.PostObject<RespostaComando, CriarRotaCompletaComando>("EditorRotas/Comando/CriarRotaCompleta", comando), TaskCreationOptions.LongRunning);
                    task.Start();

                    // Success here only means that the validations passed and the request was
                    // dispatched; the server-side creation may still be running or may fail later.
                    return new RespostaComando
                    {
                        MensagemSucesso = "A solicitação de criação de rota está sendo executada em background, você será informado quando o processamento terminar.",
                        Sucesso = true,
                    };
                }
            }
            else
            {
                return new RespostaComando
                {
                    Sucesso = false,
                    MensagemErro = String.Join(";;", validar.Erros)
                };
            }
        }

        /// <summary>
        /// Runs purely local checks with no client call. A null or empty Descricao or Apelido adds
        /// one shared message, and CodigoSetor equal to 0 adds another, so the result holds zero,
        /// one or two errors.
        /// </summary>
        private Validacao ValidarRota(RotaSetor setorRota)
        {
            Validacao retono = new Validacao();

            if (String.IsNullOrEmpty(setorRota.Descricao) || String.IsNullOrEmpty(setorRota.Apelido))
            {
                retono.AdicionarErro("Campos obrigatórios, por favor preencha os campos abaixo.");
            }

            if (setorRota.CodigoSetor == 0)
            {
                retono.AdicionarErro("Por favor, selecione um setor.");
            }

            return retono;
        }

        /// <summary>
        /// From here on, each method wraps its arguments in a command and posts it with no local
        /// validation, returning the client's response unchanged.
        /// </summary>
        public RespostaComando ExcluirSetorRota(int codigoSetorRota, bool rotasTemp)
        {
            var comando = new ExcluirSetorRotaComando(codigoSetorRota, rotasTemp);
            return _client.PostObject<RespostaComando, ExcluirSetorRotaComando>("EditorRotas/Comando/ExcluirSetorRota", comando);
        }

        public RespostaComando SalvarConfiguracoes(Configuracoes config)
        {
            var comando = new SalvarConfiguracoesComando(config);
            return _client.PostObject<RespostaComando, SalvarConfiguracoesComando>("EditorRotas/Comando/SalvarConfiguracoes", comando);
        }

        public RespostaComando RenomearRota(RotaSetor rota)
        {
            var comando = new RenomearRotaComando(rota);
            return _client.PostObject<RespostaComando, RenomearRotaComando>("EditorRotas/Comando/RenomearRota", comando);
        }

        public RespostaComando DuplicarRota(RotaDuplicacao rota)
        {
            var comando = new DuplicarRotaComando(rota);
            return _client.PostObject<RespostaComando, DuplicarRotaComando>("EditorRotas/Comando/DuplicarRota", comando);
        }

        public RespostaComando SalvarEtapa1(IEnumerable<PontosTrecho> pontos, int codigoRota, string estado)
        {
            var comando = new SalvarEtapa1Comando(pontos, codigoRota, estado);
            return _client.PostObject<RespostaComando, SalvarEtapa1Comando>("EditorRotas/Comando/SalvarEtapa1", comando);
        }

        public RespostaComando SalvarInconformidades(IEnumerable<InconformidadesTrechos> InconformidadesTrechos, bool temp)
        {
            var comando = new SalvarInconformidadeComando(InconformidadesTrechos, temp);
            return _client.PostObject<RespostaComando, SalvarInconformidadeComando>("EditorRotas/Comando/SalvarInconformidades", comando);
        }

        public RespostaComando ClonarRota(int codigoRota)
        {
            var comando = new ClonarRotaComando(codigoRota);
            return _client.PostObject<RespostaComando, ClonarRotaComando>("EditorRotas/Comando/ClonarRota", comando);
        }

        public RespostaComando AvancarEtapa(int codigo)
        {
            var comando = new AvancarEtapaComando(codigo);
            return _client.PostObject<RespostaComando, AvancarEtapaComando>("EditorRotas/Comando/AvancarEtapa", comando);
        }

        public RespostaComando AtivarSetorRota(int codigoRota, bool rotaTemp, DateTime? dataAgendamento, int codigoEmpresa, int codigoUsuario)
        {
            // The argument order differs from this method's signature: dataAgendamento is passed
            // last to the command constructor, after codigoEmpresa and codigoUsuario.
            var comando = new AtivarSetorRotaComando(codigoRota, rotaTemp, codigoEmpresa, codigoUsuario, dataAgendamento);
            return _client.PostObject<RespostaComando, AtivarSetorRotaComando>("EditorRotas/Comando/AtivarSetorRota", comando);
        }

        public RespostaComando SalvarPacmans(int codigoRota, bool rotaTemp, List<PacmansMapa> pacmans)
        {
            var comando = new SalvarPacmansRotaComando(codigoRota, rotaTemp, pacmans);
            return _client.PostObject<RespostaComando, SalvarPacmansRotaComando>("EditorRotas/Comando/SalvarPacmans", comando);
        }

        public RespostaComando SalvarSetorRotaHorario(int codigoRota, List<RotaHorarios> rotaHorarios, bool rotaTemp)
        {
            var comando = new SalvarSetorRotaHorarioComando(codigoRota, rotaHorarios, rotaTemp);
            return _client.PostObject<RespostaComando, SalvarSetorRotaHorarioComando>("EditorRotas/Comando/SalvarSetorRotaHorario", comando);
        }

        public RespostaComando AlterarRotaMobile(int codigoRota, bool ativo,int codigoEmpresa)
        {
            var comando = new AlterarMobileRotaComando(codigoRota, ativo, codigoEmpresa);
            return _client.PostObject<RespostaComando, AlterarMobileRotaComando>("EditorRotas/Comando/AlterarRotaMobile", comando);
        }

        /// <summary>
        /// These two calls skip the HTTP client entirely and are answered by the cache-backed
        /// service for the given user code.
        /// </summary>
        public bool AplicarFiltro(ObjetoFiltro filtro, int codigoUsuario) => _servicoCache.AplicarFiltro(filtro, codigoUsuario);
        public bool LimparFiltro(int codigoUsuario) => _servicoCache.LimparFiltro(codigoUsuario);

        public RespostaComando SalvarAgendaRota(AgendaRota agenda)
        {
            var comando = new SalvarAgendaRotaComando(agenda);
            return _client.PostObject<RespostaComando, SalvarAgendaRotaComando>("EditorRotas/Comando/SalvarAgendaRota", comando);
        }

        #region Dispose
        public void Dispose()
        {
            // Libera os recursos gerenciados e não gerenciados
            Dispose(true);

            // Informa o GC de não-finalizar este objeto, a limpeza já foi feita.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// When disposing is true, both owned objects are disposed; the null checks let a partially
        /// built instance be disposed. On the finalizer path nothing is touched.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_client != null) _client.Dispose();
                if (_servicoCache != null) _servicoCache.Dispose();
            }
        }

        // Contrutor finalizador: evitar que o cliente esqueca de chamar o Dispose.
        ~EditorRotasComandoServico()
        {
            // Passes false so that the finalizer does not call into managed fields that may
            // already have been finalized.
            Dispose(false);
        }
        #endregion
    }
}
