/*
 * Creates or updates a folder from its value object. The constructor registers the
 * PastaAutenticadorOV to PastaAutenticador map. Executar converts the command's PastaAutenticador,
 * adds or updates it by code, saves, and returns the same entity instance. A lock serializes calls
 * on one instance, and Dispose releases the injected context.
 */
using System;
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
    public class SalvarPastaManipulacaoComando : IManipuladorComando<SalvarPastaComando>, IDisposable
    {
        private IContextoComandoDominio<ContextoComum> _contextoAtual = null;
        private IContextoTransacao _transacao = null;
        private object sync = new object();

        public SalvarPastaManipulacaoComando(IContextoComandoDominio<ContextoComum> contexto)
        {
            _contextoAtual = contexto;
            // The map goes into AutoMapper's static configuration each time a handler is built,
            // ahead of the conversion in Executar.
            Mapper.CreateMap<PastaAutenticadorOV, PastaAutenticador>();
        }

        public object Executar(SalvarPastaComando comando)
        {
            lock (sync)
            {
                var repositorio = new RepositorioComandoDominio<PastaAutenticador, ContextoComum>(_contextoAtual);

                var pasta = comando.PastaAutenticador.MapearPara<PastaAutenticador>();

                // The mapped entity's own code decides: Codigo 0 adds a new folder, while Codigo 4
                // updates folder 4.
                if (pasta.Codigo > 0)
                    repositorio.Atualizar(pasta);
                else
                    repositorio.Adicionar(pasta);

                repositorio.SaveChanges();
                // Objeto is the instance that was saved, not a reloaded row, so it holds only what
                // the mapping and the save put on it.
                return new RespostaComando { Sucesso = true, Objeto = pasta, MensagemSucesso = "Ok" };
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
