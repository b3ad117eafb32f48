/*
 * Serves a configuration screen as an MVC controller whose actions return JSON strings. Reads go
 * through the query service and writes (save, delete) through the command service. The current
 * membership user supplies the company and user codes that scope each call. The grid listing loads
 * the company's configurations, applies any filter cached for the user, then orders and pages
 * them. AplicarFiltro and LimparFiltro update that cached filter and then rerun the listing from
 * the first page.
 */
using Aplicacao.Geral.Componente.Filtro;
using Aplicacao.Geral.Componente.Grid;
using Area.Comum.Controllers;
using Contexto.Controle.Entidades;
using Dominio.Controle.Contratos.Aplicacao;
using Dominio.Controle.Enumeradores;
using Dominio.Controle.ObjetoValor;
using Dominio.Controle.ObjetoValor.Extensions;
using InfraEstrutura;
using InfraEstrutura.Acesso;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;

namespace AssistenteDeOperacao.Controllers
{
    public class ConfiguracoesController : Controller
    {
        private readonly IControleConsultaServico _servico;
        private readonly IControleComandoServico _servicoComando;
        public ConfiguracoesController(IControleConsultaServico servico, IControleComandoServico servicoComando)
        {
            _servicoComando = servicoComando;
            _servico = servico;
        }
        public ActionResult Index()
        {
            return View();
        }

        [HttpGet]
        public string ConsultaVersao()
        {
            return Area.Comum.Helpers.HelperAdmin.getVersaoAtual().ToJson();
        }

        [HttpGet]
        public string CarregarConfiguracoes(int take, int skip, string typeOrder, bool orderAsc = true)
        {
            // The membership user is cast to UsuarioMembership, so the provider must return that
            // type for this and every other action here.
            var usuario = (UsuarioMembership)Membership.GetUser();
            // A filter cached per user: when it is null or has no items, the full company list is
            // shown.
            var obj = _servico.CarregarFiltroCache(usuario.CodigoUsuario);
            var listaConfiguracoes = _servico.CarregarConfiguracoes(usuario.CodigoEmpresa);
            var lista = new List<Config>();
            // When the service returns null, the list stays empty, so the page is empty and count
            // is 0.
            if (listaConfiguracoes != null)
                lista = listaConfiguracoes.Configs.ToList();

            if (obj != null && obj.ItensFiltro.Any())
            {
                var dictGenerico = new Dictionary<string, List<object>>();
                // Select is used only for its side effect, and ToList forces it to run. Each
                // filter name becomes a dictionary key, so a repeated Nome makes Add throw.
                obj.ItensFiltro.Select(x => { dictGenerico.Add(x.Nome, x.Pesquisa); return x; }).ToList();
                var predicate = ExpressionBuilder.GenerateFilterPredicate<Config>(dictGenerico);
                lista = lista.AsQueryable().Where(predicate).ToList();
            }
            // Paging runs after filtering and ordering by typeOrder. For example, skip 20 and take
            // 10 return items 21 to 30 of the filtered, ordered list.
            var configuracoes = new GridDalnolia<Config>((lista.OrderBy(typeOrder, orderAsc).Skip(skip).Take(take)));
            try
            {
                // Filter options are built from the whole filtered list rather than the current
                // page, and cover only these three columns.
                var filtro = new FiltroDalnolia<Config>(new GridDalnolia<Config>((lista)), new List<string>() { "DescricaoOperacao", "DescricaoMacro", "AplicacaoInicial" });
                return new { Config = configuracoes, filtro = filtro, count = lista.Count }.ToJson();
            }
            catch (System.Exception ex)
            {
                // If building the filter fails, the response still carries the page and count but
                // has no filtro key.
                Logger.Error(ex);
                return new { Config = configuracoes, count = lista.Count }.ToJson();
            }
        }

        [HttpPost]
        public string AplicarFiltro(ObjetoFiltro obj)
        {
            var usuario = (UsuarioMembership)Membership.GetUser();
            // A successful filter save reloads from page zero in the default ascending order. A
            // failed save returns an empty string.
            return _servico.AplicarFiltro(obj, usuario.CodigoUsuario) ? this.CarregarConfiguracoes(obj.Take, 0, obj.TypeOrder) : string.Empty;
        }

        [HttpGet]
        public string LimparFiltro(string typeOrder, int take = 10, bool asc = true)
        {
            var usuario = (UsuarioMembership)Membership.GetUser();
            // After clearing, the listing reloads from page zero and keeps the caller's page size
            // and direction.
            return _servico.LimparFiltro(usuario.CodigoUsuario) ? this.CarregarConfiguracoes(take, 0, typeOrder, asc) : string.Empty;
        }

        [HttpGet]
        public string CarregarOperacoes(int? codigoOperacao)
        {
            var usuario = (UsuarioMembership)Membership.GetUser();
            var operacoes = _servico.CarregarOperacoes(usuario.CodigoEmpresa, codigoOperacao);

            return operacoes.ToJson();
        }

        [HttpGet]
        public string CarregarMacros(int codigoOperacao)
        {
            var macros = _servico.CarregarMacros(codigoOperacao);
            return macros.ToJson();
        }

        [HttpGet]
        public string CarregarListaMacros(int codigoMacro)
        {
            var lista = _servico.CarregarListaMacros(codigoMacro);
            return lista.ToJson();
        }

        [HttpGet]
        public string CarregarAplicacoes()
        {
            var usuario = (UsuarioMembership)Membership.GetUser();
            var aplicacoes = _servico.CarregarAplicacoesVerticais(usuario.CodigoEmpresa);

            return aplicacoes.ToJson();
        }

        [HttpGet]
        public string CarregarConfigAplicacoes()
        {
            var usuario = (UsuarioMembership)Membership.GetUser();
            var configAplicacoes = _servico.CarregarConfigAplicacoes(usuario.CodigoEmpresa);

            return configAplicacoes.ToJson();
        }

        [HttpPost]
        public string SalvarConfiguracao(AplicacaoConfig configuracao)
        {
            var usuario = (UsuarioMembership)Membership.GetUser();
            configuracao.CodigoEmpresa = usuario.CodigoEmpresa;

            // Only entries that are checked, or have at least one non-empty Valor, are kept. Other
            // entries are dropped before validation and are never saved.
            configuracao.ConfigAplicacao = configuracao.ConfigAplicacao.Where(x => x.Checked || (x.Configuracao != null && x.Configuracao.Any(y => !string.IsNullOrEmpty(y.Valor)))).ToList();

            var validacao = true;

            configuracao.ConfigAplicacao.ForEach(c =>
            {
                // Any one failing entry rejects the whole save. An entry fails if it is checked
                // without CodigoAppDescanso, if it has no TempoDescanso, or if it has a mandatory
                // "T" setting with neither Valor nor ValorBool. The loop still continues to
                // normalize the values.
                if ((c.Checked && !c.CodigoAppDescanso.HasValue) || !c.TempoDescanso.HasValue || (c.Configuracao != null ? c.Configuracao.Any(ca => ca.Obrigatorio.Equals("T") && (string.IsNullOrEmpty(ca.Valor) && !ca.ValorBool.HasValue)) : false))
                    validacao = false;

                if (c.Configuracao != null)
                {
                    c.Configuracao.ToList().ForEach(cc =>
                    {
                        DateTime dt;
                        switch (cc.Tipo)
                        {
                            // Type 1 stores the boolean as text, and a null ValorBool becomes an
                            // empty string.
                            case 1:
                                cc.Valor = cc.ValorBool.ToString();
                                break;
                            // Type 3 prefixes "00:" so that "5:30" parses as 00:05:30 and is
                            // rewritten as "05:30". If parsing fails, dt stays DateTime.MinValue
                            // and Valor becomes "00:00".
                            case 3:
                                DateTime.TryParse("00:" + cc.Valor, out dt);
                                cc.Valor = dt.ToString("mm:ss");
                                break;
                        }
                    });
                }
            });

            if (validacao)
            {
                // Macro rows with no macro or no table selected (value 0) are discarded, and only
                // for a valid save.
                if (configuracao.ListaMacros != null)
                    configuracao.ListaMacros.RemoveAll(x => x.MacroSelecionada == 0 || x.TabelaSelecionada == 0);

                var resposta = _servicoComando.SalvarConfiguracao(configuracao, usuario.CodigoUsuario);
                return resposta.ToJson();
            }
            else
                return new RespostaComando { Sucesso = false, MensagemErro = "Existem campos obrigatórios não preenchidos, por favor, preencha todos os campos obrigatórios!" }.ToJson();
        }

        [HttpGet]
        public string CarregarCodigoAplicacao()
        {
            var usuario = (UsuarioMembership)Membership.GetUser();
            // The application code is looked up by a fixed mnemonic for the user's company.
            var codigoAplicacao = _servico.CarregarCodigoAplicacao(usuario.CodigoEmpresa, MnemonicosAplicacoes.BluTelagem);

            return codigoAplicacao.ToJson();
        }

        [HttpGet]
        public string CarregarConfiguracaoEdicao(int codigoConfiguracao)
        {
            var config = _servico.CarregarConfiguracaoEdicao(codigoConfiguracao);

            return config.ToJson();
        }

        [HttpGet]
        public string CarregarHistorico(int codigoConfiguracao)
        {
            var historico = _servico.CarregarHistorico(codigoConfiguracao);

            return historico.ToJson();
        }

        public string ExcluirConfiguracao(int codigo)
        {
            var usuario = (UsuarioMembership)Membership.GetUser();
            // Deletion is by configuration code and is recorded against the current user. The
            // command service's response is returned as JSON.
            var resposta = _servicoComando.ExcluirConfiguracao(codigo, usuario.CodigoUsuario);
            return resposta.ToJson();
        }
    }
}
