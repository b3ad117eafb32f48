/*
 * Saves a display panel inside a serializable transaction, guarding the panel's device through the
 * AtivacaoDispositivo singleton. ExecutarComando rejects the request when ValidaInstalacao reports
 * the device, registers it with NovoPainel and always releases it with Instalado in the finally
 * block. A command with Codigo 0 creates a panel: SalvarPainel saves the panel graph with a new
 * customized TemplateConfig, then SalvarTamplateConfig copies the template's default settings onto
 * that config. Any other code goes to EditarPainel, which only replaces the panel's lines.
 * Failures are logged and returned as an unsuccessful response, never thrown to the caller.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity.Validation;
using System.Linq;
using System.Threading;
using AutoMapper;
using Contexto.Terminais.DB;
using Contexto.Terminais.Entidades;
using Contexto.Terminais.Tipos;
using Dominio.Terminais.Enumeradores;
using Dominio.Terminais.Especificacao;
using Dominio.Terminais.Helpers;
using Dominio.Terminais.ObjetoValor;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral.Dominio.Contexto;
using InfraEstrutura.MetodosExtencao;
using InfraEstrutura.Utils;

namespace Dominio.Terminais.Comandos.ManipuladorComandos
{
    /// <summary>
    /// Registers static AutoMapper maps each time the handler is built; the handler itself runs
    /// every save through a transaction at Serializable isolation.
    /// </summary>
    [ActiveClassUnityCommandHandler]
    public class SalvarPainelManipulacaoComando : ManipuladorComandoGenerico<SalvarPainelComando, ContextoTerminais>
    {
        public SalvarPainelManipulacaoComando(IContextoComandoDominio<ContextoTerminais> contexto)
            : base(contexto, RepositorioTipoComandoTransacao.Sim, System.Transactions.IsolationLevel.Serializable)
        {
            // Identificador maps onto ConfigSerial here, but SalvarPainel overwrites ConfigSerial
            // with a generated serial afterwards.
            Mapper.CreateMap<PainelAdministrativo, Paineis>()
                .ForMember(dest => dest.Codigo, orig => orig.MapFrom(vo => vo.Codigo))
                .ForMember(dest => dest.CodigoEmpresa, orig => orig.MapFrom(vo => vo.CodigoEmpresa))
                .ForMember(dest => dest.CodigoLocal, orig => orig.MapFrom(vo => vo.CodigoLocal))
                .ForMember(dest => dest.ConfigSerial, orig => orig.MapFrom(vo => vo.Identificador))
                .ForMember(dest => dest.DescricaoLocal, orig => orig.MapFrom(vo => vo.DescricaoLocal));

            // The self-maps below ignore each child's navigation back to its TemplateConfig, so
            // Mapper.Map yields a copy detached from the default config's graph;
            // SalvarTamplateConfig then links the copy by setting CodigoTemplateConfig.
            Mapper.CreateMap<PainelTemplate, PainelTemplate>()
                .ForMember(dest => dest.TemplateConfig, orig => orig.Ignore());
            // The TemplateConfig self-map also skips every child collection, so copying a config
            // never drags its children along.
            Mapper.CreateMap<TemplateConfig, TemplateConfig>()
                .ForMember(dest => dest.PainelTemplate, orig => orig.Ignore())
                .ForMember(dest => dest.Empresa, orig => orig.Ignore())
                .ForMember(dest => dest.Colunas, orig => orig.Ignore())
                .ForMember(dest => dest.Rodape, orig => orig.Ignore())
                .ForMember(dest => dest.Visualizacao, orig => orig.Ignore())
                .ForMember(dest => dest.Plataforma, orig => orig.Ignore());
            Mapper.CreateMap<TemplateConfigEmpresa, TemplateConfigEmpresa>()
                 .ForMember(dest => dest.TemplateConfig, orig => orig.Ignore());
            Mapper.CreateMap<TemplateConfigColunas, TemplateConfigColunas>()
                 .ForMember(dest => dest.TemplateConfig, orig => orig.Ignore());
            Mapper.CreateMap<TemplateConfigRodape, TemplateConfigRodape>()
                 .ForMember(dest => dest.TemplateConfig, orig => orig.Ignore());
            Mapper.CreateMap<TemplateConfigVisualizacao, TemplateConfigVisualizacao>()
                 .ForMember(dest => dest.TemplateConfig, orig => orig.Ignore());
            Mapper.CreateMap<TemplateConfigPlataforma, TemplateConfigPlataforma>()
                 .ForMember(dest => dest.TemplateConfig, orig => orig.Ignore());
            Mapper.CreateMap<TemplateConfigLayout, TemplateConfigLayout>()
                 .ForMember(dest => dest.TemplateConfig, orig => orig.Ignore());

            // These maps copy every member with no exclusions.
            Mapper.CreateMap<DispositivosTerminal, DispositivosTerminal>();
            Mapper.CreateMap<PainelLinha, PainelLinha>();
            Mapper.CreateMap<List<PainelLinha>, List<PainelLinha>>();
        }

        /// <summary>
        /// Returns a RespostaComandoGenerico&lt;Paineis&gt;: on success Resposta holds the created
        /// or edited panel; on any failure IsSucesso is false and only a message is set.
        /// </summary>
        public override IRespostaComando ExecutarComando(SalvarPainelComando comando)
        {
            try
            {
                // The early return sits inside the try, so the finally block still calls Instalado
                // for a rejected device.
                if (AtivacaoDispositivo.Instance().ValidaInstalacao(comando.Painel.CodigoDispositivo))
                    return new RespostaComandoGenerico<Paineis>
                    {
                        IsSucesso = false,
                        Mensagem = String.Format(XMLResourceReader.ReadXML(EMensagensRetornoPainel.PainelSalvarDispositivoNaoDisponivel), comando.Painel.DescricaoDispositivo),
                        Resposta = null
                    };

                // Marks the device before any database work; the matching Instalado call in
                // finally runs on success, failure and rejection alike.
                AtivacaoDispositivo.Instance().NovoPainel(comando.Painel.CodigoDispositivo);
                Paineis entidade = new Paineis();
                // Creation order matters: SalvarTamplateConfig reads
                // painel.PainelTemplate.First().CodigoTemplateConfig, which relies on the key
                // assigned when SalvarPainel saved the graph.
                if (comando.Painel.Codigo == 0)
                {
                    entidade = SalvarPainel(comando);
                    SalvarTamplateConfig(comando, entidade);
                }
                else
                    entidade = EditarPainel(comando);

                return new RespostaComandoGenerico<Paineis>() { IsSucesso = true, Mensagem = XMLResourceReader.ReadXML(EMensagensRetornoPainel.PainelSalvarSucesso), Resposta = entidade };
            }
            catch (DbEntityValidationException e)
            {
                // mensagem is reassigned for each failing entity, so the text logged holds the
                // last entity's header followed by that entity's property errors.
                var mensagem = string.Empty;

                foreach (var erroValidacao in e.EntityValidationErrors)
                {
                    mensagem = string.Format(XMLResourceReader.ReadXML(EMensagensRetornoPainel.PainelSalvarValidacaoEntityFalha),
                    erroValidacao.Entry.Entity.GetType().Name, erroValidacao.Entry.State);

                    foreach (var erroValidacaoPropriedade in erroValidacao.ValidationErrors)
                    {
                        mensagem += string.Format(XMLResourceReader.ReadXML(EMensagensRetornoPainel.PainelSalvarValidacaoEntityPropriedadeFalha),
                            erroValidacaoPropriedade.PropertyName, erroValidacaoPropriedade.ErrorMessage);
                    }
                }

                // The detailed validation text goes only to the log; the caller receives the
                // generic failure message.
                Logger.Error(new Exception(mensagem));

                return new RespostaComandoGenerico<Paineis>() { IsSucesso = false, Mensagem = XMLResourceReader.ReadXML(EMensagensRetornoPainel.PainelSalvarFalha) };
            }
            catch (Exception e)
            {
                Logger.Error(e);

                return new RespostaComandoGenerico<Paineis>() { IsSucesso = false, Mensagem = XMLResourceReader.ReadXML(EMensagensRetornoPainel.PainelSalvarFalha) };
            }
            finally
            {
                // Runs whether the try returned, failed or was rejected.
                AtivacaoDispositivo.Instance().Instalado(comando.Painel.CodigoDispositivo);
            }
        }

        /// <summary>
        /// Loads the panel with its PainelLinha rows and, when lines were sent, deletes all
        /// existing rows and inserts one row per sent line.
        /// </summary>
        private Paineis EditarPainel(SalvarPainelComando comando)
        {
            // FirstOrDefault gives null for an unknown code; with Linhas set, the dereference
            // below then throws and ExecutarComando's general catch turns that into the failure
            // response.
            var entidade = Repositorio.CarregarPorEspecificacoes<Paineis>(
                EspecificacaoTerminais.CarregarPainelPorCodigo(comando.Painel.Codigo),
                p => p.PainelLinha).FirstOrDefault();

            // When Linhas is null nothing is changed or saved and the loaded panel is returned as
            // is.
            if (comando.Painel.Linhas != null)
            {
                // ToList takes a snapshot so removing rows does not alter the collection being
                // enumerated.
                entidade.PainelLinha.ToList().ForEach(l => Repositorio.Remover(l));

                // The new rows are added straight to the repository rather than through the
                // panel's navigation, so CodigoPainel must be set explicitly.
                var linhas = comando.Painel.Linhas.Select(l => new PainelLinha()
                {
                    CodigoLinha = l.IdentificadorLinha,
                    CodigoPainel = comando.Painel.Codigo
                }).ToList();

                linhas.ToList().ForEach(l => Repositorio.Adicionar(l));

                Repositorio.SaveChanges();
            }

            return entidade;
        }

        /// <summary>
        /// Returns true when any device of the given company and code has at least one panel whose
        /// Apagado is Falso; with no matching device it returns false.
        /// </summary>
        private bool ValidaDispositivoInstalado(int codigoDispositivo, int codigoEmpresa)
        {
            var dispositivos = Repositorio.CarregarPorEspecificacoes<DispositivosTerminal>(EspecificacaoTerminais.CarregarDispositivosPorEmpresaECodigo(codigoEmpresa, codigoDispositivo),
                                        x => x.PainelDispositivos,
                                        x => x.Paineis).ToList();

            if (dispositivos.Any())
            {
                // The ordering by Descricao does not affect the result, since only Any is
                // evaluated on the projection.
                var dispositivosEdicao = dispositivos.Select(x => new DispositivoEdicao()
                {
                    Codigo = x.Codigo,
                    Descricao = x.Descricao,
                    Identificador = x.Identificador,
                    Ativo = x.Ativo,
                    VinculadoPainel = x.Paineis != null && x.Paineis.Where(p => p.Apagado == TiposLogicos.Falso).Count() > 0
                                                         ? TiposLogicos.Verdadeiro
                                                         : TiposLogicos.Falso,
                }).OrderBy(x => x.Descricao).ToList();

                return dispositivosEdicao.Any(x => x.VinculadoPainel == TiposLogicos.Verdadeiro);
            }
            return false;
        }

        /// <summary>
        /// Builds the whole new panel graph in memory and persists it with a single Adicionar and
        /// SaveChanges.
        /// </summary>
        private Paineis SalvarPainel(SalvarPainelComando comando)
        {
            var entidade = new Paineis();
            var linha = new LinhaTerminal();
            List<PainelLinha> linhas = new List<PainelLinha>();
            PainelTemplate painelTemplate = new PainelTemplate();
            PainelDispositivos painelDispositivo = new PainelDispositivos();

            // Only CodigoTemplate is taken from the default config here; its settings are copied
            // later by SalvarTamplateConfig.
            TemplateConfig templateConfig = BuscarTemplateConfigPadraoDoTemplate(comando.Painel.CodigoTemplate);

            // Replaces the empty Paineis created above with the one mapped from the command; the
            // collections are then reset so the adds below start from empty lists.
            entidade = Mapper.Map<Paineis>(comando.Painel);
            var templateConfigCustomizado = new TemplateConfig();

            entidade.PainelTemplate = new List<PainelTemplate>();
            entidade.PainelDispositivos = new List<PainelDispositivos>();

            if (comando.Painel.Linhas != null)
            {
                // These rows get no CodigoPainel; they reach the panel through the PainelLinha
                // navigation set below, which links them when the graph is saved.
                linhas = comando.Painel.Linhas.Select(l => new PainelLinha() { CodigoLinha = l.IdentificadorLinha }).ToList();
            }

            // The panel gets its own TemplateConfig flagged as customized instead of pointing at
            // the template's default, so later edits do not alter the shared default.
            templateConfigCustomizado.Customizado = TiposLogicos.Verdadeiro;
            templateConfigCustomizado.CodigoTemplate = templateConfig.CodigoTemplate;
            painelTemplate.TemplateConfig = templateConfigCustomizado;
            // Stores the enum's integer value, so every new panel starts with one template entry,
            // for the Diurno turn.
            painelTemplate.CodigoTurno = ETurnoPainel.Diurno.GetHashCode();
            entidade.PainelTemplate.Add(painelTemplate);

            painelDispositivo.CodigoDispositivo = comando.Painel.CodigoDispositivo;
            entidade.PainelLinha = linhas;
            // Overwrites the ConfigSerial set by the mapping with an 8-character random string.
            entidade.ConfigSerial = GerarSerial();
            entidade.PainelDispositivos.Add(painelDispositivo);

            Repositorio.Adicionar(entidade);
            Repositorio.SaveChanges();

            return entidade;
        }

        /// <summary>
        /// Copies the first Empresa, Colunas, Rodape, Visualizacao and Layout entry of the
        /// template's default config onto the panel's customized config and adds one platform entry
        /// per distinct active platform, saving all of them together.
        /// </summary>
        private void SalvarTamplateConfig(SalvarPainelComando comando, Paineis painel)
        {
            TemplateConfig templateConfig = BuscarTemplateConfigPadraoDoTemplate(comando.Painel.CodigoTemplate);
            List<TemplateConfigPlataforma> templateConfigPlataformas = BuscarTemplateConfigPlataforma();

            // First throws when the default config lacks an entry in any of these collections,
            // which ends in the failure response.
            TemplateConfigEmpresa templateConfigEmpresa = Mapper.Map<TemplateConfigEmpresa>(templateConfig.Empresa.First());
            TemplateConfigColunas templateConfigColunas = Mapper.Map<TemplateConfigColunas>(templateConfig.Colunas.First());
            TemplateConfigRodape templateConfigRodape = Mapper.Map<TemplateConfigRodape>(templateConfig.Rodape.First());
            TemplateConfigVisualizacao templateConfigVisualizacao = Mapper.Map<TemplateConfigVisualizacao>(templateConfig.Visualizacao.First());
            TemplateConfigLayout templateConfigLayout = Mapper.Map<TemplateConfigLayout>(templateConfig.Layout.First());

            templateConfigEmpresa.Logotipo = templateConfig.Empresa.First().Logotipo;

            // Every copy is pointed at the customized config created by SalvarPainel, not at the
            // default config it came from.
            templateConfigEmpresa.CodigoTemplateConfig = painel.PainelTemplate.First().CodigoTemplateConfig;
            templateConfigColunas.CodigoTemplateConfig = painel.PainelTemplate.First().CodigoTemplateConfig;
            templateConfigRodape.CodigoTemplateConfig = painel.PainelTemplate.First().CodigoTemplateConfig;
            templateConfigVisualizacao.CodigoTemplateConfig = painel.PainelTemplate.First().CodigoTemplateConfig;
            templateConfigLayout.CodigoTemplateConfig = painel.PainelTemplate.First().CodigoTemplateConfig;
            // Platform entries come from BuscarTemplateConfigPlataforma, not from the default
            // config's Plataforma collection.
            if (templateConfigPlataformas != null)
                templateConfigPlataformas.ForEach(t => t.CodigoTemplateConfig = painel.PainelTemplate.First().CodigoTemplateConfig);

            Repositorio.Adicionar(templateConfigEmpresa);
            Repositorio.Adicionar(templateConfigColunas);
            Repositorio.Adicionar(templateConfigRodape);
            Repositorio.Adicionar(templateConfigVisualizacao);
            Repositorio.Adicionar(templateConfigLayout);
            if (templateConfigPlataformas != null)
                templateConfigPlataformas.ForEach(t => Repositorio.Adicionar(t));

            Repositorio.SaveChanges();
        }

        /// <summary>
        /// Deletes every current line row and device link of an existing panel, inserts the sent
        /// lines plus one device link, saves, and returns the panel reloaded by code.
        /// </summary>
        private Paineis AtualizaPainel(SalvarPainelComando comando)
        {
            List<PainelLinha> linhas = new List<PainelLinha>();
            PainelDispositivos painelDispositivo = new PainelDispositivos();

            if (comando.Painel.Linhas != null)
            {
                // A null Linhas leaves the list empty, so all current lines are removed and none
                // are added.
                linhas = comando.Painel.Linhas.Select(l => new PainelLinha() { CodigoLinha = l.IdentificadorLinha }).ToList();
            }

            var painelLinhaAtual = Repositorio.CarregarPorEspecificacoes<PainelLinha>(EspecificacaoTerminais.CarregarPainelLinhasPorCodigoPainel(comando.Painel.Codigo)).ToList();
            var painelDispositivoAtual = Repositorio.CarregarPorEspecificacoes<PainelDispositivos>(EspecificacaoTerminais.CarregarPainelDispositivoPorCodigoPainel(comando.Painel.Codigo)).ToList();

            painelLinhaAtual.ForEach(l => Repositorio.Remover(l));
            painelDispositivoAtual.ForEach(d => Repositorio.Remover(d));

            painelDispositivo.CodigoDispositivo = comando.Painel.CodigoDispositivo;
            painelDispositivo.CodigoPainel = comando.Painel.Codigo;

            linhas.ForEach(p => p.CodigoPainel = comando.Painel.Codigo);

            Repositorio.Adicionar(painelDispositivo);
            linhas.ForEach(l => Repositorio.Adicionar(l));
            Repositorio.SaveChanges();

            return Repositorio.CarregarPorCodigo<Paineis>(comando.Painel.Codigo);
        }

        private List<TemplateConfigPlataforma> BuscarTemplateConfigPlataforma()
        {
            //Busca todas as plataformas únicas do método e faz a inclusão delas no Template Config Customizado de cada painel, para que o usuario possa configurar as cores das plataformas da tela de edição de painel.
            var CodigosPlataformas = Repositorio.CarregarPorEspecificacoes<LinhaEnlace>(EspecificacaoTerminais.CarregarLinhasPlataformas())
                .Where(l => l.Apagado == "F" && l.Ativo == "T" && l.Plataforma != null && l.Plataforma != "")
                .OrderBy(l => l.Plataforma)
                .Select(l => l.Plataforma).Distinct()
                .ToList();

            // Each distinct platform code gets one entry with the same fixed background and font
            // colors; for codes "A", "B", "A" two entries are built, for "A" and "B".
            return CodigosPlataformas.Select(l => new TemplateConfigPlataforma()
            {
                CodigoPlatafoma = l,
                CorFundo = "#4B8CAD",
                CorFonte = "#FFFFFF"
            }).ToList();
        }

        /// <summary>
        /// Fetches the same default config twice with different includes and merges the second
        /// query's Rodape, Visualizacao and Layout into the first result, which already carries
        /// Colunas, Empresa and Plataforma.
        /// </summary>
        private TemplateConfig BuscarTemplateConfigPadraoDoTemplate(int codigoTemplate)
        {
            var templateConfig = Repositorio.CarregarPorEspecificacoes<TemplateConfig>(
                EspecificacaoTerminais.CarregarTemplateConfigPadraoDoTemplate(codigoTemplate),
                x => x.Colunas, x => x.Empresa, x => x.Plataforma
            ).FirstOrDefault();

            // With no default config for the template either result is null and the assignments
            // below throw.
            var templateConfigComplementar = Repositorio.CarregarPorEspecificacoes<TemplateConfig>(
                EspecificacaoTerminais.CarregarTemplateConfigPadraoDoTemplate(codigoTemplate),
                x => x.Visualizacao, x => x.Rodape, x => x.Layout
            ).FirstOrDefault();

            templateConfig.Rodape = templateConfigComplementar.Rodape;
            // Clearing the three footer images means the copy made from the first Rodape in
            // SalvarTamplateConfig carries no images.
            templateConfig.Rodape.ToList().ForEach(x => { x.TemplateConfig.CodigoTemplate = codigoTemplate;
                x.ImagemDoisMensagensCustomizaveis = null;
                x.ImagemTresMensagensCustomizaveis = null;
                x.ImagemUmMensagensCustomizaveis = null; });
            templateConfig.Empresa.ToList().ForEach(x => x.TemplateConfig.CodigoTemplate = codigoTemplate);
            templateConfig.Visualizacao = templateConfigComplementar.Visualizacao;
            templateConfig.Layout = templateConfigComplementar.Layout;
            //templateConfig.Plataforma deve ser buscado de acordo com as plataformas de todas as linhas existentes, já que pode acontecer que o painel seja criado sem template e que as novas linhas o faguam;
            templateConfig.Plataforma = templateConfig.Plataforma ?? new List<TemplateConfigPlataforma>();
            return templateConfig;
        }

        /// <summary>
        /// Builds eight characters, each first picking a class with Next(1, 4), which returns 1 to
        /// 3 because the upper bound is exclusive.
        /// </summary>
        private string GerarSerial()
        {
            String serial = String.Empty;

            for (int i = 0; i < 8; i++)
            {
                int resultado = 0;
                // Each iteration creates new Random instances seeded from the clock; the pause
                // spaces those seeds apart so consecutive picks are less likely to repeat.
                Thread.Sleep(15);
                switch (new Random().Next(1, 4))
                {
                    case 1:
                    // The exclusive upper bound gives codes 65 to 89, so 'A' to 'Y'; 'Z' never
                    // appears.
                    resultado = new Random().Next(65, 90);
                    break;

                    case 2:
                    // Codes 48 to 56, so digits '0' to '8'; for example a class pick of 2 followed
                    // by 53 appends '5'.
                    resultado = new Random().Next(48, 57);
                    break;

                    case 3:
                    // Codes 97 to 121, so 'a' to 'y'.
                    resultado = new Random().Next(97, 122);
                    break;
                }
                serial += Char.ConvertFromUtf32(resultado);
            }
            return serial;
        }

        /// <summary>
        /// Returns the first device with the given code, or a new empty DispositivosTerminal when
        /// none matches, so the result is never null.
        /// </summary>
        private DispositivosTerminal BuscarDispositivoPorCodigo(int codigoDispositivo)
        {
            DispositivosTerminal entidade = new DispositivosTerminal();
            List<DispositivosTerminal> dispositivos = new List<DispositivosTerminal>();

            dispositivos = Repositorio.CarregarPorEspecificacoes<DispositivosTerminal>(EspecificacaoTerminais.CarregarDispositivosPorCodigo(codigoDispositivo)).ToList();

            if (dispositivos.HasItems())
            {
                entidade = dispositivos.FirstOrDefault();
            }

            return entidade;
        }
    }
}
