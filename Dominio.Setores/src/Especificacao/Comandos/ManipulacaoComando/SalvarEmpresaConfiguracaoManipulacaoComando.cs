/*
 * Saves settings for one company while keeping a settings row for every loaded company. Every row
 * gets QueimaPorSequencia from the command, and missing rows for other companies are created with
 * defaults. The target company's row is kept in configuracao. Its Codigo drives the replacement of
 * its reference-type rows, and its JSON is published on the company-settings update queue. Any
 * exception is logged and returned as an unsuccessful response carrying its message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using Contexto.Setores.DB;
using Contexto.Setores.Entidades;
using InfraEstrutura;
using InfraEstrutura.ActiveMQ;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS.Dominio;
using InfraEstrutura.Geral.Dominio.Contexto;

namespace Dominio.Setores.Especificacao.Comandos.ManipulacaoComando
{
    [ActiveClassUnityCommandHandler]
    public sealed class SalvarEmpresaConfiguracaoManipulacaoComando : IManipuladorComando<SalvarEmpresaConfiguracaoComando>, IDisposable
    {
        private readonly IContextoComandoDominio<ContextoSetores> _contexto;
        private readonly object syncObj = new object();

        public SalvarEmpresaConfiguracaoManipulacaoComando(IContextoComandoDominio<ContextoSetores> contexto)
        {
            _contexto = contexto;
        }

        public object Executar(SalvarEmpresaConfiguracaoComando comando)
        {
            try
            {
                // The lock sits inside the try, so exceptions thrown while it is held still reach
                // the catch below.
                lock (syncObj)
                {
                    var repositorio = new RepositorioComandoDominio<EmpresaConfiguracao, ContextoSetores>(_contexto);
                    var repositorioEmpresa = new RepositorioComandoDominio<Empresa, ContextoSetores>(_contexto);
                    List<Empresa> empresas = repositorioEmpresa.CarregarPorEspecificacoes(SetoresEspecificacao.CarregarEmpresas()).ToList();

                    EmpresaConfiguracao configuracao = null;
                    empresas.ForEach(empresa =>
                    {
                        // For each company, the existing row is the first one its company code
                        // matches, or null.
                        EmpresaConfiguracao configExistente = repositorio.CarregarPorEspecificacoes(SetoresEspecificacao.CarregarConfiguracaoEmpresaPorCodigoEmpresa(empresa.Codigo)).FirstOrDefault();

                        if (configExistente != null)
                        {
                            // QueimaPlanejamento applies to every company's row, not only to the
                            // company named in the command.
                            configExistente.QueimaPorSequencia = comando.QueimaPlanejamento;
                            if (empresa.Codigo == comando.CodigoEmpresa)
                            {
                                configExistente.TipoContestacaoSetor = comando.TipoContestacaoSetor;
                                configExistente.PermitirRecontestar = comando.PermitirRecontestar;
                                configExistente.ContestarTempoReal = comando.ContestarTempoReal;
                                configExistente.ExibirPercentual = comando.ExibirPercentual;
                                configExistente.HorarioEncerramento = comando.HorarioEncerramento;

                                configuracao = configExistente;
                            }

                            repositorio.Atualizar(configExistente);
                        }
                        else
                        {
                            var config = new EmpresaConfiguracao
                            {
                                CodigoEmpresa = empresa.Codigo,
                                TipoContestacaoSetor = empresa.Codigo == comando.CodigoEmpresa ? comando.TipoContestacaoSetor : Contexto.Setores.Tipos.TipoContestacaoSetor.Pacman,
                                PermitirRecontestar = empresa.Codigo != comando.CodigoEmpresa || comando.PermitirRecontestar,
                                ContestarTempoReal = empresa.Codigo == comando.CodigoEmpresa && comando.ContestarTempoReal,
                                ExibirPercentual = empresa.Codigo == comando.CodigoEmpresa && comando.ExibirPercentual,
                                HorarioEncerramento = empresa.Codigo == comando.CodigoEmpresa ? comando.HorarioEncerramento : TimeSpan.FromSeconds(0),
                                QueimaPorSequencia = comando.QueimaPlanejamento,
                            };

                            if (empresa.Codigo == comando.CodigoEmpresa)
                            {
                                // Keeps what Adicionar returns for the target company, so its
                                // Codigo can be read after the save below.
                                configuracao = repositorio.Adicionar(config);
                            }
                            else
                                repositorio.Adicionar(config);
                        }
                    });

                    // One save covers every company's row. The following steps need configuracao,
                    // which is set only when comando.CodigoEmpresa is among the loaded companies.
                    repositorio.SaveChanges();

                    //Salvar config empresas tipo referencia
                    SalvarTiposReferencias(configuracao.Codigo, comando.EmpresasConfigTiposReferencias);

                    // Runs after both saves. The producer sends one message with the target
                    // settings as JSON and is then disposed by the using block.
                    using (Produtor producer = Produtor.CreateInstance(TipoMQ.AtualizacaoConfigEmpresa))
                    {
                        producer.SendMessage(configuracao.ToJson());
                    }

                    return new RespostaComando { Objeto = configuracao, Sucesso = true, MensagemSucesso = "Configuração salva com sucesso." };
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new RespostaComando { Sucesso = false, MensagemErro = ex.Message };
            }
        }

        /// <summary>
        /// Replaces the reference-type rows of one settings row. All current ones are removed, then
        /// the given items are reattached to codigoConfigEmpresa and added, and one SaveChanges
        /// covers both. A null list just clears the rows. The caller's items are mutated, because
        /// their CodigoEmpresaConfig is overwritten.
        /// </summary>
        private void SalvarTiposReferencias(int codigoConfigEmpresa, List<EmpresaConfigTipoReferencia> empresasConfigTiposReferencias)
        {
            var repositorioConfEmpTipoReferencia = new RepositorioComandoDominio<EmpresaConfigTipoReferencia, ContextoSetores>(_contexto);
            var listaConfigTiposReferencias = repositorioConfEmpTipoReferencia.CarregarPorEspecificacoes(SetoresEspecificacao.CarregarConfigEmpresasTiposReferencias(codigoConfigEmpresa));

            foreach (var itemConfig in listaConfigTiposReferencias)
            {
                repositorioConfEmpTipoReferencia.Remover(itemConfig);
            }

            if (empresasConfigTiposReferencias != null)
            {
                foreach (var item in empresasConfigTiposReferencias)
                {
                    item.CodigoEmpresaConfig = codigoConfigEmpresa;
                    repositorioConfEmpTipoReferencia.Adicionar(item);
                }
            }

            repositorioConfEmpTipoReferencia.SaveChanges();
        }

        /// <summary>
        /// Disposes the injected context, which the handler owns.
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
