/*
 * Creates or updates an application record from a value object. The constructor registers the
 * AplicativoDalnoliaOV to AplicativoDalnolia map. Executar converts the command's Aplicativo, adds
 * or updates it by code, saves, then reloads the saved row with its AplicativoAutenticador for the
 * response. A validation failure ends the call early with a failure response and no reload. A lock
 * serializes calls on one instance, and Dispose releases the injected context.
 */
using System;
using System.Data.Entity.Validation;
using System.Linq;
using System.Transactions;
using Aplicacao.Geral;
using AutoMapper;
using Contexto.Comum.DB;
using Contexto.Comum.Entidades;
using Dominio.Autenticador.ObjetoValor;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS;
using InfraEstrutura.Geral.CQRS.Dominio;
using InfraEstrutura.Geral.Dominio.Contexto;

namespace Dominio.Autenticador.Especificacao.Comandos.ManipulacaoComando
{
	[ActiveClassUnityCommandHandler]
    public class SalvarAplicativoManipulacaoComando : IManipuladorComando<SalvarAplicativoComando>, IDisposable
    {
        private IContextoComandoDominio<ContextoComum> _contextoAtual = null;
        private IContextoTransacao _transacao = null;
        private object sync = new object();

        public SalvarAplicativoManipulacaoComando(IContextoComandoDominio<ContextoComum> contexto)
        {
            _contextoAtual = contexto;
            // Registers the map in AutoMapper's static Mapper configuration on every construction,
            // before Executar can convert between these two types.
            Mapper.CreateMap<AplicativoDalnoliaOV, AplicativoDalnolia>();
        }

        public object Executar(SalvarAplicativoComando comando)
        {
            lock (sync)
            {
                var repositorio = new RepositorioComandoDominio<AplicativoDalnolia, ContextoComum>(_contextoAtual);

                var app = comando.Aplicativo.MapearPara<AplicativoDalnolia>();

                try
                {
                    // The decision uses the command's code, and 0 or less adds a new row. For
                    // example, Codigo 0 goes to Adicionar, while Codigo 12 goes to Atualizar for
                    // row 12.
                    if (comando.Aplicativo.Codigo > 0)
                        repositorio.Atualizar(app);
                    else
                        repositorio.Adicionar(app);

                    repositorio.SaveChanges();
                }
                catch(DbEntityValidationException ex)
                {
                    string mensagem = string.Empty;
                    foreach(var validationResults in ex.EntityValidationErrors)
                    {
                        mensagem = string.Format("A entidade do tipo: \"{0}\" no status \"{1}\" possui os seguintes errors de validação:", validationResults.Entry.Entity.GetType().Name, validationResults.Entry.State);
                        foreach(var validationError in validationResults.ValidationErrors)
                        {
                            mensagem += string.Format("- Propriedade: \"{0}\", Erro: \"{1}\"", validationError.PropertyName, validationError.ErrorMessage);
                        }
                    }
                    Logger.Error(new Exception(mensagem));
                    return new RespostaComando { Sucesso = false, MensagemErro = "Erro ao salvar aplicativo;" };
                }

                // Reads app.Codigo after the save. For an added record, the reload finds it only
                // if the save filled the generated key into the mapped instance.
                var espAplicativo = AutenticadorEspecificacao.CarregarAplicativoPorCodigo(app.Codigo);

                var AplicativoInserido = repositorio.CarregarPorEspecificacoes(espAplicativo, x => x.AplicativoAutenticador);

                // Objeto is null when the reload finds nothing.
                return new RespostaComando { Sucesso = true, Objeto = AplicativoInserido.FirstOrDefault(), MensagemSucesso = "Ok" };
            }
        }

        #region Métodos IManipuladorComando

        public IContextoTransacao BeginTransaction(IsolationLevel isolationLevel = IsolationLevel.ReadUncommitted)
        {
            _transacao = new ContextoTransacao<ContextoComum>(_contextoAtual, isolationLevel);
            return _transacao;
        }

        public bool PossuiTransacaoAberta()
        {
            return _transacao != null;
        }

        #endregion

        #region Métodos IDisposable

        public void Dispose()
        {
            if (_contextoAtual != null)
                _contextoAtual.Dispose();
        }

        #endregion
    }
}
