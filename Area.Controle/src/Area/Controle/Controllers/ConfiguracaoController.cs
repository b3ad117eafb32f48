/*
 * Serves the screen that configures applications per company: the tables each one uses, the links
 * between tables, the fields chosen on each side and the scripts. Every action returns a JSON
 * string. Reads go through the query service and writes through the command service, with the
 * company code taken from the logged-in membership user. CarregarAplicacoes does most of the work:
 * it loads all apps, loads the fields of every referenced table and link in batch calls, and
 * splits each field set into configured ("Direita") and remaining ("Esquerda") lists. It also
 * clears parent and raw configuration references before serializing, and the constructor registers
 * the entity-to-value-object maps used when the apps are converted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.Web.Security;
using Contexto.Controle.Entidades.TabelasConfiguracao;
using Contexto.Controle.Entidades.TabelasVerticais;
using Contexto.Controle.Entidades.TebelasConfiguracao;
using Dominio.Controle.Contratos.Aplicacao;
using InfraEstrutura;
using InfraEstrutura.Acesso;
using InfraEstrutura.Aplicacao;
using InfraEstrutura.Geral.CQRS;
using System.Collections;
using InfraEstrutura.Geral.CQRS.Comando;
using Aplicacao.Geral;
using Contexto.Controle.Entidades.TabelasVerticais;
using Dominio.Controle.ObjetoValor;
using Aplicacao.Geral.Componente.Filtro;

namespace Area.Controle.Controllers
{
    public class ConfiguracaoController : Controller
    {

        /// <summary>
        /// Query service used by every read action.
        /// </summary>
        readonly IControleConsultaServico _servico;
        /// <summary>
        /// Command service used by every save and delete action.
        /// </summary>
        readonly IControleComandoServico _servicoComando;

        public ConfiguracaoController(IControleConsultaServico servico, IControleComandoServico servicoComando)
        {
            _servicoComando = servicoComando;
            _servico = servico;

            // The maps are registered on the static AutoMapper configuration each time the
            // controller is constructed.
            AutoMapper.Mapper.CreateMap<ConfiguracaoApp, Dominio.Controle.ObjetoValor.Aplicacao>();
            AutoMapper.Mapper.CreateMap<ConfiguracaoAppTabela, AplicacaoTabela>();
            AutoMapper.Mapper.CreateMap<ConfiguracaoAppVinculacao, AplicacaoVinculacao>();
        }

        /// <summary>
        /// Makes a separate copy of a field so its Identificador can be overwritten for one app or
        /// link. The loaded field lists are shared across all apps and tables, so without the copy
        /// one app's identifier would show up in another's.
        /// </summary>
        private static TabelaVerticalCampo CopiarCampo(TabelaVerticalCampo tvc)
        {
            return new TabelaVerticalCampo
            {
                Apagado = tvc.Apagado,
                CampoPai = tvc.CampoPai,
                Codigo = tvc.Codigo,
                CodigoCampoTipo = tvc.CodigoCampoTipo,
                CodigoTabela = tvc.CodigoTabela,
                Descricao = tvc.Descricao,
                Exclusivo = tvc.Exclusivo,
                NomeAmigavel = tvc.NomeAmigavel,
                Obrigatorio = tvc.Obrigatorio,
                Identificador = tvc.Identificador,
            };
        }

        public ActionResult Index()
        {
            return View();
        }

        [HttpPost]
        public String SalvarAplicacao(String Identificador, String Descricao)
        {
            // The company code of the logged-in user ties the new application to that company.
            var membership = Membership.GetUser() as UsuarioMembership;
            var resultado = _servicoComando.SalvarAplicacao(Identificador, Descricao, membership.CodigoEmpresa);
            return resultado.ToJson();
        }

        public String CarregarAplicacoes()
        {
            var user = Membership.GetUser() as UsuarioMembership;

            // A null result becomes an empty list, so the mapping and the loops below simply run
            // over nothing.
            var resultado = _servico.CarregarAplicacoes(user.CodigoEmpresa) ?? new List<ConfiguracaoApp>();
            var apps = resultado.MapearListaPara<Dominio.Controle.ObjetoValor.Aplicacao>();

            // Gathers the table codes of every app so all their fields load in one call. Distinct
            // drops repeats: apps with tables {3,5} and {5} give [3,5,5], which becomes [3,5].
            List<int> cdTabelas = new List<int>();
            apps.ForEach(x => cdTabelas.AddRange(x.ConfiguracaoAppTabela.Select(z => z.CodigoTabelaVertical)));
            List<TabelaVerticalCampo> camposTabelas = new List<TabelaVerticalCampo>();
            // The field query is skipped when no app references any table.
            if (cdTabelas.Any())
            {
                camposTabelas = _servico.CarregarCamposTabelaVertical(cdTabelas.Distinct().ToList()).ToList() ?? new List<TabelaVerticalCampo>();
            }

            // Same batching for links, after which the parent and child table codes of those links
            // are combined so fields for both sides load in one call.
            List<int> cdVinculacoes = new List<int>();
            apps.ForEach(x => cdVinculacoes.AddRange(x.ConfiguracaoAppVinculacao.Select(tb => tb.CodigoVinculacaoTabelas).ToList()));
            List<VinculacaoTabela> vinculacoesTabelas = new List<VinculacaoTabela>();
            List<TabelaVerticalCampo> camposTabelasVinculacao = new List<TabelaVerticalCampo>();
            if (cdVinculacoes.Any())
            {
                vinculacoesTabelas = _servico.CarregarVinculacaoTabela(cdVinculacoes.Distinct().ToList()).ToList() ?? new List<VinculacaoTabela>();
                List<int> cc = vinculacoesTabelas.Select(tb => tb.CodigoTabelaFilho).ToList();
                cc.AddRange(vinculacoesTabelas.Select(tb => tb.CodigoTabelaPai).ToList());
                if (cc.Any()) camposTabelasVinculacao = _servico.CarregarCamposTabelaVertical(cc.Distinct().ToList()).ToList() ?? new List<TabelaVerticalCampo>();
            }


            apps.ForEach(x =>
            {
                x.TabelasAplicacao = x.ConfiguracaoAppTabela.MapearListaPara<AplicacaoTabela>();
                x.TabelasAplicacao.ForEach(tb =>
                {
                    // Picks this table's fields out of the batch loaded above.
                    var camposTabela = camposTabelas.Where(c => c.CodigoTabela == tb.CodigoTabelaVertical);

                    // Configured fields are those whose code appears in the app's field rows for
                    // this table. They are copied, and any marked Apagado other than "F" are
                    // dropped.
                    List<TabelaVerticalCampo> camposConfigApp = camposTabela.Where(c => tb.ConfiguracaoAppTabelaCampo.Select(v => v.CodigoCampoTabelaVertical).Contains(c.Codigo))
                      .Select(tvc => CopiarCampo(tvc)).Where(y => y.Apagado.Equals("F")).ToList();
                    
                    // Each copy takes the identifier stored in the app's configuration. First
                    // cannot fail here because every field in this list was selected for having a
                    // matching row.
                    camposConfigApp.ForEach(c => c.Identificador = tb.ConfiguracaoAppTabelaCampo.First(z => z.CodigoCampoTabelaVertical == c.Codigo).Identificador);

                    // Remaining fields are the non-deleted ones not configured. The query is
                    // deferred, so it is evaluated when read, against the final configured list.
                    System.Collections.Generic.IEnumerable<TabelaVerticalCampo> outros = camposTabela.Where(p => !camposConfigApp.Select(c => c.Codigo).Contains(p.Codigo) && p.Apagado.Equals("F"));

                    tb.CamposTabelaConfiguracao = camposConfigApp;
                    tb.CamposTabelaVertical = outros;
                    // Friendly names joined with ", ", for example fields "Nome" and "Idade" give
                    // "Nome, Idade".
                    tb.AgrupadoColunas = camposConfigApp == null ? null : String.Join(", ", camposConfigApp.Select(z => z.NomeAmigavel));
                    // Back-references and raw configuration rows are cleared so the JSON carries
                    // only the mapped data, not the parent app again.
                    tb.ConfiguracaoApp = null;
                    tb.ConfiguracaoAppTabelaCampo = null;
                });
                x.ConfiguracaoAppTabela = null;
                x.TabelasVinculacao = x.ConfiguracaoAppVinculacao.MapearListaPara<AplicacaoVinculacao>();
                x.TabelasVinculacao.ForEach(tb =>
                {
                    // A link whose record was not found in the batch keeps no field lists.
                    VinculacaoTabela vinculacao = vinculacoesTabelas.FirstOrDefault(c => c.Codigo == tb.CodigoVinculacaoTabelas);
                    if (vinculacao != null)
                    {
                        // Parent and child fields are copied so identifiers set below stay local
                        // to this link.
                        var campos = camposTabelasVinculacao.Where(c => c.CodigoTabela == vinculacao.CodigoTabelaPai).Select(c => CopiarCampo(c)).ToList();
                        var camposFilho = camposTabelasVinculacao.Where(c => c.CodigoTabela == vinculacao.CodigoTabelaFilho).Select(c => CopiarCampo(c)).ToList();

                        // Chosen fields are split by TipoCampoTabelaPai: "T" rows select
                        // parent-table fields and "F" rows select child-table fields.
                        List<TabelaVerticalCampo> camposTabelaDireitaPai = campos.Where(c => tb.ConfiguracaoAppVinculacaoCampo.Where(v => v.TipoCampoTabelaPai == "T").Select(v => v.CodigoCampoTabelaVertical).Contains(c.Codigo)).ToList();
                        List<TabelaVerticalCampo> camposTabelaDireitaFilho = camposFilho.Where(c => tb.ConfiguracaoAppVinculacaoCampo.Where(v => v.TipoCampoTabelaPai == "F").Select(v => v.CodigoCampoTabelaVertical).Contains(c.Codigo)).ToList();
                        // Except compares by reference, which works because the chosen lists hold
                        // the same copies as campos and camposFilho.
                        System.Collections.Generic.IEnumerable<TabelaVerticalCampo> camposTabelaEsquerdaPai = campos.Except(camposTabelaDireitaPai);
                        System.Collections.Generic.IEnumerable<TabelaVerticalCampo> camposTabelaEsquerdaFilho = camposFilho.Except(camposTabelaDireitaFilho);

                        // Mandatory fields (Obrigatorio "T") are always added to the chosen side,
                        // even if the link did not select them.
                        camposTabelaDireitaPai.AddRange(camposTabelaEsquerdaPai.Where(c => c.Obrigatorio == "T"));
                        camposTabelaDireitaFilho.AddRange(camposTabelaEsquerdaFilho.Where(c => c.Obrigatorio == "T"));

                        // Identifier resolution for parent fields: the link's own row wins.
                        // Otherwise it falls back to the app's table configuration for the same
                        // table and field, and to an empty string if that field has no row. If the
                        // app does not use the table, the copied value stays. This needs
                        // tb.ConfiguracaoApp, which is cleared only afterwards.
                        camposTabelaDireitaPai.ForEach((c) =>
                        {
                            ConfiguracaoAppVinculacaoCampo confg = tb.ConfiguracaoAppVinculacaoCampo.FirstOrDefault(z => z.CodigoCampoTabelaVertical == c.Codigo && z.TipoCampoTabelaPai == "T");

                            if (confg != null)
                            {
                                c.Identificador = confg.Identificador;
                            }
                            else
                            {
                                ConfiguracaoAppTabela configTb = tb.ConfiguracaoApp.ConfiguracaoAppTabela.FirstOrDefault(t => t.CodigoTabelaVertical == c.CodigoTabela);
                                if (configTb != null)
                                {
                                    ConfiguracaoAppTabelaCampo campoTb = configTb.ConfiguracaoAppTabelaCampo.FirstOrDefault(t => t.CodigoCampoTabelaVertical == c.Codigo);
                                    c.Identificador = campoTb != null ? campoTb.Identificador : string.Empty;
                                }
                            }
                        });

                        // Same resolution for child fields, matching link rows with
                        // TipoCampoTabelaPai "F".
                        camposTabelaDireitaFilho.ForEach((c) =>
                        {
                            ConfiguracaoAppVinculacaoCampo confg = tb.ConfiguracaoAppVinculacaoCampo.FirstOrDefault(z => z.CodigoCampoTabelaVertical == c.Codigo && z.TipoCampoTabelaPai == "F");

                            if (confg != null)
                            {
                                c.Identificador = confg.Identificador;
                            }
                            else
                            {
                                ConfiguracaoAppTabela configTb = tb.ConfiguracaoApp.ConfiguracaoAppTabela.FirstOrDefault(t => t.CodigoTabelaVertical == c.CodigoTabela);
                                if (configTb != null)
                                {
                                    ConfiguracaoAppTabelaCampo campoTb = configTb.ConfiguracaoAppTabelaCampo.FirstOrDefault(t => t.CodigoCampoTabelaVertical == c.Codigo);
                                    c.Identificador = campoTb != null ? campoTb.Identificador : string.Empty;
                                }
                            }
                        });

                      

                        // Remaining lists are rebuilt by code after mandatory fields were added,
                        // so no field appears on both sides.
                        camposTabelaEsquerdaPai = campos.Where(s => !camposTabelaDireitaPai.Select(c => c.Codigo).Contains(s.Codigo));
                        camposTabelaEsquerdaFilho = camposFilho.Where(s => !camposTabelaDireitaFilho.Select(c => c.Codigo).Contains(s.Codigo));

                        tb.CamposVinculacaoFilhoDireita = camposTabelaDireitaFilho;
                        tb.CamposVinculacaoFilhoEsquerda = camposTabelaEsquerdaFilho;
                        tb.CamposVinculacaoPaiDireita = camposTabelaDireitaPai;
                        tb.CamposVinculacaoPaiEsquerda = camposTabelaEsquerdaPai;

                        // Joined friendly names of the chosen child and parent fields, in list
                        // order.
                        tb.AgrupadoColunasFilho = camposTabelaDireitaFilho == null ? null : String.Join(", ", camposTabelaDireitaFilho.Select(z => z.NomeAmigavel));
                        tb.AgrupadoColunasPai = camposTabelaDireitaPai == null ? null : String.Join(", ", camposTabelaDireitaPai.Select(z => z.NomeAmigavel));

                        tb.ConfiguracaoApp = null;
                        tb.ConfiguracaoAppVinculacaoCampo = null;
                    }
                });
                x.ConfiguracaoAppVinculacao = null;

                x.ConfiguracaoAppScript.ForEach(p => p.ConfiguracaoApp = null);
            });


            // Filter options come from the distinct descriptions and app names of the loaded apps,
            // and both are shown in the plugin by default.
            Dictionary<string, ItemFiltroDalnolia> filtros = new Dictionary<string, ItemFiltroDalnolia>
          {
              {
                  "Descricao", new ItemFiltroDalnolia("Descricao", "Buscar Aplicacão", apps.Select(x => x.Descricao).Distinct(), mostrarNoPluginPorPadrao: true)
              },
              {
                  "NomeAplicativo", new ItemFiltroDalnolia("NomeAplicativo", "Identificador",
                      apps.Select(x => x.NomeAplicativo).Distinct(), mostrarNoPluginPorPadrao: true)
              }
          };

            // Apps and filter are returned together in one JSON object.
            AplicacaoFiltro obj = new AplicacaoFiltro
            {
                Apps = apps,
                Filtro = new FiltroDalnolia(filtros)
            };

            return obj.ToJson();
        }

        /// <summary>
        /// Splits one table's fields for one app table row into configured and remaining. If none
        /// of the configured fields belong to codigoTabela, the configuration is treated as empty
        /// and all fields stay available. Otherwise the configured codes are removed from the
        /// remaining list, and a null configuration also becomes empty.
        /// </summary>
        public String CarregarCampos(int codigoTabela, int codigoAppTabela)
        {
            System.Collections.Generic.IEnumerable<TabelaVerticalCampo> outros = _servico.CarregarCamposTabelaVertical(codigoTabela);
            System.Collections.Generic.IEnumerable<TabelaVerticalCampo> camposConfigApp = _servico.CarregarCamposConfigAppTabela(codigoAppTabela);
            if (camposConfigApp != null && !camposConfigApp.Any(x => x.CodigoTabela == codigoTabela)) camposConfigApp = new List<TabelaVerticalCampo>();
            else if (camposConfigApp != null) outros = outros.Where(s => !camposConfigApp.Select(c => c.Codigo).Contains(s.Codigo));
            else if (camposConfigApp == null) camposConfigApp = new List<TabelaVerticalCampo>();

            AplicacaoTabela tabela = new AplicacaoTabela { CamposTabelaVertical = outros, CamposTabelaConfiguracao = camposConfigApp, CodigoTabelaVertical = codigoTabela, Codigo = codigoAppTabela };
            return tabela.ToJson();
        }

        public String CarregarCamposVinculacao(int codigoVinculacao, int codigoAplicacao)
        {
            // Loads the link, the fields of both tables and the app's configured fields for each
            // side. If either configured set is null, an unsuccessful response is returned.
            var vinculacao = _servico.CarregarVinculacaoTabela(codigoVinculacao);
            System.Collections.Generic.IEnumerable<TabelaVerticalCampo> campos = _servico.CarregarCamposTabelaVertical(vinculacao.CodigoTabelaPai);
            System.Collections.Generic.IEnumerable<TabelaVerticalCampo> camposFilho = _servico.CarregarCamposTabelaVertical(vinculacao.CodigoTabelaFilho);
            System.Collections.Generic.IEnumerable<TabelaVerticalCampo> camposConfigPai = _servico.CarregarCamposConfigAppTabelaVertical(vinculacao.CodigoTabelaPai, codigoAplicacao);
            System.Collections.Generic.IEnumerable<TabelaVerticalCampo> camposConfigFilho = _servico.CarregarCamposConfigAppTabelaVertical(vinculacao.CodigoTabelaFilho, codigoAplicacao);

            if (camposConfigFilho == null || camposConfigPai == null)
                return new RespostaComandoGenerico<AplicacaoVinculacao>() { IsSucesso = false }.ToJson();

            // The chosen lists start empty, so Except returns every field and only mandatory
            // fields end up on the chosen side.
            var camposTabelaDireitaPai = new List<TabelaVerticalCampo>();
            var camposTabelaDireitaFilho = new List<TabelaVerticalCampo>();

            System.Collections.Generic.IEnumerable<TabelaVerticalCampo> camposTabelaEsquerdaPai = campos.Except(camposTabelaDireitaPai);
            System.Collections.Generic.IEnumerable<TabelaVerticalCampo> camposTabelaEsquerdaFilho = camposFilho.Except(camposTabelaDireitaFilho);

            camposTabelaDireitaPai.AddRange(camposTabelaEsquerdaPai.Where(c => c.Obrigatorio == "T"));
            camposTabelaDireitaFilho.AddRange(camposTabelaEsquerdaFilho.Where(c => c.Obrigatorio == "T"));

            if (camposTabelaDireitaPai != null && camposTabelaDireitaFilho != null)
            {
                // If neither side has a field from its own table, for example when no field is
                // mandatory, both chosen lists are reset. Otherwise the chosen codes are removed
                // from the remaining lists.
                if (!camposTabelaDireitaPai.Any(x => x.CodigoTabela == vinculacao.CodigoTabelaPai) && !camposTabelaDireitaFilho.Any(x => x.CodigoTabela == vinculacao.CodigoTabelaFilho))
                {
                    camposTabelaDireitaPai = new List<TabelaVerticalCampo>();
                    camposTabelaDireitaFilho = new List<TabelaVerticalCampo>();
                }
                else
                {
                    campos = campos.Where(s => !camposTabelaDireitaPai.Select(c => c.Codigo).Contains(s.Codigo));
                    camposFilho = camposFilho.Where(s => !camposTabelaDireitaFilho.Select(c => c.Codigo).Contains(s.Codigo));
                }
            }

            // A chosen field takes the identifier of the app's configured field with the same
            // code; if none matches, it keeps the identifier it was loaded with. These objects
            // come from the service and are not copied.
            camposTabelaDireitaPai.ForEach((c) =>
            {
                TabelaVerticalCampo existe = camposConfigPai.FirstOrDefault(z => z.Codigo == c.Codigo);
                if (existe != null)
                {
                    c.Identificador = existe.Identificador;
                }
            });

            camposTabelaDireitaFilho.ForEach((c) =>
            {
                TabelaVerticalCampo existe = camposConfigFilho.FirstOrDefault(z => z.Codigo == c.Codigo);
                if (existe != null)
                {
                    c.Identificador = existe.Identificador;
                }
            });

            var configVinculacao = new AplicacaoVinculacao
           {
               CamposVinculacaoFilhoDireita = camposTabelaDireitaFilho,
               CamposVinculacaoFilhoEsquerda = camposFilho,
               CamposVinculacaoPaiDireita = camposTabelaDireitaPai,
               CamposVinculacaoPaiEsquerda = campos,
               AgrupadoColunasFilho = camposTabelaDireitaFilho == null ? null : String.Join(", ", camposTabelaDireitaFilho.Select(z => z.NomeAmigavel)),
               AgrupadoColunasPai = camposTabelaDireitaPai == null ? null : String.Join(", ", camposTabelaDireitaPai.Select(z => z.NomeAmigavel))
           };

            // Successful result wrapped in the generic command response.
            return new RespostaComandoGenerico<AplicacaoVinculacao>() { IsSucesso = true, Resposta = configVinculacao }.ToJson();
        }

        public String CarregarEntidades()
        {
            UsuarioMembership user = Membership.GetUser() as UsuarioMembership;
            // Company entities sorted by description before serializing.
            var resultado = _servico.CarregarEntidades(user.CodigoEmpresa).OrderBy(x => x.Descricao);
            return resultado.ToJson();
        }

        public String CarregarVinculacoes()
        {
            UsuarioMembership user = Membership.GetUser() as UsuarioMembership;
            // Company links sorted by description before serializing.
            var resultado = _servico.CarregarVinculacoes(user.CodigoEmpresa).OrderBy(x => x.Descricao);

            return resultado.ToJson();
        }

        public String NovaLinhaTabela()
        {
            // Empty row template the client uses to add a table line.
            AplicacaoTabela tabela = new AplicacaoTabela { };
            return tabela.ToJson();
        }

        public String NovaLinhaVinculacao()
        {
            // Empty row template for a new link line.
            AplicacaoVinculacao vinculacao = new AplicacaoVinculacao { };
            return vinculacao.ToJson();
        }

        public String NovoScript()
        {
            return new ConfiguracaoAppScript().ToJson();
        }

        [HttpPost]
        public String SalvarScripts(List<ConfiguracaoAppScript> scripts, Int32 codigoApp)
        {
            // Each script is stamped with the app code before saving. A null list is passed on as
            // it is.
            if (scripts != null) scripts.ForEach(x => { x.CodigoConfiguracaoApp = codigoApp; });
            var resultado = _servicoComando.SalvarScripts(scripts, codigoApp);
            return resultado.ToJson();
        }

        [HttpPost]
        public String SalvarTabelasVerticais(Dominio.Controle.ObjetoValor.Aplicacao aplicacao)
        {
            // The posted application is handed to the command service unchanged.
            var resultado = _servicoComando.SalvarTabelasVerticais(aplicacao);
            return resultado.ToJson();
        }

        [HttpPost]
        public String SalvarVinculacaoTabela(Dominio.Controle.ObjetoValor.Aplicacao vinculacao)
        {
            var resultado = _servicoComando.SalvarVinculacoes(vinculacao);
            return resultado.ToJson();
        }

        [HttpPost]
        public String ExcluirAplicacao(Int32 codigoApp)
        {
            var resultado = _servicoComando.ExcluirAplicacao(codigoApp);
            // A null result from the command service is replaced by a failure response carrying a
            // message, so the client always receives a response object.
            if(resultado == null) resultado = new RespostaComandoGenerico<ConfiguracaoApp>() { IsSucesso = false, Mensagem = "Ocorreu algum erro ao excluir a aplicação" };
            return resultado.ToJson();
        }
    }

}
