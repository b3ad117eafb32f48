/*
 * Creates or updates a company's map configuration. Executar looks up the EmpresaMapa for
 * comando.CodigoEmpresa, updates its key and type or adds a new one, saves, and reloads it with
 * the same specification so the response carries the stored row. The context and lock fields are
 * readonly and fixed at construction. Calls on one instance are serialized, and Dispose releases
 * the context.
 */
using System;
using System.Linq;
using System.Transactions;
using Contexto.Comum.DB;
using Contexto.Comum.Entidades;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS;
using InfraEstrutura.Geral.CQRS.Dominio;
using InfraEstrutura.Geral.Dominio.Contexto;

namespace Dominio.Autenticador.Especificacao.Comandos.ManipulacaoComando
{
	[ActiveClassUnityCommandHandler]
    public class SalvarConfiguracaoMapaManipulacaoComando : IManipuladorComando<SalvarConfiguracaoMapaComando>, IDisposable
    {
        private readonly IContextoComandoDominio<ContextoComum> _contextoAtual = null;
        private IContextoTransacao _transacao = null;
        private readonly object sync = new object();

        public SalvarConfiguracaoMapaManipulacaoComando(IContextoComandoDominio<ContextoComum> contexto)
        {
            _contextoAtual = contexto;
        }

        public object Executar(SalvarConfiguracaoMapaComando comando)
        {
            lock (sync)
            {
                var repositorio = new RepositorioComandoDominio<EmpresaMapa, ContextoComum>(_contextoAtual);
                var espMapa = AutenticadorEspecificacao.CarregarEmpresaMapa(comando.CodigoEmpresa);

                var mapaExistente = repositorio.CarregarPorEspecificacoes(espMapa).FirstOrDefault();

                if (mapaExistente != null)
                {
                    // A null or empty key keeps the stored one. An existing Chave "abc" with
                    // comando.Chave "" stays "abc", while comando.Chave "xyz" replaces it.
                    mapaExistente.Chave = string.IsNullOrEmpty(comando.Chave) ? mapaExistente.Chave : comando.Chave;
                    // Tipo takes the text Descricao() returns for comando.Mapa, even when the key
                    // was kept.
                    mapaExistente.Tipo = comando.Mapa.Descricao();

                    repositorio.Atualizar(mapaExistente);
                }
                else
                    repositorio.Adicionar(
                        new EmpresaMapa()
                        {
                            Chave = comando.Chave,
                            CodigoEmpresa = comando.CodigoEmpresa,
                            Tipo = comando.Mapa.Descricao()
                        });

                repositorio.SaveChanges();

                // The same specification is queried again after saving, so the returned object
                // reflects what was written, including a newly added row.
                var mapa = repositorio.CarregarPorEspecificacoes(espMapa).FirstOrDefault();

                return new RespostaComando { Sucesso = true, MensagemSucesso = "Ok", Objeto = mapa };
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
