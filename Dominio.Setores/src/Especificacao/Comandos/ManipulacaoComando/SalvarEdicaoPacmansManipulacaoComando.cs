/*
 * Applies edited coordinates and radius to stored SetorRotaPacman records and flags SetorRealizado
 * records for reprocessing. The two parts are independent, and each part saves its changes in one
 * call after its loop. An exception anywhere is logged and turned into an unsuccessful response.
 * However, marker changes already saved stay saved if the second part then fails.
 */
using System;
using System.Linq;
using Contexto.Setores.DB;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS.Dominio;
using InfraEstrutura.Geral.Dominio.Contexto;

namespace Dominio.Setores.Especificacao.Comandos.ManipulacaoComando
{
    [ActiveClassUnityCommandHandler]
    public class SalvarEdicaoPacmansManipulacaoComando : IManipuladorComando<SalvarEdicaoPacmansComando>, IDisposable
    {
        private readonly IContextoComandoDominio<ContextoSetores> _contexto;
        /// <summary>
        /// Per-instance lock that serializes Executar on one handler instance.
        /// </summary>
        private readonly object syncObj = new object();

        public SalvarEdicaoPacmansManipulacaoComando(IContextoComandoDominio<ContextoSetores> contexto)
        {
            _contexto = contexto;
        }

        /// <summary>
        /// Disposes the injected context, which the handler owns from construction.
        /// </summary>
        public void Dispose()
        {
            if (_contexto != null)
                _contexto.Dispose();
        }

        public object Executar(SalvarEdicaoPacmansComando comando)
        {
            lock (syncObj)
            {
                try
                {
                    // comando.Pacmans must not be null; an empty list skips both the load and the
                    // save.
                    if (comando.Pacmans.Any())
                    {
                        var repositorioPacmans = new RepositorioComandoDominio<Contexto.Setores.Entidades.SetorRotaPacman, ContextoSetores>(_contexto);
                        comando.Pacmans.ForEach(pacman =>
                        {
                            // Each code is loaded on its own. Only Latitude, Longitude and Raio
                            // are copied, so all other fields keep their stored values.
                            var entidadePacman = repositorioPacmans.CarregarPorCodigo(pacman.Codigo);
                            entidadePacman.Latitude = pacman.Latitude;
                            entidadePacman.Longitude = pacman.Longitude;
                            entidadePacman.Raio = pacman.Raio;

                            repositorioPacmans.Atualizar(entidadePacman);
                        });
                        // One save commits every marker edit made in the loop.
                        repositorioPacmans.SaveChanges();
                    }

                    // comando.SetoresRealizados holds plain codes, and it must not be null either.
                    if (comando.SetoresRealizados.Any())
                    {
                        var repositorioSetorRealizado = new RepositorioComandoDominio<Contexto.Setores.Entidades.SetorRealizado, ContextoSetores>(_contexto);
                        comando.SetoresRealizados.ForEach(sr =>
                        {
                            var entidadeSetorRealizado = repositorioSetorRealizado.CarregarPorCodigo(sr);
                            // Every listed record gets the description of the Reprocessar flag as
                            // its Processado value, whatever its current state.
                            entidadeSetorRealizado.Processado = Contexto.Setores.Tipos.ProcessadoFlagSetorRealizado.Reprocessar.Descricao();

                            repositorioSetorRealizado.Atualizar(entidadeSetorRealizado);
                        });
                        repositorioSetorRealizado.SaveChanges();
                    }
                }
                catch (Exception ex)
                {
                    // The exception is only logged, and the caller sees Sucesso false with a fixed
                    // message.
                    Logger.Error(ex);
                    return new RespostaComando { Sucesso = false, MensagemSucesso = "Ocorreu um erro inesperado ao editar os pacmans e reprocessar o setor." };
                }
                return new RespostaComando { Sucesso = true, MensagemSucesso = "Informações salvas com sucesso!" };
            }
        }

        public IContextoTransacao BeginTransaction(System.Transactions.IsolationLevel isolationLevel = System.Transactions.IsolationLevel.ReadUncommitted)
        {
            throw new NotImplementedException();
        }

        public bool PossuiTransacaoAberta()
        {
            throw new NotImplementedException();
        }
    }
}
