/*
 * Answers read-only queries for the control domain by running ControleEspecificacao specifications
 * through the injected IConsultaEntidadesDominioServico and shaping the results into view objects.
 * Much of the data lives in vertical tables. The operation assistant's ConfiguracaoApp for a
 * company names tables and fields by identifier. CarregarDadosColuna fetches one column's cells,
 * and callers stitch several columns back into rows by CodigoGrupo. CarregarVinculacao follows
 * parent-child links between such rows, and CarregarConfigAplicacoes builds the application tree
 * that CarregarConfiguracaoEdicao overlays with saved values; list methods load everything and
 * sort or page in memory.
 */
namespace Dominio.Controle.Servicos.Dados
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using global::Aplicacao.Geral;
    using AutoMapper;
    using Contexto.Controle.DB;
    using Contexto.Controle.Entidades;
    using Contexto.Controle.Entidades.TabelasVerticais;
    using Contexto.Controle.Enum;
    using Dominio.Controle.Contratos.Dados;
    using Dominio.Controle.Enumeradores;
    using Dominio.Controle.Especificacao;
    using Dominio.Controle.ObjetoValor;
    using Dominio.Controle.ObjetoValor.TabelasVerticais;
    using InfraEstrutura.Enumeradores;
    using InfraEstrutura.Geral.Dominio.Contexto;
    using global::Aplicacao.Geral.Componente.Utils;
    using Contexto.Controle.Entidades.TebelasConfiguracao;

    public partial class ControleConsultaServicoDadosBD : IControleConsultaServicoDados, IDisposable
    {
        /// <summary>
        /// Query service behind every method; Dispose(true) disposes it, so once passed in it
        /// belongs to this instance and must not be used by others after disposal.
        /// </summary>
        private readonly IConsultaEntidadesDominioServico<ContextoControle> _servicoBD;
        /// <summary>
        /// Guards Dispose(bool) so the query service is disposed at most once.
        /// </summary>
        private bool disposed = false;

        public ControleConsultaServicoDadosBD(IConsultaEntidadesDominioServico<ContextoControle> servicoBD)
        {
            _servicoBD = servicoBD;
            // Registers on AutoMapper's static Mapper a map from the AssistenteOpAlertas entity to
            // the Alerta view object; the registration runs again for every new instance.
            Mapper.CreateMap<AssistenteOpAlertas, Alerta>();
        }

        /// <summary>
        /// Returns the company's applications with their tables and links, keeping only entries
        /// whose vertical tables are not marked as deleted.
        /// </summary>
        public IEnumerable<ConfiguracaoApp> CarregarAplicacoes(int codigoEmpresa)
        {
            // Includes tables, table fields, links, link fields, the linked parent and child
            // vertical tables and scripts, so the filtering below reads navigation properties that
            // were loaded with the query.
            var lista = _servicoBD.CarregarPorEspecificacoes(
                ControleEspecificacao.CarregarAplicacoesPorEmpresa(codigoEmpresa),
                x => x.ConfiguracaoAppTabela.Select(y => y.ConfiguracaoAppTabelaCampo),
                x => x.ConfiguracaoAppTabela.Select(y => y.TabelaVertical),
                x => x.ConfiguracaoAppVinculacao.Select(y => y.ConfiguracaoAppVinculacaoCampo),
                x => x.ConfiguracaoAppVinculacao.Select(y => y.VinculacaoTabela),
                x => x.ConfiguracaoAppVinculacao.Select(y => y.VinculacaoTabela.TabelaVerticalFilho),
                x => x.ConfiguracaoAppVinculacao.Select(y => y.VinculacaoTabela.TabelaVerticalPai),
                x => x.ConfiguracaoAppScript
            ).ToList();

            // Filtering happens after loading. Each application's table and link collections are
            // replaced by filtered lists, and the application is kept even when none of its
            // entries survive.
            lista.ForEach(x =>
            {
                // A table entry survives only when its vertical table's Apagado is exactly "F";
                // any other value drops it.
                x.ConfiguracaoAppTabela = x.ConfiguracaoAppTabela
                    .Where(y => y.TabelaVertical.Apagado.Equals("F")).ToList();
                // A link survives only when the link table and both its parent and child vertical
                // tables have Apagado equal to "F".
                x.ConfiguracaoAppVinculacao = x.ConfiguracaoAppVinculacao
                    .Where(y => y.VinculacaoTabela.Apagado.Equals("F") &&
                                y.VinculacaoTabela.TabelaVerticalFilho.Apagado.Equals("F") &&
                                y.VinculacaoTabela.TabelaVerticalPai.Apagado.Equals("F")).ToList();
            });

            return lista;
        }

        public IEnumerable<TabelaVertical> CarregarEntidades(int codigoEmpresa)
        {
            // Materialized with ToList, so the query runs before returning.
            return _servicoBD.CarregarPorEspecificacoes<TabelaVertical>(ControleEspecificacao.CarregarEntidadePorEmpresa(codigoEmpresa)
            ).ToList();
        }

        /// <summary>
        /// List overload: fields of several vertical tables in one query.
        /// </summary>
        public IEnumerable<TabelaVerticalCampo> CarregarCamposTabelaVertical(List<int> codigoTabela)
        {
            return _servicoBD.CarregarPorEspecificacoes<TabelaVerticalCampo>(
                ControleEspecificacao.CarregarCamposPorCodigoTabela(codigoTabela)).ToList();
        }

        /// <summary>
        /// Single-code overload of the method above.
        /// </summary>
        public IEnumerable<TabelaVerticalCampo> CarregarCamposTabelaVertical(int codigoTabela)
        {
            return _servicoBD.CarregarPorEspecificacoes(ControleEspecificacao.CarregarCamposPorCodigoTabela(codigoTabela)).ToList();
        }

        /// <summary>
        /// Returns the vertical-table fields chosen in one application table configuration, each
        /// carrying the Identificador that configuration gave it; an unknown configuration code
        /// yields an empty list.
        /// </summary>
        public IEnumerable<TabelaVerticalCampo> CarregarCamposConfigAppTabela(int codigoConfigAppTabela)
        {
            // Only the first match is used, with its field entries included.
            var configTabela = _servicoBD.CarregarPorEspecificacoes(
                ControleEspecificacao.CarregarAlicaocaoPorConfigAppTabela(codigoConfigAppTabela),
                x => x.ConfiguracaoAppTabelaCampo).FirstOrDefault();

            // Stops before the field query when the configuration does not exist.
            if (configTabela == null) return new List<TabelaVerticalCampo>();

            // One query for all referenced field codes, not one per entry.
            var campos =
                _servicoBD.CarregarPorEspecificacoes(
                    ControleEspecificacao.CarregarCamposPorCodigoCampos(
                        configTabela.ConfiguracaoAppTabelaCampo.Select(x => x.CodigoCampoTabelaVertical))).ToList();

            // Inner join on field code, so entries whose field is not found are dropped. New
            // TabelaVerticalCampo objects leave the loaded fields unchanged. Example: entry (field
            // 12, Identificador "X") joined with field 12 yields field 12's data with
            // Identificador "X".
            var titulosCampos = configTabela.ConfiguracaoAppTabelaCampo.Join(campos,
                t => t.CodigoCampoTabelaVertical,
                tv => tv.Codigo,
                (t, tv) => new TabelaVerticalCampo()
                {
                    Apagado = tv.Apagado,
                    Codigo = tv.Codigo,
                    CodigoTabela = tv.CodigoTabela,
                    Descricao = tv.Descricao,
                    NomeAmigavel = tv.NomeAmigavel,
                    Identificador = t.Identificador,
                    Exclusivo = tv.Exclusivo,
                    Obrigatorio = tv.Obrigatorio,
                    CodigoCampoTipo = tv.CodigoCampoTipo
                });

            return titulosCampos.ToList();
        }

        /// <summary>
        /// Same result as CarregarCamposConfigAppTabela, but the table configuration is located by
        /// vertical table code and application code instead of by its own code.
        /// </summary>
        public IEnumerable<TabelaVerticalCampo> CarregarCamposConfigAppTabelaVertical(int codigoTabela, int codigoAplicacao)
        {
            var configTabela = _servicoBD.CarregarPorEspecificacoes(
                ControleEspecificacao.CarregarAlicaocaoPorConfigAppTabelaVertical(codigoTabela, codigoAplicacao),
                x => x.ConfiguracaoAppTabelaCampo).FirstOrDefault();

            // Empty list when no configuration matches the table and application pair.
            if (configTabela == null) return new List<TabelaVerticalCampo>();

            var campos =
                _servicoBD.CarregarPorEspecificacoes(
                    ControleEspecificacao.CarregarCamposPorCodigoCampos(
                        configTabela.ConfiguracaoAppTabelaCampo.Select(x => x.CodigoCampoTabelaVertical))).ToList();

            var titulosCampos = configTabela.ConfiguracaoAppTabelaCampo.Join(campos,
                t => t.CodigoCampoTabelaVertical,
                tv => tv.Codigo,
                (t, tv) => new TabelaVerticalCampo()
                {
                    Apagado = tv.Apagado,
                    Codigo = tv.Codigo,
                    CodigoTabela = tv.CodigoTabela,
                    Descricao = tv.Descricao,
                    NomeAmigavel = tv.NomeAmigavel,
                    Identificador = t.Identificador,
                    Exclusivo = tv.Exclusivo,
                    Obrigatorio = tv.Obrigatorio,
                    CodigoCampoTipo = tv.CodigoCampoTipo
                });

            return titulosCampos.ToList();
        }

        /// <summary>
        /// Fields chosen for one link configuration, built like the table variants plus the
        /// CampoPai flag; empty when the link configuration is not found.
        /// </summary>
        public IEnumerable<TabelaVerticalCampo> CarregarCamposConfigAppVinculacao(int codigoConfigAppVinculacao)
        {
            var configVinculacao = _servicoBD.CarregarPorEspecificacoes(
                ControleEspecificacao.CarregarAlicaocaoPorConfigAppVinculacao(codigoConfigAppVinculacao),
                x => x.ConfiguracaoAppVinculacaoCampo).FirstOrDefault();

            if (configVinculacao == null) return new List<TabelaVerticalCampo>();

            var campos =
                _servicoBD.CarregarPorEspecificacoes(
                    ControleEspecificacao.CarregarCamposPorCodigoCampos(
                        configVinculacao.ConfiguracaoAppVinculacaoCampo.Select(x =>
                            x.CodigoCampoTabelaVertical))).ToList();

            // CampoPai is true only when the entry's TipoCampoTabelaPai is exactly "T"; null or
            // any other value gives false.
            var titulosCampos = configVinculacao.ConfiguracaoAppVinculacaoCampo.Join(campos,
                t => t.CodigoCampoTabelaVertical,
                tv => tv.Codigo,
                (t, tv) => new TabelaVerticalCampo()
                {
                    Apagado = tv.Apagado,
                    Codigo = tv.Codigo,
                    CodigoTabela = tv.CodigoTabela,
                    Descricao = tv.Descricao,
                    NomeAmigavel = tv.NomeAmigavel,
                    Identificador = t.Identificador,
                    Exclusivo = tv.Exclusivo,
                    Obrigatorio = tv.Obrigatorio,
                    CodigoCampoTipo = tv.CodigoCampoTipo,
                    CampoPai = t.TipoCampoTabelaPai == "T",
                });

            return titulosCampos.ToList();
        }

        public IEnumerable<VinculacaoTabela> CarregarVinculacaoTabela(List<int> codigoVinculacaoTabela)
        {
            // List overload returns every match.
            return _servicoBD.CarregarPorEspecificacoes<VinculacaoTabela>(ControleEspecificacao.CarregarVinculacaoTebelaPorCodigo(codigoVinculacaoTabela)).ToList();
        }

        public VinculacaoTabela CarregarVinculacaoTabela(int codigoVinculacaoTabela)
        {
            // Single-code overload returns the first match, or null when none exists.
            return _servicoBD.CarregarPorEspecificacoes<VinculacaoTabela>(ControleEspecificacao.CarregarVinculacaoTebelaPorCodigo(codigoVinculacaoTabela)).FirstOrDefault();
        }

        /// <summary>
        /// Pages the company's quick messages in memory: all are loaded, optionally sorted, then
        /// Skip and Take apply. A typeOrder other than "Data" or "Descricao", including null, keeps
        /// the query's order. Example: 25 messages with skip 20 and take 10 return 5 messages and
        /// QtdMensagens 25.
        /// </summary>
        public MensagensRapidas CarregarMensagensRapidas(int take, int skip, string typeOrder, bool orderAsc, int codigoEmpresa)
        {
            var mensagens = _servicoBD.CarregarPorEspecificacoes(ControleEspecificacao.CarregarMensagensRapidas(codigoEmpresa)).ToList();

            // Typed as IEnumerable so the OrderBy results can replace it, while mensagens stays
            // the full list used for the count.
            IEnumerable<AssistenteOpMensagens> lista = mensagens;

            switch (typeOrder)
            {
                case "Data":
                    lista = orderAsc ? lista.OrderBy(x => x.DataInsercao) : lista.OrderByDescending(x => x.DataInsercao);
                    break;
                case "Descricao":
                    lista = orderAsc ? lista.OrderBy(x => x.Descricao) : lista.OrderByDescending(x => x.Descricao);
                    break;
            }

            // QtdMensagens is the total before paging, not the size of the page.
            return new MensagensRapidas
            {
                Mensagens = lista.Skip(skip).Take(take).ToList(),
                QtdMensagens = mensagens.Count()
            };
        }

        /// <summary>
        /// Pages the company's alerts like CarregarMensagensRapidas, with "Critico" as an extra
        /// sort key; entities are converted to Alerta before sorting.
        /// </summary>
        public Alertas CarregarAlertas(int take, int skip, string typeOrder, bool orderAsc, int codigoEmpresa)
        {
            var alertas = _servicoBD.CarregarPorEspecificacoes(ControleEspecificacao.CarregarAlertas(codigoEmpresa)).ToList();
            // Sorting and paging below work on the converted Alerta objects.
            var lista = alertas.MapearListaPara<Alerta>();

            switch (typeOrder)
            {
                case "Data":
                    lista = orderAsc ? lista.OrderBy(x => x.DataInsercao) : lista.OrderByDescending(x => x.DataInsercao);
                    break;
                case "Descricao":
                    lista = orderAsc ? lista.OrderBy(x => x.Descricao) : lista.OrderByDescending(x => x.Descricao);
                    break;
                // Orders by the Critico value, ascending or descending by orderAsc.
                case "Critico":
                    lista = orderAsc ? lista.OrderBy(x => x.Critico) : lista.OrderByDescending(x => x.Critico);
                    break;
            }

            // QtdAlertas counts every loaded alert, before Skip and Take.
            return new Alertas
            {
                ListaAlertas = lista.Skip(skip).Take(take).ToList(),
                QtdAlertas = alertas.Count(),
            };
        }

        public AssistenteOpMensagens CarregarMensagemPorCodigo(int codigo)
        {
            return _servicoBD.CarregarPorCodigo<AssistenteOpMensagens>(codigo);
        }

        /// <summary>
        /// Copies the alert entity field by field into an Alerta; returns null when no alert has
        /// that code.
        /// </summary>
        public Alerta CarregarAlertaPorCodigo(int codigo)
        {
            var alerta = _servicoBD.CarregarPorCodigo<AssistenteOpAlertas>(codigo);
            if (alerta != null)
                return new Alerta()
                {
                    Apagado = alerta.Apagado,
                    Codigo = alerta.Codigo,
                    Critico = alerta.Critico,
                    DataInsercao = alerta.DataInsercao,
                    Descricao = alerta.Descricao,
                    Icone = alerta.Icone,
                    CodigoEmpresa = alerta.CodigoEmpresa,
                };

            return null;

        }

        /// <summary>
        /// Lists the company's configurations, adding to each the sorted labels of its checked
        /// applications and the name of its starting application. Names come from the assistant's
        /// application vertical table, matched on CodigoGrupo.
        /// </summary>
        public Configuracoes CarregarConfiguracoes(int codigoEmpresa)
        {
            // Application links of every configuration are loaded once and filtered per
            // configuration below.
            var configAplicacoes = _servicoBD.CarregarTodos<AssistenteOpConfigAplicacao>().AsQueryable();
            var aplicacoes = CarregarTabelaVerticalAplicacao(codigoEmpresa);
            // Config objects built by CarregarListaConfiguracoes, already ordered by operation
            // description.
            var configs = CarregarListaConfiguracoes(codigoEmpresa);

            // Mutates the Config objects in place, so configs already holds the results when
            // returned.
            configs.ForEach(conf =>
            {
                // Only links with Checked equal to TiposLogicos.Sim are listed.
                var lista = configAplicacoes.Where(y => y.CodigoConfig == conf.Codigo && y.Checked == TiposLogicos.Sim).ToList();
                var listaApp = new List<string>();
                lista.ForEach(capp =>
                {
                    // A link whose CodigoGrupoAplicacao matches no application adds no label.
                    var app = aplicacoes.FirstOrDefault(t => capp.CodigoGrupoAplicacao == t.CodigoGrupo);
                    if (app != null)
                    {
                        var nomeApp = app.Descricao;
                        var nomeDescanso = string.Empty;
                        if (capp.CodigoAppDescanso != null)
                        {
                            var descanso = aplicacoes.FirstOrDefault(d => capp.CodigoAppDescanso == d.CodigoGrupo);
                            if (descanso != null)
                                nomeDescanso = descanso.Descricao;
                        }

                        // Label is "application - descanso application". With no
                        // CodigoAppDescanso, or no matching application, the suffix stays empty,
                        // giving "X - ".
                        listaApp.Add(nomeApp + " - " + nomeDescanso);
                    }
                });

                // Labels sorted with the default string comparer.
                conf.Aplicacoes = listaApp.OrderBy(x => x).ToList();
                // AplicacaoInicial is left unset when CodigoAppInicial matches no application.
                var appInicial = aplicacoes.FirstOrDefault(z => z.CodigoGrupo == conf.CodigoAppInicial);

                if (appInicial != null)
                    conf.AplicacaoInicial = appInicial.Descricao;

            });

            // No paging here; QtdConfiguracoes equals the number of configurations returned.
            return new Configuracoes()
            {
                Configs = configs,
                QtdConfiguracoes = configs.Count
            };
        }

        /// <summary>
        /// Rebuilds the assistant's application list from its vertical table. Each row is a
        /// CodigoGrupo, and its code, description and mobile-identifier cells are loaded as three
        /// column lists and joined back by CodigoGrupo. Returns an empty list when the company has
        /// no ConfiguracaoApp for the assistant.
        /// </summary>
        public IEnumerable<Aplicacoes> CarregarTabelaVerticalAplicacao(int codigoEmpresa)
        {
            // Takes the first ConfiguracaoApp, with tables and fields included, whose
            // NomeAplicativo equals the assistant mnemonic's Descricao() and whose company
            // matches.
            var aplicacao = _servicoBD.CarregarTodos<ConfiguracaoApp>(
                x => x.ConfiguracaoAppTabela.Select(y => y.ConfiguracaoAppTabelaCampo)).FirstOrDefault(
                x =>
                    x.NomeAplicativo.Equals(
                        MnmonicoAplicacao.AssistenteOperacao.Descricao()) &&
                    x.CodigoEmpresa == codigoEmpresa);

            // Stays empty when the assistant application is not configured for the company.
            var aplicacoes = new List<Aplicacoes>();

            if (aplicacao != null)
            {
                // Identifiers are trimmed before comparison, so trailing spaces stored with them
                // do not prevent the match.
                var tabelaApp =
                    aplicacao.ConfiguracaoAppTabela.FirstOrDefault(
                        x =>
                            x.Identificador.Trim()
                                .Equals(TabelasAssistenteOperacao.Aplicacao.Descricao()));

                // Each column list holds one cell per row, identified by CodigoGrupo.
                var codigosAplicacoes = CarregarDadosColuna(tabelaApp,
                    CamposAssistenteOperacao.AplicacaoCodigo);

                var descricoesAplicacoes = CarregarDadosColuna(tabelaApp,
                    CamposAssistenteOperacao.AplicacaoDescricao);

                var identificadoresApp = CarregarDadosColuna(tabelaApp,
                    CamposAssistenteOperacao.AplicacaoIdentificadorMobile);

                // The code column drives the loop, so a row exists only when it has a code cell.
                // Example: code cell of group 7 with value 3 and description cell of group 7 "X"
                // give Codigo 3, CodigoGrupo 7, Descricao "X".
                foreach (var item in codigosAplicacoes)
                {
                    aplicacoes.Add(new Aplicacoes()
                    {
                        Codigo = item.ValorInteiro.Value,
                        CodigoGrupo = item.CodigoGrupo,
                        Descricao = descricoesAplicacoes.FirstOrDefault(x => x.CodigoGrupo == item.CodigoGrupo).ValorString,
                        IdentificadorMobile = identificadoresApp.FirstOrDefault(x => x.CodigoGrupo == item.CodigoGrupo).ValorString
                    });
                }
            }

            // Order is the order the code cells were returned in; CarregarAplicacoesVerticais
            // sorts it.
            return aplicacoes;
        }

        /// <summary>
        /// Operation choices for a configuration form, sorted by description.
        /// </summary>
        public IEnumerable<ItemCombobox> CarregarOperacoes(int codigoEmpresa, int? codigoOperacao)
        {
            // Operation codes used by the company's configurations, each code once.
            var codigos = CarregarListaConfiguracoes(codigoEmpresa).Select(x => x.CodigoOperacao).Distinct().ToList();
            // After this step the list never contains codigoOperacao. Remove drops only one
            // occurrence, which suffices because Distinct left each code once.
            if (codigoOperacao.HasValue && codigos.Contains(codigoOperacao.Value)) codigos.Remove(codigoOperacao.Value);

            // The company code and the remaining used codes are passed together to the
            // specification.
            var operacoes = _servicoBD.CarregarPorEspecificacoes(ControleEspecificacao.CarregarOperacoes(codigoEmpresa, codigos)).ToList();

            // Converted to combobox items and sorted by description.
            return operacoes.Select(o => new ItemCombobox()
            {
                Descricao = o.Descricao,
                Codigo = o.Codigo
            }).OrderBy(i => i.Descricao).ToList();
        }

        /// <summary>
        /// Macro choices for one operation. Each label joins the description, a status word and,
        /// when the macro has an activation time, that time as dd/MM/yyyy HH:mm, all with " - ".
        /// The status is trimmed first: "V" gives "EM VIGÊNCIA", "F" gives "FINALIZADA", and any
        /// other value gives "EM EDIÇÃO".
        /// </summary>
        public IEnumerable<ItemCombobox> CarregarMacros(int codigoOperacao)
        {
            var macros = _servicoBD.CarregarPorEspecificacoes(ControleEspecificacao.CarregarMacros(codigoOperacao)).ToList();

            // Items are sorted by the full label, so the description decides the order before the
            // status.
            return macros.Select(m => new ItemCombobox
            {
                Codigo = m.Codigo,
                Descricao = m.DataHoraAtivacao.HasValue ? m.Descricao + " - " +
                                                          (m.Status.Trim().Equals("V")
                                                              ? "EM VIGÊNCIA"
                                                              : m.Status.Trim().Equals("F")
                                                                  ? "FINALIZADA"
                                                                  : "EM EDIÇÃO") +
                                                          " - " +
                                                          m.DataHoraAtivacao.Value.ToString("dd/MM/yyyy HH:mm") :
                                                       m.Descricao + " - " + (m.Status.Trim().Equals("V")
                                                                                 ? "EM VIGÊNCIA"
                                                                                 : m.Status.Trim().Equals("F")
                                                                                     ? "FINALIZADA"
                                                                                     : "EM EDIÇÃO")
            }).OrderBy(i => i.Descricao).ToList();
        }

        public IEnumerable<Aplicacoes> CarregarAplicacoesVerticais(int codigoEmpresa)
        {
            // The sort is deferred until the caller enumerates the result.
            return CarregarTabelaVerticalAplicacao(codigoEmpresa).OrderBy(a => a.Descricao);
        }

        /// <summary>
        /// Builds, for each assistant application of the company, its configuration items and each
        /// item's options by following two link types. Applications are ordered by description,
        /// except the one matching the ANTT mnemonic, which is placed last. Every application
        /// starts with Checked false, and CarregarConfiguracaoEdicao overlays saved values.
        /// </summary>
        public IEnumerable<ConfiguracaoAplicacaoVertical> CarregarConfigAplicacoes(int codigoEmpresa)
        {
            // Materialized once here, because the lambda below runs per application.
            var aplicacoes = CarregarTabelaVerticalAplicacao(codigoEmpresa).ToList();
            var lista = new List<ConfiguracaoAplicacaoVertical>();
            // codAntt is null when no application's IdentificadorMobile matches; then every
            // application passes the check before lista.Add and none is set aside.
            var codAntt = this.CarregarCodigoAplicacao(codigoEmpresa, MnemonicosAplicacoes.ANTT);
            // Placeholder whose CodigoAplicacao stays 0 unless the ANTT application is found; the
            // check before the final Add relies on that.
            var antt = new ConfiguracaoAplicacaoVertical();

            aplicacoes.ForEach(app =>
                {
                    // Child group codes linked to this application through the
                    // AplicacoesConfigAplicacoes link.
                    var vinc = this.CarregarVinculacao(codigoEmpresa, app.CodigoGrupo, Vinculacoes.AplicacoesConfigAplicacoes);

                    // Configuracao is null, not empty, when the application has no linked items.
                    // The full configuration table is reloaded for each application and filtered
                    // by the linked groups.
                    var obj = new ConfiguracaoAplicacaoVertical
                    {
                        CodigoAplicacao = app.CodigoGrupo,
                        DescricaoAplicacao = app.Descricao,
                        Configuracao =
                            vinc != null && vinc.Any()
                                ? this.CarregarTabelaVerticalConfigApp(codigoEmpresa)
                                      .Where(x => vinc.Contains(x.CodigoGrupo))
                                      .ToList()
                                : null,
                        Checked = false
                    };

                    if (obj.Configuracao != null && obj.Configuracao.Any())
                    {
                        foreach (var v in obj.Configuracao)
                        {
                            // Option groups linked to this configuration item through
                            // ConfigAplicacoesOpcoes.
                            var vincOpt = CarregarVinculacao(codigoEmpresa, v.CodigoGrupo, Vinculacoes.ConfigAplicacoesOpcoes);
                            v.OpcoesConfiguracoes = vincOpt != null && vincOpt.Any()
                                                        ? CarregarTabelaVerticalOptConfig(codigoEmpresa)
                                                              .Where(x => vincOpt.Contains(x.CodigoGrupo))
                                                              .ToList()
                                                        : null;

                            // With linked options, Valor defaults to the first option's
                            // IdentificadorMobile.
                            if (v.OpcoesConfiguracoes != null)
                            {
                                v.Valor = v.OpcoesConfiguracoes.FirstOrDefault().IdentificadorMobile;
                            }
                            else if (!string.IsNullOrEmpty(v.MnemonicoTabelaVertical) && v.Tipo == 5)
                            {
                                // Without linked options, an item of Tipo 5 that names a vertical
                                // table takes its options from that table through
                                // CarregarTabelaVertical, and Valor is left unset.
                                v.OpcoesConfiguracoes = this.CarregarTabelaVertical<OpcoesConfigAplicacoes>(codigoEmpresa, v.MnemonicoTabelaVertical);
                            }
                        }
                    }

                    // The ANTT application is held back instead of being added now.
                    if (obj.CodigoAplicacao != codAntt)
                        lista.Add(obj);
                    else antt = obj;
                });

            // Sorting before appending the ANTT entry keeps it last regardless of its description.
            lista = lista.OrderBy(x => x.DescricaoAplicacao).ToList();

            if (antt.CodigoAplicacao != 0)
                lista.Add(antt);

            // Applications without a match for the ANTT mnemonic are all sorted by description.
            return lista;
        }

        /// <summary>
        /// Returns the CodigoGrupo of the assistant application whose IdentificadorMobile equals
        /// the mnemonic's Descricao(), or null when none matches.
        /// </summary>
        public int? CarregarCodigoAplicacao(int codigoEmpresa, MnemonicosAplicacoes app)
        {
            var aplicacao = this.CarregarTabelaVerticalAplicacao(codigoEmpresa).FirstOrDefault(x => x.IdentificadorMobile.Equals(app.Descricao()));

            return aplicacao?.CodigoGrupo;
        }

        /// <summary>
        /// Returns the child group codes linked to codigoGrupoPai under the named link of the
        /// assistant configuration. Returns an empty list when the link is not configured or
        /// nothing matches.
        /// </summary>
        public IEnumerable<int> CarregarVinculacao(int codigoEmpresa, int codigoGrupoPai,
            Vinculacoes nomeVinculacao)
        {
            // The link configuration supplies CodigoVinculacaoTabelas, the link table the
            // groupings must belong to.
            var configuracao = CarregarConfiguracaoVinculacao(codigoEmpresa, nomeVinculacao);

            if (configuracao != null)
            {
                // Both link tables are read in full and combined below.
                var registros = _servicoBD.CarregarTodos<VinculacaoRegistro>().AsQueryable();
                var agrupamentos = _servicoBD.CarregarTodos<VinculacaoAgrupamento>().AsQueryable();
                // Inner join of groupings with their records. A pair counts only when both have
                // Apagado "F", the grouping belongs to the configured link table, the record's
                // parent is codigoGrupoPai and DataDesvinculacao is empty. Example: parent 7,
                // child 12 with DataDesvinculacao set is skipped; without it, 12 is returned.
                // Duplicates are kept.
                return agrupamentos.Join(registros, a => a.Codigo, r => r.CodigoVinculacaoAgrupamento, (a, r) => new { a, r }).
                                Where(h => h.a.Apagado == "F" && h.r.Apagado == "F" && h.a.CodigoVinculacaoTabela ==
                                    configuracao.CodigoVinculacaoTabelas &&
                                    h.r.CodigoGrupoPai == codigoGrupoPai &&
                                    !h.r.DataDesvinculacao.HasValue).Select(h => h.r.CodigoGrupoFilho).ToList();
            }

            // A missing link configuration gives an empty list, never null.
            return new List<int>();
        }

        /// <summary>
        /// Finds the assistant's link configuration for this company whose Identificador equals the
        /// enum value's Descricao(). Returns null when the application or the link is missing.
        /// </summary>
        private ConfiguracaoAppVinculacao CarregarConfiguracaoVinculacao(int codigoEmpresa, Vinculacoes nomeVinculacao)
        {
            var aplicacao = _servicoBD.CarregarTodos<ConfiguracaoApp>(x => x.ConfiguracaoAppVinculacao).FirstOrDefault(
                x =>
                    x.NomeAplicativo.Equals(MnmonicoAplicacao.AssistenteOperacao.Descricao()) &&
                    x.CodigoEmpresa == codigoEmpresa);

            if (aplicacao != null)
            {
                // First matching link wins if several share the identifier.
                return aplicacao.ConfiguracaoAppVinculacao.FirstOrDefault(
                    x => x.Identificador.Equals(nomeVinculacao.Descricao()));
            }

            return null;
        }

        /// <summary>
        /// Rebuilds the assistant's configuration items from the ConfigAplicacao vertical table.
        /// Five columns are joined back by CodigoGrupo, as in CarregarTabelaVerticalAplicacao.
        /// </summary>
        private IEnumerable<ConfigAplicacoes> CarregarTabelaVerticalConfigApp(int codigoEmpresa)
        {
            var aplicacao = _servicoBD.CarregarTodos<ConfiguracaoApp>(
                x => x.ConfiguracaoAppTabela.Select(y => y.ConfiguracaoAppTabelaCampo)).FirstOrDefault(
                    x => x.NomeAplicativo.Equals(MnmonicoAplicacao.AssistenteOperacao.Descricao()) &&
                    x.CodigoEmpresa == codigoEmpresa);

            // Stays empty when the assistant application is not configured for the company.
            var aplicacoes = new List<ConfigAplicacoes>();

            if (aplicacao != null)
            {
                var tabelaApp =
                    aplicacao.ConfiguracaoAppTabela.FirstOrDefault(
                        x => x.Identificador.Trim().Equals(TabelasAssistenteOperacao.ConfigAplicacao.Descricao()));

                var codigoConfigs = CarregarDadosColuna(tabelaApp,
                    CamposAssistenteOperacao.ConfigAppCodigo);

                var descricoesConfigs = CarregarDadosColuna(tabelaApp,
                    CamposAssistenteOperacao.ConfigAppDescricao);

                var obrigatorios = CarregarDadosColuna(tabelaApp,
                    CamposAssistenteOperacao.ConfigAppObrigatorio);

                var tipos = CarregarDadosColuna(tabelaApp,
                    CamposAssistenteOperacao.ConfigAppTipo);

                var mnemonicosTbVerticais = CarregarDadosColuna(tabelaApp,
                    CamposAssistenteOperacao.ConfigAppMnemonicoTabVert);

                // Tipo becomes 0 only when the type column list itself is null;
                // MnemonicoTabelaVertical becomes null when the row has no cell in that column.
                codigoConfigs?.ForEach(item =>
                {
                    // The code column decides which rows exist; other columns are looked up by the
                    // row's CodigoGrupo.
                    aplicacoes.Add(new ConfigAplicacoes()
                    {
                        Codigo = item.ValorInteiro.Value,
                        CodigoGrupo = item.CodigoGrupo,
                        Descricao = descricoesConfigs?.FirstOrDefault(x => x.CodigoGrupo == item.CodigoGrupo).ValorString,
                        Obrigatorio = obrigatorios?.FirstOrDefault(x => x.CodigoGrupo == item.CodigoGrupo).ValorString,
                        Tipo = tipos?.FirstOrDefault(x => x.CodigoGrupo == item.CodigoGrupo).ValorInteiro.Value ??
                               0,
                        MnemonicoTabelaVertical = mnemonicosTbVerticais?.FirstOrDefault(x => x.CodigoGrupo == item.CodigoGrupo)?.ValorString
                    });
                });
            }

            return aplicacoes;
        }

        /// <summary>
        /// Loads one column of a vertical table. It finds the field entry whose Identificador
        /// equals the enum value's Descricao(), compared without trimming, then asks for that
        /// field's cells within the table's CodigoTabelaVertical. Each returned
        /// TabelaVerticalRepositorio is one row's cell, identified by CodigoGrupo.
        /// </summary>
        private List<TabelaVerticalRepositorio> CarregarDadosColuna(ConfiguracaoAppTabela tabela,
            CamposAssistenteOperacao campo)
        {
            return _servicoBD.CarregarPorEspecificacoes(
                ControleEspecificacao.CarregarCodigosPorEmpresaTabelaCampoChave(tabela.CodigoTabelaVertical,
                    tabela.ConfiguracaoAppTabelaCampo.FirstOrDefault(
                        x => x.Identificador == campo.Descricao()).CodigoCampoTabelaVertical)
            )?.ToList();
        }

        #region Config Aplicacao Opt

        /// <summary>
        /// Option items from the OpcaoConfigAplicacao vertical table, with the code, description
        /// and mobile-identifier columns joined by CodigoGrupo.
        /// </summary>
        private IEnumerable<OpcoesConfigAplicacoes> CarregarTabelaVerticalOptConfig(int codigoEmpresa)
        {
            var aplicacao = _servicoBD.CarregarTodos<ConfiguracaoApp>(
                x => x.ConfiguracaoAppTabela.Select(y => y.ConfiguracaoAppTabelaCampo)).FirstOrDefault(
                    x => x.NomeAplicativo.Equals(MnmonicoAplicacao.AssistenteOperacao.Descricao()) &&
                    x.CodigoEmpresa == codigoEmpresa);

            var aplicacoes = new List<OpcoesConfigAplicacoes>();

            if (aplicacao != null)
            {
                var tabelaApp =
                    aplicacao.ConfiguracaoAppTabela.FirstOrDefault(
                        x => x.Identificador.Trim().Equals(TabelasAssistenteOperacao.OpcaoConfigAplicacao.Descricao()));

                var codigoConfigs = CarregarDadosColuna(tabelaApp,
                    CamposAssistenteOperacao.OpcaoConfigCodigo);

                var descricoesConfigs = CarregarDadosColuna(tabelaApp,
                    CamposAssistenteOperacao.OpcaoConfigDescricao);

                var identificadoresApp = CarregarDadosColuna(tabelaApp,
                    CamposAssistenteOperacao.OpcaoConfigIdentificadorMobile);

                // One option per code cell; description and identifier come from the cells of the
                // same group.
                foreach (var item in codigoConfigs)
                {
                    aplicacoes.Add(new OpcoesConfigAplicacoes()
                    {
                        Codigo = item.ValorInteiro.Value,
                        CodigoGrupo = item.CodigoGrupo,
                        Descricao =
                            descricoesConfigs.FirstOrDefault(x => x.CodigoGrupo == item.CodigoGrupo)
                                .ValorString,
                        IdentificadorMobile =
                            identificadoresApp.FirstOrDefault(x => x.CodigoGrupo == item.CodigoGrupo).ValorString
                    });
                }
            }

            return aplicacoes;
        }

        #endregion

        /// <summary>
        /// Builds the edit model of one saved configuration: header fields, macro table selections,
        /// and the company's full application tree from CarregarConfigAplicacoes with the saved
        /// choices written over it. Applications without a saved link keep Checked false and their
        /// defaults.
        /// </summary>
        public AplicacaoConfig CarregarConfiguracaoEdicao(int codigoConfiguracao)
        {
            // The configuration row plus its saved macro rows and application links, loaded in
            // three queries.
            var config = _servicoBD.CarregarPorCodigo<AssistenteOpConfig>(codigoConfiguracao);
            var configMacro = _servicoBD.CarregarPorEspecificacoes(ControleEspecificacao.CarregarConfiguracaoMacro(codigoConfiguracao)).ToList();
            var configApp = _servicoBD.CarregarPorEspecificacoes(ControleEspecificacao.CarregarConfiguracaoAplicacao(codigoConfiguracao)).ToList();

            var aplicacaoConfig = new AplicacaoConfig
            {
                Codigo = config.Codigo,
                CodigoAppInicial = config.CodigoAppInicial,
                CodigoEmpresa = config.CodigoEmpresa,
                CodigoMacro = config.CodigoMacro,
                CodigoOperacao = config.CodigoOperacao
            };

            // Each saved macro row becomes a ListaMacros with only the selected tree node and
            // table set.
            aplicacaoConfig.ListaMacros = configMacro.Select(m => new ListaMacros()
            {
                MacroSelecionada = m.CodigoMacroArvore,
                TabelaSelecionada = m.CodigoTabela

            }).ToList();

            // Uses the configuration's own CodigoEmpresa, so the tree belongs to the owning
            // company.
            aplicacaoConfig.ConfigAplicacao = this.CarregarConfigAplicacoes(aplicacaoConfig.CodigoEmpresa).ToList();

            aplicacaoConfig.ConfigAplicacao.ForEach(ca =>
            {
                // The saved link is matched by application group code; the first match is used.
                var conf = configApp.FirstOrDefault(x => x.CodigoGrupoAplicacao == ca.CodigoAplicacao);

                if (conf != null)
                {
                    // Checked is true only when the stored value equals TiposLogicos.Sim.
                    ca.Checked = conf.Checked == TiposLogicos.Sim;
                    ca.CodigoAppDescanso = conf.CodigoAppDescanso;
                    ca.TempoDescanso = conf.TempoExibirDescanso;

                    if (ca.Configuracao != null && ca.Configuracao.Any())
                    {
                        // Saved item values for this application link, loaded once per application
                        // and matched to items by CodigoGrupoConfigApp.
                        var configAppConfig = _servicoBD.CarregarPorEspecificacoes(ControleEspecificacao.CarregarConfigAppConfig(conf.Codigo)).ToList();
                        ca.Configuracao.ToList().ForEach(cac =>
                        {
                            // Items with no saved value keep the default set by
                            // CarregarConfigAplicacoes.
                            var appConfig = configAppConfig.FirstOrDefault(x => x.CodigoGrupoConfigApp == cac.CodigoGrupo);
                            if (appConfig != null)
                                switch (cac.Tipo)
                                {
                                        // Tipo 1 parses the stored text with Convert.ToBoolean, so
                                        // "True" or "false" work, null or empty gives false, and
                                        // other text throws FormatException.
                                        case 1:
                                            cac.ValorBool = !string.IsNullOrEmpty(appConfig.ValorConfig) && Convert.ToBoolean(appConfig.ValorConfig);
                                            break;
                                        // Any other type stores the raw text in Valor, replacing
                                        // the first-option default.
                                        default:
                                            cac.Valor = appConfig.ValorConfig;
                                            break;
                                }
                        });
                    }
                }
            });
            // Apps and items without saved data keep the values CarregarConfigAplicacoes gave
            // them.
            return aplicacaoConfig;
        }

        /// <summary>
        /// Returns the change history of one configuration with each change's user name, oldest
        /// first.
        /// </summary>
        public IEnumerable<HistoricoConfiguracao> CarregarHistorico(int codigoConfiguracao)
        {
            var hist = _servicoBD.CarregarTodos<AssistenteOpConfigHistorico>().AsQueryable();
            var usuarios = _servicoBD.CarregarTodos<Usuario>().AsQueryable();

            // Inner join, so an entry whose CodigoUsuario matches no user is left out.
            return hist.Join(usuarios, h => h.CodigoUsuario, u => u.Codigo, (h, u) => new { h, u })
                .Where(x => x.h.CodigoOpAssistConfig == codigoConfiguracao)
                .Select(h => new HistoricoConfiguracao()
                {
                    Codigo = h.h.Codigo,
                    Data = h.h.Data,
                    CodigoUsuario = h.u.Codigo,
                    NomeUsuario = h.u.Nome,
                    Alteracao = h.h.Alteracao,
                }).OrderBy(x => x.Data).ToList();
        }

        /// <summary>
        /// Builds the company's Config summaries from three queries (configurations, operations and
        /// referenced macros), matched in memory. Descriptions and macro status stay null when the
        /// operation or macro is not found. Ordered by DescricaoOperacao, where the default
        /// comparer puts null descriptions first.
        /// </summary>
        private List<Config> CarregarListaConfiguracoes(int codigoEmpresa)
        {
            var configuracoes = _servicoBD.CarregarPorEspecificacoes(ControleEspecificacao.CarregarConfiguracoesPorEmpresa(codigoEmpresa)).ToList();
            // Passes an empty code list, unlike CarregarOperacoes, which passes the codes already
            // in use.
            var operacoes = _servicoBD.CarregarPorEspecificacoes(ControleEspecificacao.CarregarOperacoes(codigoEmpresa, new List<int>())).ToList();
            // Only configurations with a macro contribute codes, each code once.
            var macros = _servicoBD.CarregarPorEspecificacoes(ControleEspecificacao.CarregarMacrosPorCodigos(
                configuracoes.Where(c => c.CodigoMacro.HasValue).Select(c => c.CodigoMacro.Value).Distinct().ToList())).ToList();

            return configuracoes.Select(c =>
            {
                var operacao = operacoes.FirstOrDefault(o => o.Codigo == c.CodigoOperacao);
                var macro = macros.FirstOrDefault(m => m.Codigo == c.CodigoMacro);

                // Aplicacoes starts empty; CarregarConfiguracoes fills it.
                return new Config()
                {
                    Codigo = c.Codigo,
                    CodigoAppInicial = c.CodigoAppInicial,
                    CodigoEmpresa = c.CodigoEmpresa,
                    CodigoMacro = c.CodigoMacro,
                    CodigoOperacao = c.CodigoOperacao,
                    DataCriacao = c.DataCriacao,
                    DataAlteracao = c.DataAlteracao,
                    DescricaoOperacao = operacao?.Descricao,
                    DescricaoMacro = macro?.Descricao,
                    StatusMacro = macro?.Status,
                    DataHoraAtivacaoMacro = macro?.DataHoraAtivacao,
                    Aplicacoes = new List<string>()
                };
            }).OrderBy(c => c.DescricaoOperacao).ToList();
        }

        #region Tabela Vertical

        /// <summary>
        /// Describes how to read one vertical table named by mnemonic in the assistant
        /// configuration: the table code, one key field and the return fields with their
        /// TipoCampoTabelaVertical. Returns null when the application, the table or a key field is
        /// missing. With several key fields only the first is used.
        /// </summary>
        private ConfiguracaoConsultaTabelaVertical CarregarConfiguracaoTabelaVertical(int codigoEmpresa, string mnemonicoTabela)
        {
            var aplicacao = _servicoBD.CarregarTodos<ConfiguracaoApp>(
                x => x.ConfiguracaoAppTabela.Select(y => y.ConfiguracaoAppTabelaCampo)).FirstOrDefault(
                    x => x.NomeAplicativo.Equals(MnmonicoAplicacao.AssistenteOperacao.Descricao()) &&
                    x.CodigoEmpresa == codigoEmpresa);

            // Both sides are trimmed, so padding on either identifier does not matter.
            var tabela = aplicacao?.ConfiguracaoAppTabela.FirstOrDefault(x => x.Identificador.Trim().Equals(mnemonicoTabela.Trim()));
            var campoChave = tabela?.ConfiguracaoAppTabelaCampo.FirstOrDefault(x => x.TipoCampoChaveRetorno == (int)TipoCampoChaveRetorno.Chave);

            if (campoChave == null)
                return null;

            // NomeCampoChave is the property name CarregarTabelaVertical sets by reflection.
            // ToDictionary throws ArgumentException if two return entries share a field code.
            var configuracao = new ConfiguracaoConsultaTabelaVertical()
            {
                CodigoTabela = tabela.CodigoTabelaVertical,
                NomeCampoChave = "Codigo",
                CodigosRetorno = tabela.ConfiguracaoAppTabelaCampo
                    .Where(x => x.TipoCampoChaveRetorno == (int)TipoCampoChaveRetorno.Retorno)
                    .ToDictionary(x => x.CodigoCampoTabelaVertical, x => x.TipoCampoTabelaVertical)
            };
            // The key field's type is stored under its field code, and CarregarTabelaVertical
            // reads it back for each key cell.
            configuracao.CodigosChave[campoChave.CodigoCampoTabelaVertical] = campoChave.TipoCampoTabelaVertical;

            return configuracao;
        }

        /// <summary>
        /// Records of the vertical table the assistant configuration names by mnemonic: the key
        /// field fills Codigo, the return fields joined fill Descricao.
        /// </summary>
        private IEnumerable<T> CarregarTabelaVertical<T>(int codigoEmpresa, string mnemonicoTabela) where T : class
        {
            var configuracao = CarregarConfiguracaoTabelaVertical(codigoEmpresa, mnemonicoTabela);

            // An unresolvable mnemonic yields an empty list, not null.
            if (configuracao == null)
                return new List<T>();

            // Key cells, one per record: they decide which rows are built.
            var codigos = _servicoBD.CarregarPorEspecificacoes(ControleEspecificacao.CarregarCodigosPorEmpresaTabelaCampoChave(
                configuracao.CodigoTabela, configuracao.CodigosChave.First().Key)).ToList();
            // Cells of every return field, fetched in one query and grouped per row below.
            var descricoes = _servicoBD.CarregarPorEspecificacoes(ControleEspecificacao.CarregarDescricaoPorEmpresaTabelaCampoChave(
                configuracao.CodigoTabela, configuracao.CodigosRetorno.Select(c => c.Key).ToArray())).ToList();

            var tipo = typeof(T);
            // GetProperty returns null when T lacks the property, so T must expose Codigo,
            // CodigoGrupo and Descricao.
            var propriedadeChave = tipo.GetProperty(configuracao.NomeCampoChave);
            var propriedadeCodigoGrupo = tipo.GetProperty("CodigoGrupo");
            var propriedadeDescricao = tipo.GetProperty("Descricao");

            var lista = new List<T>();
            foreach (var item in codigos)
            {
                // Activator.CreateInstance<T> also requires a public parameterless constructor,
                // which the class constraint does not enforce.
                var retorno = Activator.CreateInstance<T>();

                // A key field of type 1 is copied from ValorString; any other type is copied from
                // ValorInteiro.
                if (configuracao.CodigosChave[item.CodigoCampo] == 1)
                    propriedadeChave.SetValue(retorno, item.ValorString);
                else
                    propriedadeChave.SetValue(retorno, item.ValorInteiro);

                propriedadeCodigoGrupo.SetValue(retorno, item.CodigoGrupo);
                // Descricao joins the row's return cells with single spaces, ordered by cell
                // Codigo. Each cell uses ValorString when its field type is 1, otherwise
                // ValorInteiro as text. Example: cells 10 = "ABC" (type 1) and 11 = 12 give "ABC
                // 12"; a null ValorInteiro adds an empty piece.
                propriedadeDescricao.SetValue(retorno, string.Join(" ", descricoes.Where(c => c.CodigoGrupo == item.CodigoGrupo)
                    .OrderBy(c => c.Codigo)
                    .Select(c => configuracao.CodigosRetorno[c.CodigoCampo] == 1 ? c.ValorString : c.ValorInteiro.ToString())));

                // One object per key cell, in the order the key cells were returned.
                lista.Add(retorno);
            }

            return lista;
        }

        #endregion

        public IEnumerable<VinculacaoTabela> CarregarVinculacoes(int codigoEmpresa)
        {
            return _servicoBD.CarregarPorEspecificacoes<VinculacaoTabela>(ControleEspecificacao.CarregarVinculacoesPorEmpresa(codigoEmpresa)).ToList();
        }

        /// <summary>
        /// Builds the macro selection lists: nodes of the macro's tree and the vertical tables of
        /// the company that owns the macro's operation, each sorted by description.
        /// </summary>
        public ListaMacros CarregarListaMacros(int codigoMacro)
        {
            var macro = _servicoBD.CarregarPorCodigo<Macros>(codigoMacro);
            // No operation lookup when the macro does not exist.
            var operacao = macro != null ? _servicoBD.CarregarPorCodigo<Operacoes>(macro.CodigoOperacao) : null;

            // The tree query runs with the given code even when the macro was not found.
            var camposMacro = _servicoBD.CarregarPorEspecificacoes(ControleEspecificacao.CarregarMacroArvore(codigoMacro)).ToList();
            // Without a macro or operation the table list is empty.
            var tabelas = operacao != null
                ? _servicoBD.CarregarPorEspecificacoes(ControleEspecificacao.CarregarEntidadePorEmpresa(operacao.CodigoEmpresa)).ToList()
                : new List<TabelaVertical>();

            return new ListaMacros()
            {
                CamposMacro = camposMacro.Select(m => new ItemCombobox()
                {
                    Codigo = m.Codigo,
                    Descricao = m.Descricao
                }).OrderBy(i => i.Descricao).ToList(),
                TabelasVerticais = tabelas.Select(t => new ItemCombobox()
                {
                    Codigo = t.Codigo,
                    Descricao = t.NomeAmigavel
                }).OrderBy(i => i.Descricao).ToList()
            };
        }

        #region Dispose

        /// <summary>
        /// Disposes the query service once and suppresses the finalizer, since nothing is left for
        /// it to do.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;

            // Only an explicit Dispose touches the query service; the direct cast requires it to
            // implement IDisposable.
            if (disposing)
            {
                ((IDisposable)_servicoBD).Dispose();
            }

            // Set even when called from the finalizer, so later calls return at once.
            disposed = true;
        }

        /// <summary>
        /// The finalizer only marks the instance disposed; it releases nothing itself.
        /// </summary>
        ~ControleConsultaServicoDadosBD()
        {
            Dispose(false);
        }

        #endregion
    }
}
