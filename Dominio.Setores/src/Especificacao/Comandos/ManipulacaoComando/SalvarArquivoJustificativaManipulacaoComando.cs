/*
 * Stores each file name from the command as an attachment row of one justification, saves them all
 * in one call, and returns the created rows.
 */
using Contexto.Setores.DB;
using Contexto.Setores.Entidades;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS.Dominio;
using InfraEstrutura.Geral.Dominio.Contexto;
using System;
using System.Collections.Generic;
using System.Transactions;

namespace Dominio.Setores.Especificacao.Comandos.ManipulacaoComando
{
    [ActiveClassUnityCommandHandler]
    public sealed class SalvarArquivoJustificativaManipulacaoComando : IManipuladorComando<SalvarArquivoJustificativaComando>, IDisposable
    {
        private readonly IContextoComandoDominio<ContextoSetores> _contexto;
        /// <summary>
        /// Per-instance lock: concurrent Executar calls on the same handler run one at a time.
        /// </summary>
        private readonly object syncObj = new object();

        public SalvarArquivoJustificativaManipulacaoComando(IContextoComandoDominio<ContextoSetores> contexto)
        {
            _contexto = contexto;
        }

        public object Executar(SalvarArquivoJustificativaComando comando)
        {
            lock (syncObj)
            {
                var repositorio = new RepositorioComandoDominio<ContestacaoJustificativaAnexo, ContextoSetores>(_contexto);

                var listaArquivos = new List<ContestacaoJustificativaAnexo>();
                // comando.Files must not be null. Each entry becomes its own row, so a repeated
                // name gives two rows. An empty list saves nothing and returns an empty list.
                foreach (var file in comando.Files)
                {
                    // Every row takes the command's Data as its timestamp, not the server clock.
                    var registro = new ContestacaoJustificativaAnexo
                    {
                        CodigoJustificativa = comando.CodigoJustificativa,
                        Anexo = file,
                        DataHora = comando.Data,
                    };
                    // The local list holds the same instances that are handed to the repository,
                    // so the returned objects are the ones that SaveChanges wrote.
                    listaArquivos.Add(registro);
                    repositorio.Adicionar(registro);
                }
                repositorio.SaveChanges();

                return new RespostaComando
                {
                    Objeto = listaArquivos,
                    Sucesso = true
                };
            }
        }

        /// <summary>
        /// Disposes the injected context, which ends the handler's usable life.
        /// </summary>
        public void Dispose()
        {
            if (_contexto != null)
                _contexto.Dispose();
        }

        public IContextoTransacao BeginTransaction(IsolationLevel isolationLevel = IsolationLevel.ReadUncommitted)
        {
            throw new NotImplementedException();
        }

        public bool PossuiTransacaoAberta()
        {
            throw new NotImplementedException();
        }
    }
}
