/*
 * Edits vehicle alarms by flagging each original alarm and creating an edited copy of it.
 * EditarAlarmeComando carries the alarm codes, the new values and fixed flag strings. For each
 * code, the handler flags the original, clones it in the database through PROC_CLONAR_ALARME and
 * copies the command's values onto the clone. It then saves and moves the alarm's additional
 * information rows to the clone. The clones are returned in a RespostaComando; if an exception
 * occurs, it is logged and a failure response is returned instead.
 */
using AutoMapper;
using Contexto.Setores.DB;
using Contexto.Setores.Entidades;
using FirebirdSql.Data.FirebirdClient;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS;
using InfraEstrutura.Geral.CQRS.Dominio;
using InfraEstrutura.Geral.Dominio;
using InfraEstrutura.Geral.Dominio.Contexto;
using System;
using System.Collections.Generic;
using System.Data.Entity.Validation;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Transactions;

namespace Dominio.Setores.Especificacao.Comandos
{
    /// <summary>
    /// Comando de edição dos valores de alarme.
    /// </summary>
    public class EditarAlarmeComando : Comando
    {
        /// <summary>
        /// Each occurrence in the list is processed, so a repeated code is cloned again.
        /// </summary>
        public List<int> Codigos { get; set; }

        public int? CodigoJustificativaTabVertical { get; set; }

        public string Observacao { get; set; }

        public string Status { get; set; }

        public int CodigoUsuario { get; set; }

        /// <summary>
        /// Written to Processado of the original alarm. Like the two properties below, it has no
        /// setter and always returns the same literal.
        /// </summary>
        public String AlarmeHistoricoProcessado
        {
            get { return "F"; }
        }

        /// <summary>
        /// Written to Processado of the cloned alarm.
        /// </summary>
        public String AlarmeNovoProcessado
        {
            get { return "F"; }
        }

        /// <summary>
        /// Written to Estornado of the original alarm; the clone instead gets the literal "F".
        /// </summary>
        public string AlarmeHistoricoEstornado
        {
            get { return "T"; }
        }

        /// <summary>
        /// Construtor do comando
        /// </summary>
        /// <param name="codigosAlarme">Códigos dos alarmes</param>
        /// <param name="status">Status</param>
        /// <param name="codigoJustificativa">Código da justificativa</param>
        /// <param name="observacao">Observação</param>
        /// <param name="codigoUsuario">Código do usuário</param>
        public EditarAlarmeComando(List<int> codigosAlarme, String status, int? codigoJustificativa, String observacao, int codigoUsuario)
        {
            Codigos = codigosAlarme;
            CodigoJustificativaTabVertical = codigoJustificativa;
            Status = status;
            Observacao = observacao;
            CodigoUsuario = codigoUsuario;
        }
    }
}

namespace Dominio.Setores.Especificacao.Comandos.ManipulacaoComando
{
    /// <summary>
    /// Handler for EditarAlarmeComando. All repository and procedure work goes through the injected
    /// context under syncObj.
    /// </summary>
    [ActiveClassUnityCommandHandler]
    public sealed class EditarAlarmeManipulacaoComando : IManipuladorComando<EditarAlarmeComando>
    {
        #region Atributos

        private readonly IContextoComandoDominio<ContextoSetores> _contexto;
        /// <summary>
        /// Lock object for the Parallel.ForEach body, held one per handler instance.
        /// </summary>
        private readonly object syncObj = new object();

        #endregion

        /// <summary>
        /// Construtor padrão.
        /// </summary>
        /// <param name="contexto">Instância do contexto.</param>
        public EditarAlarmeManipulacaoComando(IContextoComandoDominio<ContextoSetores> contexto)
        {
            _contexto = contexto;

            // The maps are registered on AutoMapper's static Mapper each time a handler is
            // constructed. The first map lets Mapper.Map copy the command's same-named properties
            // onto an alarm.
            Mapper.CreateMap<EditarAlarmeComando, VeiculoAlarme>();
            Mapper.CreateMap<VeiculoAlarme, VeiculoAlarme>();
        }

        public object Executar(EditarAlarmeComando comando)
        {
            try
            {
                List<VeiculoAlarme> lstVeiculos = new List<VeiculoAlarme>();
                RepositorioComandoDominio<VeiculoAlarme, ContextoSetores> repositorio = new RepositorioComandoDominio<VeiculoAlarme, ContextoSetores>(_contexto);
                // The whole body runs inside one lock, so iterations execute one at a time and the
                // shared context and lstVeiculos, a plain List, are never used concurrently. The
                // order of the results need not follow Codigos.
                Parallel.ForEach(comando.Codigos, (codigo) =>
                {
                    lock (syncObj)
                    {
                        // An unknown code is skipped. Each alarm is saved on its own.
                        VeiculoAlarme alarmeConsulta = repositorio.CarregarPorCodigo(codigo);
                        if (alarmeConsulta == null)
                            return;
                        // The original alarm is kept, but it is flagged with Estornado "T",
                        // Processado "F" and the acting user.
                        alarmeConsulta.Estornado = comando.AlarmeHistoricoEstornado;
                        alarmeConsulta.Processado = comando.AlarmeHistoricoProcessado;
                        alarmeConsulta.CodigoUsuario = comando.CodigoUsuario;
                        repositorio.Atualizar(alarmeConsulta);

                        FbParameter[] parameters = new FbParameter[]
                               {
                                    new FbParameter("CODIGO_ALARME", alarmeConsulta.Codigo)
                               };

                        // The procedure returns the code of the newly inserted copy of the alarm,
                        // which is then loaded through the repository.
                        var codigoInserido = _contexto.ExecutarProcedure<int>("PROC_CLONAR_ALARME", parameters);

                        VeiculoAlarme alarmeClonado = repositorio.CarregarPorCodigo(codigoInserido);
                        // If the copy can't be loaded, nothing is added to the result for this
                        // code.
                        if (alarmeClonado != null)
                        {
                            // Copies the command's matching properties onto the copy. The
                            // assignments that follow set the origin link, the flags and the user,
                            // overriding any value the map gave those members.
                            Mapper.Map(comando, alarmeClonado);
                            alarmeClonado.CodigoAlarmeOrigem = alarmeConsulta.Codigo;
                            alarmeClonado.Processado = comando.AlarmeNovoProcessado;
                            alarmeClonado.Estornado = "F";
                            alarmeClonado.CodigoUsuario = comando.CodigoUsuario;
                            repositorio.Atualizar(alarmeClonado);

                            var veiculo = alarmeClonado;
                            // Saving per alarm means alarms finished before an exception stay
                            // persisted, even though the catch blocks report failure for the whole
                            // call.
                            repositorio.SaveChanges();
                            lstVeiculos.Add(veiculo);
                            // Runs after the save, once the copy has its code, and repoints the
                            // original alarm's additional information rows to the copy.
                            AtualizarInformacoesAdicinais(alarmeConsulta.Codigo, veiculo.Codigo);
                        }
                    }
                });
                return new RespostaComando() { Objeto = lstVeiculos, MensagemSucesso = "Edição do(s) alarmes efetuado com sucesso.", Sucesso = true };
            }
            catch (DbEntityValidationException dbe)
            {
                // For each invalid entity, collects its type name, state and each property error
                // into one message for the log. The caller gets only the generic error text.
                var erroValidacao = new StringBuilder();
                foreach (var entityValidationError in dbe.EntityValidationErrors)
                {
                    erroValidacao.Append(string.Format("A entidade do tipo: \"{0}\" no status \"{1}\" possui os seguintes errors de validação:",
                        entityValidationError.Entry.Entity.GetType().Name, entityValidationError.Entry.State));
                    foreach (var validationError in entityValidationError.ValidationErrors)
                        erroValidacao.Append($"- Propriedade: \"{validationError.PropertyName}\", Erro: \"{validationError.ErrorMessage}\"");
                }
                Logger.Error(new Exception(erroValidacao.ToString()));

                return new RespostaComando { Sucesso = false, MensagemErro = "Erro ao efetuar a edição do alarme." };
            }
            catch (Exception ex)
            {
                // Any other failure is logged and turned into the same generic failure response,
                // so the exception does not propagate.
                Logger.Error(ex);
                return new RespostaComando() { Sucesso = false, MensagemErro = "Erro ao efetuar a edição do alarme." };
            }
        }

        /// <summary>
        /// codigoVeiculo receives the copied alarm's code. Each VeiculoAlarmeInfDin row of
        /// codigoAlarme gets CodigoVeiculosAlarmes set to it and is saved one row at a time. When
        /// there are no rows, nothing changes.
        /// </summary>
        private void AtualizarInformacoesAdicinais(int codigoAlarme, int codigoVeiculo)
        {
            var repositorioVeicInfoAdicionais = new RepositorioComandoDominio<VeiculoAlarmeInfDin, ContextoSetores>(_contexto);
            var veicInformacoesAdicionais = repositorioVeicInfoAdicionais.CarregarPorEspecificacoes(SetoresEspecificacao.CarregarInformacoesAdicionaisPorAlarme(codigoAlarme));
            if (veicInformacoesAdicionais != null && veicInformacoesAdicionais.Any())
            {
                veicInformacoesAdicionais.ToList().ForEach(info =>
                {
                    info.CodigoVeiculosAlarmes = codigoVeiculo;
                    repositorioVeicInfoAdicionais.Atualizar(info);
                    repositorioVeicInfoAdicionais.SaveChanges();
                });
            }
        }

        /// <summary>
        /// True while an ambient transaction, such as the scope BeginTransaction opens, is active on this thread.
        /// </summary>
        public bool PossuiTransacaoAberta()
        {
            return System.Transactions.Transaction.Current != null;
        }

        public void Dispose()
        {
            // Disposes the context that every repository of this handler shares.
            if (_contexto != null)
                _contexto.Dispose();
        }

        public IContextoTransacao BeginTransaction(IsolationLevel isolationLevel = IsolationLevel.ReadUncommitted)
        {
            // Uses ReadUncommitted when no isolation level is given.
            return new ContextoTransacao<ContextoSetores>(_contexto, isolationLevel);
        }
    }
}
