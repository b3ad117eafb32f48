/*
 * Saves an AssistenteOpConfig from a SalvarConfiguracaoComando. When the command carries a
 * positive Codigo it edits the stored row, and otherwise it inserts a new one. Both paths copy the
 * header fields and the chosen macro's CRC and version, rebuild the child
 * AssistenteOpConfigAplicacao rows with their AssistenteOpConfigAppConfig values, rebuild the
 * AssistenteOpConfigMacro rows, add an AssistenteOpConfigHistorico entry for the user, and publish
 * an OpAssistConfigMacroAtualizaOV as JSON on the AssistenteOpConfig queue. Editing first removes
 * the existing child rows so the command's lists replace them entirely, while inserting is refused
 * when a non-deleted configuration already uses the same operation. SaveChanges is called wherever
 * a generated Codigo must be known before child rows can point to it.
 */
using Contexto.Controle.DB;
using Contexto.Controle.Entidades;
using Dominio.Controle.Especificacao;
using Dominio.Controle.ObjetoValor;
using InfraEstrutura;
using InfraEstrutura.ActiveMQ;
using InfraEstrutura.Enumeradores;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral.Dominio.Contexto;
using System;
using System.Linq;
using Contexto.Controle.Enum;
using Dominio.Controle.Enumeradores;

namespace Dominio.Controle.Comandos.ManipuladorComando
{
    /// <summary>
    /// Handles SalvarConfiguracaoComando against ContextoControle, with all reads and writes going
    /// through the generic handler's Repositorio.
    /// </summary>
    [ActiveClassUnityCommandHandler]
    public class SalvarConfiguracaoManipulacaoComando : ManipuladorComandoGenerico<SalvarConfiguracaoComando, ContextoControle>
    {
        /// <summary>
        /// Passes RepositorioTipoComandoTransacao.Sim and Serializable isolation to the base
        /// handler, as the message handler does; the scripts handler passes Nao instead.
        /// </summary>
        public SalvarConfiguracaoManipulacaoComando(IContextoComandoDominio<Contexto.Controle.DB.ContextoControle> contexto) : base(contexto, RepositorioTipoComandoTransacao.Sim, System.Transactions.IsolationLevel.Serializable)
        {
        }

        /// <summary>
        /// Returns a RespostaComandoGenerico&lt;AssistenteOpConfig&gt; in one of three forms:
        /// success with a null Resposta on edit, success with the new entity on insert, or failure
        /// when the operation already has a configuration, in which case nothing has been added or
        /// sent.
        /// </summary>
        public override IRespostaComando ExecutarComando(SalvarConfiguracaoComando comando)
        {
            // The producer is opened before any branching and disposed when the method ends, on
            // every path.
            using var produtor = Produtor.CreateInstance(TipoMQ.AssistenteOpConfig);


            // Se tiver o código e não for 0, será uma edição
            if (comando.Configuracao.Codigo > 0)
            {
                // Loads the stored configuration by the command's code; its fields are then
                // overwritten in place and the same instance is passed to Atualizar.
                var opAssistConfigAtual = this.Repositorio.CarregarPorCodigo<AssistenteOpConfig>(comando.Configuracao.Codigo);

                // Macro atual
                var macroAtual = comando.Configuracao.CodigoMacro == null ? null : this.Repositorio.CarregarPorCodigo<Macros>(comando.Configuracao.CodigoMacro.Value);

                // Holds the previous macro code only when the macro changes, and 0 when it stays
                // the same. For example, stored 5 and new 7 gives 5, stored 7 and new 7 gives 0,
                // stored 5 with no macro in the command gives 5 (5 differs from null), and stored
                // null with no macro gives 0.
                var codigoMacroAtual = opAssistConfigAtual.CodigoMacro != macroAtual?.Codigo ? opAssistConfigAtual.CodigoMacro : (int?)0;

                opAssistConfigAtual.Codigo = comando.Configuracao.Codigo;
                opAssistConfigAtual.CodigoAppInicial = comando.Configuracao.CodigoAppInicial;
                opAssistConfigAtual.CodigoEmpresa = comando.Configuracao.CodigoEmpresa;
                opAssistConfigAtual.CodigoMacro = comando.Configuracao.CodigoMacro;
                opAssistConfigAtual.CodigoOperacao = comando.Configuracao.CodigoOperacao;
                opAssistConfigAtual.DataAlteracao = DateTime.Now;
                // CRC and version come from the newly chosen macro, so both become null when the
                // command has no CodigoMacro.
                opAssistConfigAtual.CrcMacro = macroAtual?.CRC;
                opAssistConfigAtual.VersaoMacro = macroAtual?.Versao;
               
                // The header is updated before the child rows are cleared and rebuilt below, and
                // the rebuilt rows reference this same Codigo.
                this.Repositorio.Atualizar(opAssistConfigAtual);


                #region Teste
                // Buscar todas as configurações de aplicação para essa determinada configuração
                var listaAssistenteConfigAtual = this.Repositorio.CarregarPorEspecificacoes<AssistenteOpConfigAplicacao>(ControleEspecificacao.CarregarConfiguracaoAplicacao(opAssistConfigAtual.Codigo)).ToList();
                // Se for diferente de null, limpar as configurações de aplicação e de aplicação config
                if (listaAssistenteConfigAtual != null)
                    listaAssistenteConfigAtual.ForEach(x =>
                    {
                        // Limpa as configurações de aplicações config
                        var listaAppConfig = this.Repositorio.CarregarPorEspecificacoes<AssistenteOpConfigAppConfig>(ControleEspecificacao.CarregarConfigAppConfig(x.Codigo)).ToList();
                        // Each application's value rows are removed before the application row
                        // itself, so children go before their parent.
                        if (listaAppConfig != null)
                            listaAppConfig.ForEach(y => this.Repositorio.Remover(y));
                        // Limpa as configurações de aplicações
                        this.Repositorio.Remover(x);
                    });
                // Recreates one AssistenteOpConfigAplicacao per entry in the command, so an
                // application absent from the command ends with no row. Value entries whose Valor
                // is null are skipped and get no AssistenteOpConfigAppConfig row.
                comando.Configuracao.ConfigAplicacao.ForEach(ca =>
                {
                    // Preencho a configuração da aplicação vertical
                    var configApp = new AssistenteOpConfigAplicacao
                    {
                        CodigoAppDescanso = ca.CodigoAppDescanso,
                        CodigoConfig = opAssistConfigAtual.Codigo,
                        CodigoGrupoAplicacao = ca.CodigoAplicacao,
                        TempoExibirDescanso = ca.TempoDescanso,
                        Checked = ca.Checked == true ? TiposLogicos.Sim : TiposLogicos.Nao
                    };
                    // Adiciono para poder gerar o código
                    this.Repositorio.Adicionar(configApp);
                    // Salva para poder gerar o código
                    this.Repositorio.SaveChanges();

                    // Caso a configuracao seja diferente de null, preenche as configurações de aplicação
                    if (ca.Configuracao != null)
                        ca.Configuracao.Where(x => x.Valor != null).ToList().ForEach(cac =>
                        {
                            // Usa o código da configuração de aplicação para gerar a tabela na psa
                            var tabelaConfigApp = new AssistenteOpConfigAppConfig
                            {
                                CodigoGrupoConfigApp = cac.CodigoGrupo,
                                CodigoOpAssistApp = configApp.Codigo,
                                ValorConfig = cac.Valor
                            };

                            // Adicionada para gravar na psa
                            this.Repositorio.Adicionar(tabelaConfigApp);
                            // Adicanada na configApp pra salvar novamente no contexto
                            configApp.ConfigAppConfig.Add(tabelaConfigApp);
                        });
                    // Novamente
                    opAssistConfigAtual.ConfigAplicacoes.Add(configApp);
                });
                #endregion

                // Macro rows follow the same replace rule: every existing AssistenteOpConfigMacro
                // of this configuration is removed, and when ListaMacros is null or empty none is
                // added back, leaving the configuration with no macro rows.
                var listaAssistenteConfigMacroAtual = this.Repositorio.CarregarPorEspecificacoes<AssistenteOpConfigMacro>(ControleEspecificacao.CarregarConfiguracaoMacro(opAssistConfigAtual.Codigo)).ToList();
                if (listaAssistenteConfigMacroAtual != null)
                    listaAssistenteConfigMacroAtual.ForEach(x => { this.Repositorio.Remover(x); });

                if (comando.Configuracao.ListaMacros != null && comando.Configuracao.ListaMacros.Count > 0)
                {
                    // All selected MacroArvore rows are fetched in one query and then matched in
                    // memory by Codigo to copy each one's Posicao. For example, selections 3 and 8
                    // load both trees once, and each new row takes the Posicao of its own tree.
                    var macrosArvores = this.Repositorio.CarregarPorEspecificacoes<MacroArvore>(ControleEspecificacao.CarregarMacroArvoreCodigos(comando.Configuracao.ListaMacros.Select(x => x.MacroSelecionada)));

                    comando.Configuracao.ListaMacros.ForEach(opMacro =>
                    {
                        // Preencho a configuração a Config Op Macro Atual
                        var configOpMacro = new AssistenteOpConfigMacro
                        {
                            CodigoCodigoConfig = opAssistConfigAtual.Codigo,
                            CodigoMacroArvore = opMacro.MacroSelecionada,
                            PosicaoMacro = macrosArvores.FirstOrDefault(x => x.Codigo == opMacro.MacroSelecionada).Posicao,
                            CodigoTabela = opMacro.TabelaSelecionada
                        };
                        // Adiciono para poder gerar o código
                        this.Repositorio.Adicionar(configOpMacro);
                    });
                }

                // Preciso desse histórico como original

                var historico = new AssistenteOpConfigHistorico
                {
                    CodigoOpAssistConfig = comando.Configuracao.Codigo,
                    CodigoUsuario = comando.CodigoUsuario,
                    Data = DateTime.Now,
                    Alteracao = TipoAlteracao.Editar.GetEnumDescription()
                };

                // Records the edit with the Editar description and the requesting user's code,
                // keyed by the command's configuration code, which equals the loaded entity's.
                this.Repositorio.Adicionar(historico);

                // Consumers receive the new macro fields plus CodigoMacroOld computed above, so a
                // 0 there tells them the macro did not change.
                produtor.SendMessage(new OpAssistConfigMacroAtualizaOV
                {
                    Codigo = opAssistConfigAtual.Codigo,
                    CodigoEmpresa = opAssistConfigAtual.CodigoEmpresa,
                    CodigoMacro = opAssistConfigAtual.CodigoMacro,
                    CodigoMacroOld = codigoMacroAtual,
                    CodigoOperacao = opAssistConfigAtual.CodigoOperacao,
                    CrcMacro = opAssistConfigAtual.CrcMacro,
                    DataAlteracao = opAssistConfigAtual.DataAlteracao,
                    VersaoMacro = opAssistConfigAtual.VersaoMacro
                }.ToJson());
                produtor.Dispose();

                // On edit the response carries no entity, only the success flag and message.
                return new RespostaComandoGenerico<AssistenteOpConfig> { IsSucesso = true, Resposta = null, Mensagem = "A configuração foi alterada com sucesso!" };
            }
            else
            {
                // Antes de fazer qualquer preenchimento, verificar se a operação selecionada já foi usada
                var codigoOperacoesCadastradas = this.Repositorio.CarregarTodos<AssistenteOpConfig>().Where(x => x.Apagado.Equals("F")).Select(x => x.CodigoOperacao).Distinct().ToList();
                // The check covers only rows whose Apagado is "F", so an operation used only by
                // deleted configurations can be configured again. It runs only on insert, and on
                // refusal nothing has yet been added to the repository.
                if (codigoOperacoesCadastradas.Contains(comando.Configuracao.CodigoOperacao))
                    return new RespostaComandoGenerico<AssistenteOpConfig> { IsSucesso = false, Resposta = null, Mensagem = "Não é possível continuar. Essa operação já possui outra configuração!!" };
                
                // The macro is loaded only to copy its CRC and version into the new row; with no
                // CodigoMacro both stay null.
                var macroAtual = comando.Configuracao.CodigoMacro == null ? null : this.Repositorio.CarregarPorCodigo<Macros>(comando.Configuracao.CodigoMacro.Value);

                // Se não tiver, será uma inserção
                var configuracao = new AssistenteOpConfig
                {
                    CodigoAppInicial = comando.Configuracao.CodigoAppInicial,
                    CodigoEmpresa = comando.Configuracao.CodigoEmpresa,
                    CodigoMacro = comando.Configuracao.CodigoMacro,
                    CodigoOperacao = comando.Configuracao.CodigoOperacao,
                    DataCriacao = DateTime.Now,
                    CrcMacro = macroAtual?.CRC,
                    VersaoMacro = macroAtual?.Versao,
                    Apagado = "F"
                };

                this.Repositorio.Adicionar(configuracao);

                // Saves here so configuracao.Codigo is generated before the application, macro and
                // history rows below copy it.
                this.Repositorio.SaveChanges();

                // Builds the application and value rows the same way as on edit, but with nothing
                // to clear first.
                comando.Configuracao.ConfigAplicacao.ForEach(ca =>
                {
                    // Preencho a configuração da aplicação vertical
                    var configApp = new AssistenteOpConfigAplicacao
                    {
                        CodigoAppDescanso = ca.CodigoAppDescanso,
                        CodigoConfig = configuracao.Codigo,
                        CodigoGrupoAplicacao = ca.CodigoAplicacao,
                        TempoExibirDescanso = ca.TempoDescanso,
                        Checked = ca.Checked == true ? TiposLogicos.Sim : TiposLogicos.Nao
                    };
                    // Adiciono para poder gerar o código
                    this.Repositorio.Adicionar(configApp);
                    // Salva para poder gerar o código
                    this.Repositorio.SaveChanges();

                    // Caso a configuracao seja diferente de null, preenche as configurações de aplicação
                    if (ca.Configuracao != null)
                        ca.Configuracao.Where(x => x.Valor != null).ToList().ForEach(cac =>
                        {
                            // Usa o código da configuração de aplicação para gerar a tabela na psa
                            var tabelaConfigApp = new AssistenteOpConfigAppConfig
                            {
                                CodigoGrupoConfigApp = cac.CodigoGrupo,
                                CodigoOpAssistApp = configApp.Codigo,
                                ValorConfig = cac.Valor
                            };

                            // Adicionada para gravar na psa
                            this.Repositorio.Adicionar(tabelaConfigApp);
                            // Adicanada na configApp pra salvar novamente no contexto
                            configApp.ConfigAppConfig.Add(tabelaConfigApp);
                        });
                    // Novamente
                    configuracao.ConfigAplicacoes.Add(configApp);
                });

                // Macro rows are added only for a non-empty ListaMacros, taking their PosicaoMacro
                // from a single MacroArvore query as on edit.
                if (comando.Configuracao.ListaMacros != null && comando.Configuracao.ListaMacros.Count > 0)
                {
                    var macrosArvores = this.Repositorio.CarregarPorEspecificacoes<MacroArvore>(ControleEspecificacao.CarregarMacroArvoreCodigos(comando.Configuracao.ListaMacros.Select(x => x.MacroSelecionada)));

                    comando.Configuracao.ListaMacros.ForEach(opMacro =>
                    {
                        // Preencho a configuração a Config Op Macro Atual
                        var configOpMacro = new AssistenteOpConfigMacro
                        {
                            CodigoCodigoConfig = configuracao.Codigo,
                            CodigoMacroArvore = opMacro.MacroSelecionada,
                            PosicaoMacro = macrosArvores.FirstOrDefault(x => x.Codigo == opMacro.MacroSelecionada).Posicao,
                            CodigoTabela = opMacro.TabelaSelecionada
                        };
                        // Adiciono para poder gerar o código
                        this.Repositorio.Adicionar(configOpMacro);
                    });
                }

                // Preciso desse histórico como original

                var historico = new AssistenteOpConfigHistorico
                {
                    CodigoOpAssistConfig = configuracao.Codigo,
                    CodigoUsuario = comando.CodigoUsuario,
                    Data = DateTime.Now,
                    Alteracao = TipoAlteracao.Adicionar.GetEnumDescription()
                };

                // History for an insert uses the Adicionar description and the code generated by
                // the earlier SaveChanges.
                this.Repositorio.Adicionar(historico);
                
                // CodigoMacroOld is fixed at 0 here, the same value the edit path uses for an
                // unchanged macro, because a new configuration has no previous macro.
                produtor.SendMessage(new OpAssistConfigMacroAtualizaOV
                {
                    Codigo = configuracao.Codigo,
                    CodigoEmpresa = configuracao.CodigoEmpresa,
                    CodigoMacro = configuracao.CodigoMacro,
                    CodigoMacroOld = 0,
                    CodigoOperacao = configuracao.CodigoOperacao,
                    CrcMacro = configuracao.CrcMacro,
                    DataAlteracao = configuracao.DataAlteracao,
                    VersaoMacro = configuracao.VersaoMacro
                }.ToJson());
                produtor.Dispose();

                // Unlike edit, the response returns the new entity so the caller gets its
                // generated Codigo.
                return new RespostaComandoGenerico<AssistenteOpConfig> { IsSucesso = true, Resposta = configuracao, Mensagem = "A configuração foi adicionada com sucesso!" };
            }
        }
    }
}
