/*
 * Stores a company's list of terminal groups to exclude and refreshes the cached exclusion list.
 * ExecutarComando deletes every TerminalIgnorar row of the company, inserts one row per terminal
 * in the command and saves. It then reads the TerminalIgnorar rows of every company and writes
 * their distinct group codes to Redis under the terminal-exclusion key. Any exception is logged
 * and answered with a fixed failure text.
 */
using AutoMapper;
using Contexto.Terminais.DB;
using Contexto.Terminais.Entidades;
using Dominio.Comum.Especificacao;
using Dominio.Geral.Especificacoes;
using Dominio.Terminais.Especificacao;
using Dominio.Terminais.Enumeradores;
using Dominio.Terminais.ObjetoValor;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Utils;
using System;
using System.Linq;
using GerarChaveCache = Dominio.Comum.Especificacao.GerarChaveCache;

namespace Dominio.Terminais.Comandos.ManipuladorComandos
{
    [ActiveClassUnityCommandHandler]
    public class SalvarConfiguracoesManipulacaoComando : InfraEstrutura.Geral.CQRS.ManipuladorComandoGenerico<SalvarConfiguracoesComando, ContextoTerminais>
    {
        #region [ Campos ]

        /// <summary>
        /// Cache client injected through the constructor; it is used only to publish the exclusion
        /// list after each save.
        /// </summary>
        private readonly ICacheRedis _cacheRedis;

        #endregion [ /Campos ]

        #region [ Construtor ]

        public SalvarConfiguracoesManipulacaoComando(InfraEstrutura.Geral.Dominio.Contexto.IContextoComandoDominio<ContextoTerminais> contexto, ICacheRedis cacheRedis)
            : base(contexto, RepositorioTipoComandoTransacao.Sim)
        {
            _cacheRedis = cacheRedis;
        }

        #endregion [ /Construtor ]

        #region [ Implementações: ManipuladorComandoGenerico<SalvarConfiguracoesComando, ContextoTerminais> ]

        public override IRespostaComando ExecutarComando(SalvarConfiguracoesComando comando)
        {
            try
            {

                var resultados = Repositorio.CarregarPorEspecificacoes(new EspecificacaoDireta<TerminalIgnorar>(t => t.CodigoEmpresa == comando.Configuracao.CodigoEmpresa));
                var listaCast = resultados.ToList();
                foreach (TerminalIgnorar item in listaCast)
                    Repositorio.Remover(item);

                // A null or empty terminal list is allowed. The company's rows are then only
                // deleted, which clears all its exclusions.
                if (comando.Configuracao.Terminais != null && comando.Configuracao.Terminais.Any())
                {
                    foreach (var terminal in comando.Configuracao.Terminais)
                    {
                        var terminalIgnorar = new TerminalIgnorar
                        {
                            CodigoEmpresa = comando.Configuracao.CodigoEmpresa,
                            CodigoGrupoTerminal = terminal.CodigoGrupo
                        };

                        Repositorio.Adicionar(terminalIgnorar);
                    }
                }

                Repositorio.SaveChanges();
                // The cache value spans all companies, not just the one being saved. For example,
                // if company A saves groups 2 and 3 while company B holds group 1, the cache gets
                // 1, 2 and 3, each once.
                var chaveCache = Repositorio.CarregarTodos<TerminalIgnorar>()?.ToList()?.Select(x => x.CodigoGrupoTerminal)?.Distinct();

                // The cache is written only after SaveChanges has run, so it is built from rows
                // that include this command's changes.
                _cacheRedis.Adicionar(GerarChaveCache.ChaveTerminaisExclusao(), chaveCache);

                return new RespostaComandoGenerico<Configuracao>
                {
                    IsSucesso = true,
                    Mensagem = "Configuração salva com sucesso",
                    Resposta = comando.Configuracao
                };
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new RespostaComandoGenerico<string>
                {
                    IsSucesso = false,
                    Mensagem = "Ocorreu algum erro ao salvar as configurações"
                };
            }
        }

        #endregion [ /Implementações: ManipuladorComandoGenerico<SalvarConfiguracoesComando, ContextoTerminais> ]
    }
}
