/*
 * Turns operation requests into command objects and posts each one to a matching
 * "Operacao/Comando/..." route through the injected generic client. These requests cover alarm
 * handling, terminal corrections, FCV approval, finalization and editing, user filters and
 * reference shapes. Each public method builds one command, or a list of commands, from its
 * arguments, makes a single PostObject call and reduces the reply to a bool or a JSON string. The
 * client is the only shared state, and Dispose passes disposal on to it while every other method
 * keeps using it. Methods judge success in one of two ways: some accept any non-null reply, others
 * convert the reply itself with Convert.ToBoolean.
 */
using InfraEstrutura.Geral;
using System.Collections.Generic;
using System;
using InfraEstrutura;
using Dominio.Operacao.Contratos.Aplicacao;
using Contexto.Operacao.Entidades;

using System.Data.SqlClient;

using Dominio.Geral.Contratos.Aplicacao;
using Dominio.Geral.Especificacao.Queries;

using Contexto.Operacao;
using Newtonsoft.Json;
using Dominio.Comum.Enumeradores;
using Dominio.Comum.ObjetoValor;
using Dominio.Comum.EntidadesProxy;
using Dominio.Operacao.ObjetoValor;
using Dominio.Operacao.Especificacao.Comandos;

namespace Dominio.Operacao.Servicos.Aplicacao
{
    [ActiveClassUnityAplicacao]
    public class OperacaoComandoServico : IOperacaoComandoServico
    {
        /// <summary>
        /// Holds the client given to the constructor; every method sends exactly one POST through
        /// it.
        /// </summary>
        private readonly IClienteGenerico _client;
        /// <summary>
        /// Stores the client as given with no null check, so a null client only fails at the first
        /// method call.
        /// </summary>
        public OperacaoComandoServico(IClienteGenerico client)
        {
            _client = client;
        }

        /// <summary>
        /// Wraps the six arguments in one TratarAlarmeComando and posts it to the plural
        /// "TratarAlarmes" route. The reply's content is not inspected: any non-null object counts
        /// as success.
        /// </summary>
        public Boolean TratarAlarme(int codigoAlarme, string status, int? codigoJustificativa, string observacao, int codigoFCV, int codigoUsuario)
        {
            var tratarAlarmesComando = new TratarAlarmeComando(codigoAlarme, status, codigoJustificativa, observacao, codigoFCV, codigoUsuario);
            var resposta = _client.PostObject<object>("Operacao/Comando/TratarAlarmes", tratarAlarmesComando);

            return resposta != null;
        }

        /// <summary>
        /// Same flow as TratarAlarme, with the vehicle list and total convoy time added to the
        /// command; the Veiculos list is handed over as is.
        /// </summary>
        public Boolean TratarAlarmeComboio(int codigoAlarme, string status, int? codigoJustificativa, string observacao, int codigoFCV, List<int> Veiculos, int codigoUsuario, double tempoTotalComboio)
        {
            var tratarAlarmesComboioComando = new TratarAlarmesComboioComando(codigoAlarme, status, codigoJustificativa, observacao, codigoFCV, Veiculos, codigoUsuario, tempoTotalComboio);
            var resposta = _client.PostObject<object>("Operacao/Comando/TratarAlarmeComboio", tratarAlarmesComboioComando);

            return resposta != null;
        }

        public Boolean AlterarTerminaisQuebraPlanejamento(List<LinhaTerminalDE> terminais)
        {
            // A null or empty list returns false without any POST. The save and revert methods
            // below behave differently: they throw on null and post an empty list.
            if (terminais != null && terminais.Count > 0)
            {
                var alterarTerminaisComando = new List<TerminalQuebraPlanejamentoComando>();
                // Copies the twelve realized, annulled, suppressed and planning-break fields of
                // each terminal into one command, keeping the input order.
                terminais.ForEach(t => {
                    var terminalComando = new TerminalQuebraPlanejamentoComando(t.Codigo,
                                                                                t.ChegadaRealizada,
                                                                                t.SaidaRealizada,
                                                                                t.ChegadaAnulada,
                                                                                t.SaidaAnulada,
                                                                                t.ChegadaSuprimida,
                                                                                t.SaidaSuprimida,
                                                                                t.ChegadaQuebraPlanejamento,
                                                                                t.SaidaQuebraPlanejamento,
                                                                                t.CodigoLinhasTabelas,
                                                                                t.RelatorioKmPlanejada,
                                                                                t.CodigoOperacao);
                    alterarTerminaisComando.Add(terminalComando);
                });
                // The whole list goes in a single POST, so the route receives all terminals
                // together rather than one call each.
                var resposta = _client.PostObject<object>("Operacao/Comando/AlterarTerminaisQuebraPlanejamento", alterarTerminaisComando);

                return resposta != null;
            }
            else
                return false;
        }

        public Boolean AlterarTerminaisAdiantadoAtrasado(int codigoTerminal, int codigoFCV, TiposAlarme tipoAlarme, Boolean invalido)
        {
            // Builds a single terminal command from the terminal code, FCV code, alarm type and
            // the invalido flag, with no grouping.
            var alaterarTerminaisComando = new TerminalAdiantadoOuAtrasadoComando(codigoTerminal, codigoFCV, tipoAlarme, invalido);
            var resposta = _client.PostObject<object>("Operacao/Comando/AlterarTerminaisAdiantadoAtrasado", alaterarTerminaisComando);

            return resposta != null;
        }

        public Boolean IncluirBI(int codigoFCV, Boolean incluir)
        {
            Boolean sucesso = false;
            var incluirBI = new IncluirBIComando(codigoFCV, incluir);
            // The direct cast requires the reply to be a boxed Boolean. A null reply throws
            // instead of returning false, unlike the methods that use Convert.ToBoolean.
            sucesso = (Boolean)_client.PostObject<object>("Operacao/Comando/IncluirBI", incluirBI);
            return sucesso;
        }

        /// <summary>
        /// Mirrors TratarAlarme with EditarAlarmeComando and the "EditarAlarmes" route; success
        /// again means only a non-null reply.
        /// </summary>
        public Boolean EditarAlarme(int codigoAlarme, string status, int? codigoJustificativa, string observacao, int codigoFCV, int codigoUsuario)
        {
            var editarAlarmesComando = new EditarAlarmeComando(codigoAlarme, status, codigoJustificativa, observacao, codigoFCV, codigoUsuario);
            var resposta = _client.PostObject<object>("Operacao/Comando/EditarAlarmes", editarAlarmesComando);

            return resposta != null;
        }

        public Boolean SalvarEstruturaOriginalTerminais(List<LinhaTerminalDE> terminais, int codigoAlarme, int codigoFcv)
        {
            // One CorrecaoTerminalComando per terminal, each carrying the same alarm and FCV
            // codes. A null list throws in the foreach, and an empty list posts an empty array.
            var terminaisComando = new List<CorrecaoTerminalComando>();
            foreach (LinhaTerminalDE terminalDE in terminais)
            {
                terminaisComando.Add(new CorrecaoTerminalComando(terminalDE.Codigo, codigoAlarme, codigoFcv));
            }

            var resposta = _client.PostObject<object>("Operacao/Comando/SalvarEstruturaOriginalTerminais", terminaisComando);

            return resposta != null;
        }

        public Boolean ReverterEstruturaOriginalTerminais(List<LinhaTerminalDE> terminais, int codigoAlarme, int codigoFcv)
        {
            var terminaisComando = new List<ReverterCorrecaoTerminalComando>();
            foreach (LinhaTerminalDE terminalDE in terminais)
            {
                // The argument order differs from the save method: alarm and FCV codes come first
                // and the terminal code last.
                terminaisComando.Add(new ReverterCorrecaoTerminalComando( codigoAlarme, codigoFcv, terminalDE.Codigo));
            }

            var resposta = _client.PostObject<object>("Operacao/Comando/ReverterEstruturaOriginalTerminais", terminaisComando);

            return resposta != null;
        }

        /// <summary>
        /// Convoy variant of EditarAlarme; it passes the vehicles and the total time through
        /// unchanged.
        /// </summary>
        public Boolean EditarAlarmeComboio(int codigoAlarme, string status, int? codigoJustificativa, string observacao, int codigoFCV, List<int> Veiculos, int codigoUsuario, double tempoTotalComboio)
        {
            var editarAlarmeComboioComando = new EditarAlarmeComboioComando(codigoAlarme, status, codigoJustificativa, observacao, codigoFCV, Veiculos, codigoUsuario, tempoTotalComboio);
            var resposta = _client.PostObject<object>("Operacao/Comando/EditarAlarmeComboio", editarAlarmeComboioComando);

            return resposta != null;
        }

        public Boolean TratarGrupoAlarmes(List<GrupoAlarmesDE> listaGrupoAlarmesDE, string status, int? codigoJustificativa, string observacao, int codigoUsuario)
        {
            var tratarAlarmesComando = new List<TratarAlarmeComando>();
            foreach (GrupoAlarmesDE grupoAlarmesDE in listaGrupoAlarmesDE)
            {
                // Each group's CodigoLinha is used as the FCV code. Calling Value on a group
                // without it throws InvalidOperationException before anything is posted, so one
                // incomplete group blocks the whole batch.
                tratarAlarmesComando.Add(new TratarAlarmeComando(grupoAlarmesDE.Codigo, status, codigoJustificativa, observacao, grupoAlarmesDE.CodigoLinha.Value, codigoUsuario));
            }
            var resposta = _client.PostObject<object>("Operacao/Comando/TratarGrupoAlarmes", tratarAlarmesComando);

            // Convert.ToBoolean maps a null reply to false, a boxed bool to its value and a number
            // to false only when it is zero. A string must read "true" or "false" in any case, or
            // it throws FormatException. For example, a reply of 0 gives false, while a reply of 1
            // gives true.
            return Convert.ToBoolean(resposta);
        }

        public Boolean EditarGrupoAlarmes(List<GrupoAlarmesDE> listaGrupoAlarmesDE, string status, int? codigoJustificativa, string observacao, int codigoUsuario)
        {
            var editarAlarmesComando = new List<EditarAlarmeComando>();
            foreach (GrupoAlarmesDE grupoAlarmesDE in listaGrupoAlarmesDE)
            {
                // Same construction as TratarGrupoAlarmes, with EditarAlarmeComando; a missing
                // CodigoLinha aborts before the POST in the same way.
                editarAlarmesComando.Add(new EditarAlarmeComando(grupoAlarmesDE.Codigo, status, codigoJustificativa, observacao, grupoAlarmesDE.CodigoLinha.Value, codigoUsuario));
            }
            var resposta = _client.PostObject<object>("Operacao/Comando/EditarGrupoAlarmes", editarAlarmesComando);

            return Convert.ToBoolean(resposta);
        }

        public Boolean AlterarTerminaisAdiantadoAtrasadoGrupoAlarmes(List<GrupoAlarmesDE> listaGrupoAlarmesDE, TiposAlarme tipoAlarme, Boolean invalido)
        {
            var comandos = new List<TerminalAdiantadoOuAtrasadoComando>();
            foreach (GrupoAlarmesDE grupoAlarmesDE in listaGrupoAlarmesDE)
            {
                // Both CodigoRegistroTerminalOcorrenc and CodigoLinha must be set on every group.
                // Unlike the two group methods above, this one treats any non-null reply as
                // success.
                comandos.Add(new TerminalAdiantadoOuAtrasadoComando(grupoAlarmesDE.CodigoRegistroTerminalOcorrenc.Value, grupoAlarmesDE.CodigoLinha.Value, tipoAlarme, invalido));
            }

            var resposta = _client.PostObject<object>("Operacao/Comando/AlterarTerminaisAdiantadoAtrasadoGrupoAlarmes", comandos);

            return resposta != null;
        }

        public Boolean FinalizarFCV(int codigoFCV)
        {
            // Only the FCV code is sent; the outcome comes from converting the reply with
            // Convert.ToBoolean.
            var finalizarFCV = new FinalizarFCVComando(codigoFCV);
            var resposta = _client.PostObject<object>("Operacao/Comando/FinalizarFCV", finalizarFCV);

            return Convert.ToBoolean(resposta);
        }

        /// <summary>
        /// Releases the shared client, which every other method of this instance uses for its POST.
        /// </summary>
        public void Dispose()
        {
            _client.Dispose();
        }


        /// <summary>
        /// Every filter arrives already as a string, except the table list and the date. They are
        /// copied into the command in parameter order with no parsing or validation.
        /// </summary>
        public Boolean ManterFiltroUsuario(int codigoUsuario
                                , int codigoUsuarioFiltro
                                , string terminais
                                , string linhas
                                , string linhasOrigens
                                , string veiculos
                                , List<ItemLista> tabelas
                                , string tiposAlarmes
                                , string statusFCV
                                , string statusAlarme
                                , DateTime data
                                , string motoristas
                                , string operacoes
                                , string estadosFCVAtiva
                                , string estadosFCVInativa
                                , string estadosFCVFinalizada
                                , string ordenacao)
        {
            // The constructor order must match FiltroUsuarioComando's parameters exactly, because
            // adjacent string arguments would swap silently if reordered.
            FiltroUsuarioComando comando = new FiltroUsuarioComando(
                                    codigoUsuario
                                , codigoUsuarioFiltro
                                , terminais
                                , linhas
                                , linhasOrigens
                                , veiculos
                                , tabelas
                                , tiposAlarmes
                                , statusFCV
                                , statusAlarme
                                , data
                                , motoristas
                                , operacoes
                                , estadosFCVAtiva
                                , estadosFCVInativa
                                , estadosFCVFinalizada
                                , ordenacao);

            var resposta = _client.PostObject<object>("Operacao/Comando/ManterFiltroUsuario", comando);
            return Convert.ToBoolean(resposta);
        }

        public string SalvarFormaReferencia(FormasAlteradas formas)
        {
            // A null formas throws here. The circular shape list is turned into one string with
            // ToJson, so the command carries text rather than the list object.
            SalvarFormaReferenciaComando comando = new SalvarFormaReferenciaComando(
                                                         formas.CodigoFCV
                                                       , formas.ListaFormaCircular.ToJson());

            // Uses the typed overload so the reply arrives as a RespostaComando instead of a plain
            // object.
            var resposta = _client.PostObject<RespostaComando, SalvarFormaReferenciaComando>(
                          "Operacao/Comando/SalvarFormaReferencia"
                        , comando);

            // Returns the reply re-serialized with ToJson for the caller, or null when the client
            // returned nothing.
            return resposta != null ? resposta.ToJson() : null;
        }


        public Boolean AprovarFCV(int codigo, string aprovar)
        {
            // The approval decision is a string passed through untouched, so its accepted values
            // are decided by whatever handles the route.
            AprovarFCVComando comando = new AprovarFCVComando(
                                                           codigo
                                                         , aprovar);

            var resposta = _client.PostObject<object>("Operacao/Comando/AprovarFCV", comando);

            // The result is converted with Convert.ToBoolean, so a null reply yields false.
            return Convert.ToBoolean(resposta);
        }

        public string SalvarEdicaoFCV(LinhaTabela fcv)
        {
            // The whole LinhaTabela is wrapped as received, without copying individual fields.
            SalvarEdicaoFCVComando comando = new SalvarEdicaoFCVComando(fcv);

            var resposta = _client.PostObject<RespostaComando, SalvarEdicaoFCVComando>(
                          "Operacao/Comando/SalvarEdicaoFCV"
                        , comando);

            // Same reply handling as SalvarFormaReferencia: a JSON string of the RespostaComando,
            // or null when there was no reply.
            return resposta != null ? resposta.ToJson() : null;
        }
    }
}
