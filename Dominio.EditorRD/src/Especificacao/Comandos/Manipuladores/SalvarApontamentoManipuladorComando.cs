/*
 * Saves a manual sector record and its list of entries from an ApontamentosComando.
 * ExecutarComando loads or creates the record and validates it, then copies the header fields and
 * derives the control code and the start and end times. It then resolves driver names, creates or
 * updates the linked SetorRealizado, soft-deletes the old entry rows and appends new ones enriched
 * with consumption, position and odometer data, and finally records a history row. Raw SQL runs on
 * one Dapper connection and transaction that ExecutarComando opens and passes down. Entity changes
 * queue in Repositorio and are flushed only after that transaction commits. Any exception is
 * logged and turned into a failure response instead of being rethrown.
 */
using Dominio.EditorRD.Contratos.Dados;
using Dominio.EditorRD.Enumeradores;
using Dominio.EditorRD.Dados;
using Dominio.EditorRD.ObjetoValor.Comando;
using Dominio.EditorRD.ObjetoValor.EdicaoRD;
using Dominio.EditorRD.ObjetoValor.ParametroEntrada;
using InfraEstrutura;
using InfraEstrutura.Dapper;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral.Dominio.Contexto;
using Contexto.RD.Contratos;
using Contexto.RD.DB;
using Contexto.RD.Entidades;
using Dominio.Comum.Contratos.Dados;
using Dominio.Comum.ObjetoValor;
using Dominio.Geral.Contratos.Servicos;
using Dominio.Geral.Especificacoes;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Transactions;
using System.Web.Http;

namespace Dominio.EditorRD.Especificacao.Comandos.Manipuladores
{
    [InfraEstrutura.Geral.ActiveClassUnityCommandHandler]
    public partial class SalvarApontamentoManipuladorComando : ManipuladorComandoGenerico<ApontamentosComando, ContextoRD>
    {
        /// <summary>
        /// Supplies the connection whose transaction wraps the whole save; CarregarMotoristas and
        /// AtualizaSetor also run SQL through it.
        /// </summary>
        private readonly IRepositoryDapper repositoryDapper;

        /// <summary>
        /// Recovery version given to a brand-new record; GetSetorManual adds one to the stored
        /// value on each update, and every new entry row copies the record's current value.
        /// </summary>
        private const int VALOR_INICIAL_RECUPERACAO = 1;

        /// <summary>
        /// The base handler is set up with a transactional repository at Serializable isolation,
        /// separate from the Dapper transaction opened in ExecutarComando.
        /// </summary>
        public SalvarApontamentoManipuladorComando(InfraEstrutura.Geral.Dominio.Contexto.IContextoComandoDominio<ContextoRD> contexto, IRepositoryDapper repositoryDapper)
            : base(contexto, RepositorioTipoComandoTransacao.Sim, System.Transactions.IsolationLevel.Serializable)
        {
            this.repositoryDapper = repositoryDapper;
        }

        /// <summary>
        /// Steps run in a fixed order because each one feeds the next. GetSetorManual may clear the
        /// command's control. CarregarMotoristas fills MacroStatusCampo, which InserirApontamentos
        /// reads. SetarStatusSetorRealizado links a new SetorRealizado before GravarHistorico
        /// queues the record. A failed validation returns from inside the try, so finally still
        /// disposes the uncommitted transaction and closes the connection.
        /// </summary>
        public override IRespostaComando ExecutarComando(ApontamentosComando comando)
        {
            using (IDbConnection connection = repositoryDapper.Connection)
            {
                connection.Open();
                var transaction = connection.BeginTransaction();
                try
                {
                    // For a new record this can set comando.Apontamento.Controle to null when that
                    // control is already taken, which makes the control step below generate one.
                    SetorManual setorManual = GetSetorManual(comando);

                    var validacao = ValidarSetor(setorManual, comando);
                    if (!validacao.IsSucesso)
                        return validacao;

                    setorManual.CodigoMacro = comando.Apontamento.CodigoMacro;

                    // When no macro matches the code, CRC and Versao keep whatever the record
                    // already held.
                    var macro = Repositorio.CarregarPorCodigo<Macros>(comando.Apontamento.CodigoMacro);
                    if (macro != null)
                    {
                        // A null CRC is stored as an empty string, not as null.
                        setorManual.CRC = macro.CRC?.ToString() ?? string.Empty;
                        setorManual.Versao = macro.Versao;
                    }

                    setorManual.CodigoSetorRealizado = comando.Apontamento.CodigoSetorRealizado;
                    setorManual.CodigoVeiculo = comando.Apontamento.CodigoVeiculo;
                    // The generated control is named after the execution date, so it is defaulted first.
                    comando.Apontamento.DataExecucao ??= DateTime.Now;
                    // An empty control, whether sent that way or cleared by GetSetorManual, is
                    // replaced by the next free sequence from GerarControle; a supplied control is
                    // kept as is.
                    setorManual.Controle = string.IsNullOrEmpty(comando.Apontamento.Controle) ? GerarControle(comando.Apontamento) : comando.Apontamento.Controle;
                    var dtExecucao = comando.Apontamento.DataExecucao.Value;
                    // Only the calendar day is compared. An existing 08:00 execution moved to
                    // 17:00 on the same day counts as unchanged; moving it to the next day sets
                    // the flag that can force reprocessing.
                    var mudouDataExecucao = dtExecucao.Date != setorManual.DataExecucao.Date;
                    setorManual.DataExecucao = dtExecucao;
                    // Start and end are the earliest and latest entry times. An empty list makes
                    // Min throw, and so does a null time through .Value; both end in the catch's
                    // failure response.
                    setorManual.DataHoraInicio = comando.Apontamento.ListaApontamentos.Min(r => r.DataHoraApontamento.Value);
                    setorManual.DataHoraFim = comando.Apontamento.ListaApontamentos.Max(r => r.DataHoraApontamento.Value);
                    setorManual.Reprovado = comando.Apontamento.Reprovado;
                    setorManual.Homologado = comando.Apontamento.Homologado;
                    setorManual.MacroDescricao = comando.Apontamento.MacroDescricao;
                    setorManual.CodigoOperacao = comando.Apontamento.CodigoOperacao;
                    setorManual.Turno = comando.Apontamento.Turno;
                    setorManual.CodigoTurno = comando.Apontamento.CodigoTurno;
                    setorManual.Observacao = comando.Apontamento.Observacao;

                    // The service comes from a scope of its own, disposed once the drivers are read:
                    // the resolver's root instance is shared by every request.
                    var escopo = GlobalConfiguration.Configuration.DependencyResolver.BeginScope();
                    IComumConsultaServicoDados servicoCache = (IComumConsultaServicoDados)escopo.GetService(typeof(IComumConsultaServicoDados));
                    // Loaded once and reused both for the driver lookup and for the flag text
                    // written on each entry row.
                    List<FlagStatusCache> flags = servicoCache.CarregarFlagStatus();

                    // True when any route row points at this sector; it decides between
                    // Reprocessar and SemRota for the SetorRealizado.
                    bool existeSetorRota = Repositorio.CarregarTodos<SetorRota>().Any(x => x.CodigoSetor == setorManual.CodigoSetor);
                    // Besides the driver fields, this writes the resolved MacroStatusCampo back
                    // onto each command entry, so it must run before InserirApontamentos.
                    CarregarMotoristas(setorManual, comando.Apontamento.ListaApontamentos, comando.CodigoEmpresa, servicoCache, flags);
                    // The flags list was already materialised, so it stays usable after the scope
                    // is disposed.
                    escopo.Dispose();
                    SetarStatusSetorRealizado(setorManual, comando.Apontamento.ListaApontamentos, existeSetorRota, mudouDataExecucao, transaction, connection);

                    InserirSetorManualColeta(setorManual, comando.Apontamento.ListaApontamentos);

                    // Old entry rows are only flagged Apagado, so earlier versions stay stored
                    // alongside the new rows and their VersaoRecuperacao.
                    ExcluirApontamentos(setorManual);
                    InserirApontamentos(setorManual, comando, flags);

                    // This also queues the SetorManual itself as an add or an update, so it has to
                    // come after every field has been set.
                    GravarHistorico(setorManual, comando);

                    // The connection transaction that holds the raw SQL commits first; the entity
                    // repository then flushes its queued adds and updates.
                    transaction.Commit();
                    Repositorio.SaveChanges();

                    // On success the response carries the saved record serialised to JSON.
                    return new RespostaComandoGenerico<string>()
                    {
                        IsSucesso = true,
                        Mensagem = "OK",
                        Resposta = setorManual.ToJson()
                    };
                }
                catch (Exception error)
                {
                    // A transaction already committed has no connection left and cannot be rolled back.
                    if (transaction.Connection != null)
                        transaction.Rollback();
                    // The exception is swallowed after logging, so callers learn of the failure
                    // only through IsSucesso being false.
                    Logger.LogError(error);

                    return new RespostaComandoGenerico<string>()
                    {
                        IsSucesso = false,
                        Mensagem = "Erro!",
                        Resposta = "Erro ao salvar RD! Consulte o elmah."
                    };
                }
                finally
                {
                    // Runs on success, on failure and on the early validation return alike.
                    transaction.Dispose();
                    connection.Close();
                }
            }
        }

        /// <summary>
        /// Builds a control as the execution date in yyMMdd, then 'M', then a two-digit sequence.
        /// The sequence is one past the highest sequence among this vehicle's other records with
        /// the same DataExecucao value and no SetorRealizado link. For example, existing controls
        /// ending M01 and M03 give 01 and 03 from Substring(7), so the result ends M04. With no
        /// match it ends M01.
        /// </summary>
        private string GerarControle(RDSetorManual setorManual)
        {
            var query = Repositorio.CarregarTodos<SetorManual>().AsQueryable();

            var controlesAtuais = query.Where(sm => sm.CodigoVeiculo == setorManual.CodigoVeiculo &&
                                                    sm.DataExecucao == setorManual.DataExecucao &&
                                                    sm.Codigo != setorManual.Codigo &&
                                                    sm.CodigoSetorRealizado == null)
                                        .Select(sm => sm.Controle).ToList();

            int parteControle = 1;

            if (controlesAtuais.Any())
            {
                // Each matching control must have digits from position 7 onward. A shorter or
                // non-numeric control makes Substring or Parse throw, which fails the whole save.
                parteControle = controlesAtuais.Max(x => Int32.Parse(x.Substring(7))) + 1;
            }

            // D2 pads to two digits; a sequence of 100 or more simply prints three digits.
            return $"{setorManual.DataExecucao.Value.ToString("yyMMdd")}M{parteControle,2:D2}";
        }

        /// <summary>
        /// Codigo &gt; 0 means an update: the stored record is loaded, stamped as modified and its
        /// recovery version raised by one. Otherwise a new record is built. When the new record has
        /// no SetorRealizado link, a control already used by the same company and vehicle is
        /// discarded so that a fresh one is generated.
        /// </summary>
        private SetorManual GetSetorManual(ApontamentosComando comando)
        {
            SetorManual setorManual;

            if (comando.Apontamento.Codigo > 0) // atualização
            {
                setorManual = Repositorio.CarregarPorCodigo<SetorManual>(comando.Apontamento.Codigo);

                setorManual.DataHoraModificado = DateTime.Now;
                setorManual.VersaoRecuperacao = (setorManual.VersaoRecuperacao + 1);
            }
            else
            {
                if (comando.Apontamento.CodigoSetorRealizado == null)
                {
                    var setoresManuaisExistenteEspecificao = Repositorio.CarregarPorEspecificacoes<SetorManual>(
                                                                                    EspecificacaoEditorRD.CarregarSetorManualControle(
                                                                                        comando.CodigoEmpresa,
                                                                                        comando.Apontamento.CodigoVeiculo,
                                                                                        comando.Apontamento.Controle));

                    // This writes to the command object, which ExecutarComando reads afterwards.
                    comando.Apontamento.Controle = setoresManuaisExistenteEspecificao.Any() ? null : comando.Apontamento.Controle;
                }

                setorManual = new SetorManual()
                {
                    VersaoRecuperacao = VALOR_INICIAL_RECUPERACAO,
                    CodigoEmpresa = comando.CodigoEmpresa,
                    DataHoraInsercao = DateTime.Now,
                    Apagado = Contexto.RD.Tipos.TiposLogicos.Falso,
                    DataHoraModificado = null
                };
            }

            return setorManual;
        }

        /// <summary>
        /// Joins the sector's operations with the status rows on operation code and returns the
        /// first status marked FinalizaSetor "T". It returns null when none exists, so the new
        /// SetorRealizado then gets a null CodigoStatus.
        /// </summary>
        private OperacoesStatusSetores GetOperacaostatusSetores(int codigoSetor)
        {
            var operacoesSetor = Repositorio.CarregarTodos<OperacaoSetor>().AsQueryable();
            var statusSetores = Repositorio.CarregarTodos<OperacoesStatusSetores>().AsQueryable();

            return operacoesSetor.Join(statusSetores, os => os.CodigoOperacao, oss => oss.CodigoOperacao, (os, oss) => new { os, oss })
                                 .Where(h => h.oss.FinalizaSetor.Equals("T") && h.os.CodigoSetor == codigoSetor)
                                 .Select(h => h.oss).FirstOrDefault();
        }

        /// <summary>
        /// Branches on the command's Codigo the same way GetSetorManual does. An update gets an
        /// Alteracao entry and RecuperarRdOriginal set true. An insert gets an Inclusao entry and
        /// RecuperarRdOriginal set false, and its history row carries no CodigoSetorManual: it is
        /// attached only through the Historicos collection.
        /// </summary>
        private void GravarHistorico(SetorManual setorManual, ApontamentosComando comando)
        {
            if (setorManual.Historicos == null)
                setorManual.Historicos = new List<SetorManualHistorico>();


            if (comando.Apontamento.Codigo > 0)
            {
                setorManual.Historicos.Add(new SetorManualHistorico()
                {
                    CodigoUsuario = comando.CodigoUsuario,
                    DataHora = DateTime.Now,
                    Homologado = setorManual.Homologado,
                    NomeUsuario = comando.NomeUsuario,
                    Tipo = Contexto.RD.Tipos.TiposHistoricos.Alteracao,
                    CodigoSetorManual = setorManual.Codigo
                });

                setorManual.RecuperarRdOriginal = Contexto.RD.Tipos.TiposLogicos.Verdadeiro;

                Repositorio.Atualizar<SetorManual>(setorManual);
            }
            else
            {
                setorManual.Historicos.Add(new SetorManualHistorico()
                {
                    CodigoUsuario = comando.CodigoUsuario,
                    DataHora = DateTime.Now,
                    Homologado = setorManual.Homologado,
                    NomeUsuario = comando.NomeUsuario,
                    Tipo = Contexto.RD.Tipos.TiposHistoricos.Inclusao
                });

                setorManual.RecuperarRdOriginal = Contexto.RD.Tipos.TiposLogicos.Falso;

                Repositorio.Adicionar<SetorManual>(setorManual);
            }
        }

        /// <summary>
        /// For each entry whose status is missing or zero, the status is looked up from its macro
        /// tree node and stored on the entry. An entry whose status carries the driver-selection
        /// flag is read as a driver registration number in Valor and matched against the company's
        /// drivers. Names and numbers are comma-joined in the same order, and each number appears
        /// once. For example, Valor 123, 123, 456 with both known gives two names. When nothing
        /// matches, the existing driver fields are left unchanged rather than cleared.
        /// </summary>
        private void CarregarMotoristas(SetorManual setorManual, IList<RDApontamentoManual> listaApontamentos, int codigoEmpresa, IComumConsultaServicoDados servicoCache, List<FlagStatusCache> flags)
        {
            var motoristas = servicoCache.CarregarMotoristas(codigoEmpresa);
            var nomesMotoristas = new List<string>();
            var matriculasMotoristas = new List<string>();

            foreach (var apontamento in listaApontamentos)
            {
                if (apontamento.MacroStatusCampo == null || apontamento.MacroStatusCampo == 0)
                {
                    string query = $@"SELECT FIRST 1 OSS.CODIGO
                                 FROM MACROS_ARVORE MA 
                                 JOIN OPERACOES_STATUS_SETORES OSS ON MA.STATUS = OSS.CODIGO
                                 WHERE MA.APAGADO = 'F' AND {apontamento.CodigoMacroArvore} = MA.CODIGO";
                    // The value is written onto the command entry itself; the flag check below and
                    // InserirApontamentos both read it from there.
                    apontamento.MacroStatusCampo = this.repositoryDapper.GetOne<int>(query);
                }

                // The duplicate check uses the registration numbers already collected, so a
                // repeated Valor adds no second name.
                if (flags.Any(x => x.IdentificadorStatus == Contexto.RD.Tipos.Identificadores.DadosSelecaoMotorista.GetEnumDescription() && x.CodigoOperacaoStatusSetor == apontamento.MacroStatusCampo) && !matriculasMotoristas.Contains(apontamento.Valor))
                {
                    var motorista = motoristas.FirstOrDefault(r => r.Matricula == apontamento.Valor);
                    if (motorista != null)
                    {
                        nomesMotoristas.Add(motorista.Nome);
                        matriculasMotoristas.Add(motorista.Matricula);
                    }

                }
            }


            if (nomesMotoristas.Count > 0)
                setorManual.NomeMotorista = string.Join(",", nomesMotoristas.ToArray());

            if (matriculasMotoristas.Count > 0)
                setorManual.MatriculaMotorista = string.Join(",", matriculasMotoristas.ToArray());
        }

        /// <summary>
        /// If the record is already linked, the stored SetorRealizado is updated: a manually
        /// created one gets the record's dates and control, it may be marked for reprocessing or
        /// moved to another sector, and its status becomes ConclusaoManual. Otherwise a new
        /// SetorRealizado is built from the record and linked to it.
        /// </summary>
        private void SetarStatusSetorRealizado(SetorManual setorManual, IList<RDApontamentoManual> listaApontamentos, bool existeSetorRota, bool mudouDataExecucao, IDbTransaction transaction, IDbConnection connection)
        {
            // Only the creation branch uses this status.
            var operacaoStatusSetor = GetOperacaostatusSetores(setorManual.CodigoSetor);

            if (setorManual.CodigoSetorRealizado != null)
            {
                var setorRealizado = Repositorio.CarregarPorCodigo<SetorRealizado>(setorManual.CodigoSetorRealizado.Value);

                // A SetorRealizado that was not created manually keeps its own dates and control.
                if (setorRealizado.TipoCriacao == Contexto.RD.Tipos.TipoCriacao.Manual.GetEnumDescription())
                {
                    setorRealizado.DataExecucao = setorManual.DataExecucao;
                    setorRealizado.DataHoraInicio = setorManual.DataHoraInicio;
                    setorRealizado.DataHoraFim = setorManual.DataHoraFim;
                    setorRealizado.DataHoraFinalizacao = setorManual.DataHoraFim;
                    setorRealizado.Controle = setorManual.Controle;
                }

                // Reprocessing is requested only when the sector has a route and either the
                // execution day changed or ApontamentosDeColetaForamAlterados reports a change.
                if (existeSetorRota && (mudouDataExecucao || ApontamentosDeColetaForamAlterados(setorManual, listaApontamentos,setorRealizado)))
                    setorRealizado.Processado = Contexto.RD.Tipos.ProcessadoFlagSetorRealizado.Reprocessar.GetEnumDescription();

                //Se fez alteração de setor na RD
                if (setorRealizado.CodigoSetor != setorManual.CodigoSetor)
                    AtualizaSetor(setorRealizado, setorManual, transaction, connection);

                setorRealizado.Status = Contexto.RD.Tipos.StatusSetorRealizado.ConclusaoManual.GetEnumDescription();
                Repositorio.Atualizar<SetorRealizado>(setorRealizado);
            }
            else
            {
                // The new row starts with zero coordinates, manual opening and creation type "M".
                // It is queued for reprocessing when a route exists, and flagged SemRota
                // otherwise.
                var setorRealizado = new SetorRealizado()
                {
                    CodigoSetor = null,
                    CodigoVeiculo = setorManual.CodigoVeiculo,
                    Controle = setorManual.Controle,
                    DataHoraInicio = setorManual.DataHoraInicio,
                    DataHoraFim = setorManual.DataHoraFim,
                    DataExecucao = setorManual.DataExecucao,
                    StatusAbertura = Convert.ToInt32(StatusAberturaSetor.Manual),
                    CodigoStatus = operacaoStatusSetor?.Codigo,
                    Latitude = 0,
                    Longitude = 0,
                    DataHoraInsercao = setorManual.DataHoraInsercao,
                    Minerado = "F",
                    TipoCriacao = "M",
                    Reprovado = setorManual.Reprovado,
                    Processado = existeSetorRota ? Contexto.RD.Tipos.ProcessadoFlagSetorRealizado.Reprocessar.GetEnumDescription() : Contexto.RD.Tipos.ProcessadoFlagSetorRealizado.SemRota.GetEnumDescription(),
                    Status = Contexto.RD.Tipos.StatusSetorRealizado.ConclusaoManual.GetEnumDescription(),
                    DataHoraFinalizacao = setorManual.DataHoraFim
                };

                // A sector code of zero or below leaves CodigoSetor null.
                if (setorManual.CodigoSetor > 0)
                    setorRealizado.CodigoSetor = setorManual.CodigoSetor;

                Repositorio.Adicionar<SetorRealizado>(setorRealizado);
                // Linking the new SetorRealizado through the navigation property is how the manual
                // record gets associated with it.
                setorManual.SetorRealizado = setorRealizado;
            }
        }

        /// <summary>
        /// Moves a realized sector to the record's sector in three steps. It marks for reprocessing
        /// the other rows of the old and the new sector on the same execution date. It then handles
        /// the old grouping: either its other members are reprocessed, or, if this row was its only
        /// member, the grouping and its dependent rows are deleted. Finally the row joins the new
        /// sector's grouping for that date, if there is one, and is itself marked for reprocessing.
        /// </summary>
        private void AtualizaSetor(SetorRealizado setorRealizado, SetorManual setorManual,IDbTransaction transaction, IDbConnection connection)
        {
            // Reprocessa setores anteriores e posteriores a do agrupamento errado, se existirem
            var setoresRealizadosParaReprocessar = Repositorio.CarregarTodos<SetorRealizado>().AsQueryable()
                .Where(x => (x.CodigoSetor == setorRealizado.CodigoSetor || x.CodigoSetor == setorManual.CodigoSetor)
                                  && x.DataExecucao == setorRealizado.DataExecucao
                                  && x.Codigo != setorRealizado.Codigo)
                .ToList();

            setoresRealizadosParaReprocessar?.ForEach(x =>
            {
                x.Processado = Contexto.RD.Tipos.ProcessadoFlagSetorRealizado.Reprocessar.GetEnumDescription();
                Repositorio.Atualizar<SetorRealizado>(x);
            });

            setorRealizado.CodigoSetor = setorManual.CodigoSetor;

            if (setorRealizado.CodigoSetorCumprimento != null)
            {
                // Setor agrupado
                var setoresCumprimento = Repositorio.CarregarPorCodigo<SetorCumprimento>(setorRealizado.CodigoSetorCumprimento.Value);
                if (setoresCumprimento != null)
                {
                    var outrosSetoresComOMesmoAgrupamento = Repositorio.CarregarTodos<SetorRealizado>().AsQueryable().Where(
                        x => (x.CodigoSetorCumprimento == setoresCumprimento.Codigo)
                          && x.Codigo != setorRealizado.Codigo).ToList();

                    if (outrosSetoresComOMesmoAgrupamento != null && outrosSetoresComOMesmoAgrupamento.Any())
                    {
                        // Reprocessa outros setores que tiveram o agrupamento alterado
                        if(setoresRealizadosParaReprocessar != null && setoresRealizadosParaReprocessar.Any())
                            outrosSetoresComOMesmoAgrupamento = outrosSetoresComOMesmoAgrupamento.Where(x => !setoresRealizadosParaReprocessar.Select(y => y.Codigo).Contains(x.Codigo)).ToList();

                        outrosSetoresComOMesmoAgrupamento?.ForEach(x =>
                        {
                            x.Processado = Contexto.RD.Tipos.ProcessadoFlagSetorRealizado.Reprocessar.GetEnumDescription();
                            Repositorio.Atualizar<SetorRealizado>(x);
                        });
                    }
                    else
                    {
                        // Apaga agrupamento e o registro de inconformidade caso não tenha nehum outro setorRealizado com o setorcumprimento
                        var sql = $@"EXECUTE BLOCK
                                     AS
                                     DECLARE VARIABLE CODIGOINCONFORMIDADE DM_INTEIRO;
                                     BEGIN
                                       UPDATE SETORES_REALIZADOS SET CODIGO_SETORES_CUMPRIMENTO = NULL WHERE CODIGO = {setorRealizado.Codigo};
                                       DELETE FROM SETORES_CUMPRIMENTO_PACMAN SCP WHERE SCP.CODIGOCUMPRIMENTO = {setoresCumprimento.Codigo};
                                     
                                       FOR
                                         SELECT CODIGO FROM SETORES_INCONFORMIDADES SI 
                                         WHERE SI.CODIGOCUMPRIMENTO = {setoresCumprimento.Codigo} INTO :CODIGOINCONFORMIDADE
                                       DO
                                       BEGIN
                                         DELETE FROM SETORES_INCONFORM_PACMAN SIP WHERE SIP.CODIGOINCONFORMIDADE = :CODIGOINCONFORMIDADE;
                                       END
                                     
                                       DELETE FROM SETORES_INCONFORMIDADES SI WHERE SI.CODIGOCUMPRIMENTO = {setoresCumprimento.Codigo};
                                       DELETE FROM SETORES_CUMPRIMENTO SC WHERE SC.CODIGO = {setoresCumprimento.Codigo};
                                     END";

                        // The block runs inside ExecutarComando's transaction, so it commits or
                        // rolls back together with the rest of the raw SQL.
                        repositoryDapper.ExecuteWithTransaction(sql, connection, transaction);

                    }
                }
            }

            // Matches a grouping whose DataCumprimento equals the execution date exactly and whose
            // sector is the new one; when none exists, CodigoSetorCumprimento becomes null.
            var setoresCumprimentos = Repositorio.CarregarTodos<SetorCumprimento>().AsQueryable().FirstOrDefault(x => x.DataCumprimento == setorManual.DataExecucao && x.CodigoSetor == setorManual.CodigoSetor);

            // Agrupa setores novos ao PACMAN, mas se forem inconformes (porque estão fora da mancha) a linha fica com NULL, e nesses casos apenas o processo de geracao da inconformidade irá adicionar o agrupamento
            setorRealizado.CodigoSetorCumprimento = setoresCumprimentos?.Codigo;
            setorRealizado.Processado = Contexto.RD.Tipos.ProcessadoFlagSetorRealizado.Reprocessar.GetEnumDescription() ;
        }

        /// <summary>
        /// Soft-deletes every active entry row of this record by setting Apagado, so
        /// InserirApontamentos can append a complete new set.
        /// </summary>
        private void ExcluirApontamentos(SetorManual setorManual)
        {
            var setorManualApontamentos = Repositorio.CarregarTodos<SetorManualApontamento>().AsQueryable().Where(r => r.CodigoSetorManual == setorManual.Codigo && r.Apagado == Contexto.RD.Tipos.TiposLogicos.Falso).ToList();

            if (setorManualApontamentos != null && setorManualApontamentos.Count > 0)
            {
                foreach (var apontamento in setorManualApontamentos)
                {
                    apontamento.Apagado = Contexto.RD.Tipos.TiposLogicos.Verdadeiro;
                    Repositorio.Atualizar<SetorManualApontamento>(apontamento);
                }
            }
        }

        /// <summary>
        /// Builds one stored row per command entry. Before each row, missing consumption and
        /// position are filled from tracking history, with the last known consumption and the
        /// previous row passed along. Status flags are turned into comma-joined identifier text.
        /// The odometer comes from the vehicle's first reading strictly after the entry time. Each
        /// row carries the record's current recovery version.
        /// </summary>
        private void InserirApontamentos(SetorManual setorManual, ApontamentosComando comando, List<FlagStatusCache> flags)
        {
            if (setorManual.Apontamentos == null)
                setorManual.Apontamentos = new List<SetorManualApontamento>();

            // Holds the last non-null absolute consumption seen; starting at 0 means the first
            // entry's history consumption is never taken below zero.
            int? consumoAnterior = 0;
            SetorManualApontamento apontamentoAnterior = null;
            foreach(var apontamento in comando.Apontamento.ListaApontamentos)
            {
                if (apontamento.DataHoraApontamento != null)
                    PreencheConsumoLatitudeELongitude(apontamento, setorManual.CodigoVeiculo, consumoAnterior, apontamentoAnterior);

                var smAponta = new SetorManualApontamento()
                {
                    Apagado = Contexto.RD.Tipos.TiposLogicos.Falso,
                    DataExecucao = setorManual.DataExecucao,
                    CodigoSetorManual = setorManual.Codigo,
                    CodigoMacroArvore = apontamento.CodigoMacroArvore,
                    CodigoMacroFuncao = apontamento.CodigoMacroFuncao,
                    CodigoValorValido = apontamento.CodigoValorValido,
                    DataHoraApontamento = apontamento.DataHoraApontamento ?? DateTime.MinValue,
                    Hodometro = apontamento.Hodometro.GetValueOrDefault(),
                    Horimetro = apontamento.Horimetro.GetValueOrDefault(),
                    MacroDescricaoCampo = apontamento.MacroDescricaoCampo,
                    MacroPosicaoCampo = apontamento.MacroPosicaoCampo,
                    MacroStatusCampo = apontamento.MacroStatusCampo.GetValueOrDefault(),
                    NomeMacroFuncao = apontamento.NomeMacroFuncao,
                    PosicaoMacroFuncao = apontamento.PosicaoMacroFuncao,
                    CodigoMacroArvorePai = apontamento.CodigoMacroArvorePai,
                    Agrupamento = apontamento.Agrupamento,
                    ConsumoAbsoluto = apontamento.Consumo,
                    Latitude = apontamento.Latitude,
                    Longitude = apontamento.Longitude,
                    KeyBalanca = apontamento.KeyBalanca
                };

                // A null consumption does not reset the running value, so the last known reading
                // carries forward.
                if (smAponta.ConsumoAbsoluto != null)
                    consumoAnterior = smAponta.ConsumoAbsoluto;

                // The next iteration uses this row to decide whether its own coordinates are more
                // recent than the tracking history.
                apontamentoAnterior = smAponta;

                // Several flags can share one status code; all of their identifiers are kept,
                // comma-joined.
                var flagStatusCampo = flags.Where(x => x.CodigoOperacaoStatusSetor == apontamento.MacroStatusCampo).Select(x => x.IdentificadorStatus).ToList();
                if (flagStatusCampo != null && flagStatusCampo.Count > 0)
                    smAponta.TipoFlagCampo = string.Join(",", flagStatusCampo.ToArray());

                smAponta.TipoValor = Contexto.RD.Tipos.TiposValores.Lista;
                smAponta.Valor = apontamento.Valor;
                smAponta.ValorValidoDescricao = apontamento.ValorValidoDescricao;
                smAponta.ValorValidoPosicaoCampo = apontamento.ValorValidoPosicaoCampo;
                smAponta.ValorValidoStatus = apontamento.ValorValidoStatus;

                var flagStatusValorValido = flags.Where(x => x.CodigoOperacaoStatusSetor == apontamento.ValorValidoStatus).Select(x => x.IdentificadorStatus).ToList();
                if (flagStatusValorValido != null && flagStatusValorValido.Count > 0)
                    smAponta.ValorValidoTipoFlag = string.Join(",", flagStatusValorValido.ToArray());

                // Verifica se o veiculo existe na tabela VEICULOS_HODOMETROS (SGO-5009)
                var veiculoHodometro = Repositorio.CarregarTodos<VeiculoHodometro>()
                                          .AsQueryable()
                                          .Where(r => r.CodigoVeiculo == setorManual.CodigoVeiculo && r.DataHora != null && r.DataHora > apontamento.DataHoraApontamento.Value)
                                          .OrderBy(x => x.DataHora.Value)
                                          .FirstOrDefault();
                // With no later reading, the odometer fields keep their defaults.
                if (veiculoHodometro != null)
                {
                    // Null odometer or pulse values are stored as 0.
                    smAponta.VeiculoHodometro = veiculoHodometro.Hodometro.HasValue ? (int)veiculoHodometro.Hodometro.Value : 0;
                    smAponta.VeiculoHodometroPulsoAcumulado = veiculoHodometro.PulsosAcumulados.HasValue ? veiculoHodometro.PulsosAcumulados.Value : 0;

                }

                smAponta.VersaoRecuperacao = setorManual.VersaoRecuperacao;

                setorManual.Apontamentos.Add(smAponta);
            }
        }

        /// <summary>
        /// Takes the newest tracking history record for the vehicle, searched with the entry time
        /// and one hour earlier, and falls back to one day earlier when that finds nothing. Only
        /// consumption, latitude and longitude the entry lacks are filled, and nothing changes when
        /// no history record exists.
        /// </summary>
        private void PreencheConsumoLatitudeELongitude(RDApontamentoManual apontamento, int codigoVeiculo, int? consumoAnterior, SetorManualApontamento apontamentoAnterior)
        {
            var especProcessarHistorico = EspecificacaoEditorRD.CarregarHistoricoApontamento(codigoVeiculo, apontamento.DataHoraApontamento.Value, apontamento.DataHoraApontamento.Value.AddHours(-1));
            var especProcessarHistoricoDias = EspecificacaoEditorRD.CarregarHistoricoApontamento(codigoVeiculo, apontamento.DataHoraApontamento.Value, apontamento.DataHoraApontamento.Value.AddDays(-1));

            var historicoApontamento = Repositorio.CarregarPorEspecificacoes<RastreamentoHistorico>(especProcessarHistorico).OrderByDescending(x => x.DataHora).FirstOrDefault();
            if (historicoApontamento == null)
            {
                historicoApontamento = Repositorio.CarregarPorEspecificacoes<RastreamentoHistorico>(especProcessarHistoricoDias).OrderByDescending(x => x.DataHora).FirstOrDefault();
            }

            if (historicoApontamento?.ConsumoAbsoluto != null && apontamento.Consumo == null)
            {
                // Consumption never goes below the previous entry's value. With a previous 1500, a
                // history 1480 gives 1500, while a history 1520 gives 1520.
                apontamento.Consumo = historicoApontamento.ConsumoAbsoluto < consumoAnterior && historicoApontamento.ConsumoAbsoluto != null && consumoAnterior != null ? consumoAnterior : historicoApontamento.ConsumoAbsoluto;
            }

            if (historicoApontamento?.Latitude != null && apontamento.Latitude == null)
            {
                // When the previous row is newer than the history record, its coordinates are
                // reused instead of the older tracked position; the same rule applies to
                // longitude.
                apontamento.Latitude = apontamentoAnterior != null && apontamentoAnterior.DataHoraApontamento > historicoApontamento.DataHora ? apontamentoAnterior.Latitude : historicoApontamento.Latitude;
            }

            if (historicoApontamento?.Longitude != null && apontamento.Longitude == null)
            {
                apontamento.Longitude = apontamentoAnterior != null && apontamentoAnterior.DataHoraApontamento > historicoApontamento.DataHora ? apontamentoAnterior.Longitude : historicoApontamento.Longitude;
            }
        }
    }
}
