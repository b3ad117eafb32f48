/*
 * Serves read-only queries for the terminals domain: devices, panels, the installer's view of
 * devices and places, lines served by a terminal, and the settings a panel uses to render its
 * screen. Every read goes through the injected entity query service. Most methods fetch rows with
 * a specification or a full load, join them in memory through dictionaries, and project them into
 * value objects. Vertical tables are read in two steps. CarregarConfiguracaoTabelaVertical first
 * finds the table and field codes configured for the company, and the
 * CarregarEntidadeTabelaVertical overloads then build typed objects through reflection. Dispose
 * releases both injected services, so one instance owns them for its whole lifetime.
 */
using Aplicacao.Geral;
using Dominio.Comum.Contratos;
using Dominio.Comum.Contratos.Dados;
using Dominio.Terminais.ObjetoValor;
using InfraEstrutura;
using InfraEstrutura.Geral.Dominio.Contexto;
using System;
using System.Collections.Generic;
using System.Linq;
using ContextoTerminais = Contexto.Terminais;
using Dominio.Terminais.Enumeradores;
using Dominio.Terminais.Especificacao;
using EntidadesConfigTabelas = Contexto.Terminais.Entidades.TebelasConfiguracao;
using EntidadesTabelaVertical = Contexto.Terminais.Entidades.TabelasVerticais;
using System.Reflection;
using Contexto.Terminais.Entidades;
using Dominio.Terminais.ObjetoValor.PainelFinal;
using System.Configuration;
using Contexto.Terminais.Entidades.TebelasConfiguracao;

namespace Dominio.Terminais.Servicos.Dados
{
    public partial class TerminaisConsultaServicoDadosBD : Contratos.Dados.ITerminaisConsultaServicoDados, IDisposable
    {
        #region Propriedades

        /// <summary>
        /// Query service over the terminals database context; all entity loads, specification
        /// queries, lookups by code and the stored procedure call go through it. It is disposed in
        /// Dispose.
        /// </summary>
        private readonly IConsultaEntidadesDominioServico<ContextoTerminais.DB.ContextoTerminais> _servicoBD;
        /// <summary>
        /// Common data service received in the constructor; the queries in this class never call
        /// it, and Dispose releases it together with _servicoBD.
        /// </summary>
        private readonly IComumConsultaServicoDados _servicoComum;
        /// <summary>
        /// Single space used by the CarregarTabelaVertical overload without campoRetorno to join
        /// every return field of a group into one Descricao.
        /// </summary>
        private readonly string SEPARADOR = " ";


        #endregion

        #region Construtores

        /// <summary>
        /// Both services are injected and kept for the instance's lifetime; this class disposes
        /// them itself, so callers should not share them with another owner that also disposes
        /// them.
        /// </summary>
        public TerminaisConsultaServicoDadosBD(
            IConsultaEntidadesDominioServico<ContextoTerminais.DB.ContextoTerminais> servicoBD,
            IComumConsultaServicoDados servicoComum
            )
        {
            _servicoBD = servicoBD;
            _servicoComum = servicoComum;


            // Registers the DispositivosTerminal to DispositivoOV map in AutoMapper's static
            // configuration on each construction; both CarregarDispositivos overloads convert
            // their rows to DispositivoOV with MapearListaPara after this has run.
            AutoMapper.Mapper.CreateMap<Contexto.Terminais.Entidades.DispositivosTerminal, DispositivoOV>();
        }



        #endregion


        #region Métodos

        /// <summary>
        /// Looks up one device by its code and returns only Codigo, Descricao and CodigoEmpresa for
        /// editing; the result is null when no device matches.
        /// </summary>
        public ObjetoValor.DispositivoEdicao CarregarDispositivoPorCodigo(int codigoDispositivo)
        {
            var _especificacao = Especificacao.EspecificacaoTerminais.CarregarDispositivosPorCodigo(codigoDispositivo);

            List<ContextoTerminais.Entidades.DispositivosTerminal> dispositivoEncontrado = _servicoBD.CarregarPorEspecificacoes<ContextoTerminais.Entidades.DispositivosTerminal>(_especificacao).ToList();

            // With several matching rows, only the first one in the returned order is projected;
            // Identificador and Ativo are not filled here.
            if (dispositivoEncontrado.Any())
            {

                return dispositivoEncontrado
                    .Select(x => new ObjetoValor.DispositivoEdicao()
                    {
                        Codigo = x.Codigo,
                        Descricao = x.Descricao,
                        CodigoEmpresa = x.CodigoEmpresa
                    })
                    .FirstOrDefault();
            }


            return null;
        }

        /// <summary>
        /// Returns one page of the company's devices together with the total count. Skip and Take
        /// apply after sorting; for example, take 10 and skip 20 give items 21 to 30 of the sorted
        /// list.
        /// </summary>
        public ObjetoValor.DispositivoGrid CarregarDispositivos(int codigoEmpresa, int take, int skip, string typeOrder, bool asc)
        {
            var _especificacao = Especificacao.EspecificacaoTerminais.CarregarDispositivosPorEmpresa(codigoEmpresa);

            var qryDispositivo = _servicoBD.CarregarPorEspecificacoes<ContextoTerminais.Entidades.DispositivosTerminal>(_especificacao).AsQueryable();

            List<ContextoTerminais.Entidades.DispositivosTerminal> dispositivosPaginados;
            // Only "Descricao" and "Identificador" are recognised sort keys, and asc chooses the
            // direction; the comparison is case sensitive, so "descricao" falls to the default
            // branch.
            switch (typeOrder)
            {
                case "Descricao":
                    dispositivosPaginados = asc ?
                        qryDispositivo.OrderBy(x => x.Descricao).Skip(skip).Take(take).ToList() :
                        qryDispositivo.OrderByDescending(x => x.Descricao).Skip(skip).Take(take).ToList();

                    break;
                case "Identificador":
                    dispositivosPaginados = asc ?
                        qryDispositivo.OrderBy(x => x.Identificador).Skip(skip).Take(take).ToList() :
                        qryDispositivo.OrderByDescending(x => x.Identificador).Skip(skip).Take(take).ToList();

                    break;
                // Any other typeOrder, null included, pages the rows in the order the source
                // returns them, with no explicit OrderBy.
                default:
                    dispositivosPaginados = qryDispositivo.Skip(skip).Take(take).ToList();
                    break;
            }


            var dispMapeados = dispositivosPaginados.MapearListaPara<DispositivoOV>();


            // QtdDispositivos counts every device of the company in qryDispositivo rather than the
            // page, so a grid can show page 3 of 57 items while holding only 10.
            return new DispositivoGrid()
            {
                QtdDispositivos = qryDispositivo.Count(),
                Dispositivos = dispMapeados
            };
        }

        /// <summary>
        /// Unpaged variant: loads all devices of the company, maps them and reports their count,
        /// which here equals the number of mapped items.
        /// </summary>
        public ObjetoValor.DispositivoGrid CarregarDispositivos(int codigoEmpresa)
        {
            var _especificacao = Especificacao.EspecificacaoTerminais.CarregarDispositivosPorEmpresa(codigoEmpresa);

            List<ContextoTerminais.Entidades.DispositivosTerminal> dispositivo = _servicoBD.CarregarPorEspecificacoes<ContextoTerminais.Entidades.DispositivosTerminal>(_especificacao).ToList();

            var dispMapeados = dispositivo.MapearListaPara<DispositivoOV>();

            return new DispositivoGrid()
            {
                QtdDispositivos = dispositivo.Count,
                Dispositivos = dispMapeados
            };
        }

        /// <summary>
        /// Installer grid page. Every branch drops devices whose Ativo is Pendente before sorting
        /// and paging, which keeps the page consistent with CarregarTotalDispositivosInstalador.
        /// The query comes from an in-memory list, so ordering and paging run over objects.
        /// </summary>
        public IEnumerable<ObjetoValor.DispositivoEdicao> CarregarDispositivosInstalador(int codigoEmpresa, string codigoLocal, int take, int skip, string typeOrder, bool asc)
        {
            var qryDispositivo = LoadQueryDispositivosInstalador(codigoEmpresa, codigoLocal);
            // Recognised keys are "Status" (by Ativo), "Dispositivo" (by Descricao) and
            // "Identificador"; asc picks the direction for each branch.
            switch (typeOrder)
            {
                case "Status":
                    qryDispositivo = asc ?
                        qryDispositivo.Where(p => p.Ativo != (int)Enumeradores.TipoStatusPainelInstalado.Pendente).OrderByDescending(x => x.Ativo).Skip(skip).Take(take) :
                        qryDispositivo.Where(p => p.Ativo != (int)Enumeradores.TipoStatusPainelInstalado.Pendente).OrderBy(x => x.Ativo).Skip(skip).Take(take);
                    break;
                case "Dispositivo":
                    qryDispositivo = asc ?
                        qryDispositivo.Where(p => p.Ativo != (int)Enumeradores.TipoStatusPainelInstalado.Pendente).OrderBy(x => x.Descricao).Skip(skip).Take(take) :
                        qryDispositivo.Where(p => p.Ativo != (int)Enumeradores.TipoStatusPainelInstalado.Pendente).OrderByDescending(x => x.Descricao).Skip(skip).Take(take);
                    break;
                case "Identificador":
                    qryDispositivo = asc ?
                        qryDispositivo.Where(p => p.Ativo != (int)Enumeradores.TipoStatusPainelInstalado.Pendente).OrderBy(x => x.Identificador).Skip(skip).Take(take) :
                        qryDispositivo.Where(p => p.Ativo != (int)Enumeradores.TipoStatusPainelInstalado.Pendente).OrderByDescending(x => x.Identificador).Skip(skip).Take(take);
                    break;

                // An unknown or null typeOrder sorts by Descricao, exactly as "Dispositivo" does.
                default:
                    qryDispositivo = asc ?
                        qryDispositivo.Where(p => p.Ativo != (int)Enumeradores.TipoStatusPainelInstalado.Pendente).OrderBy(x => x.Descricao).Skip(skip).Take(take) :
                        qryDispositivo.Where(p => p.Ativo != (int)Enumeradores.TipoStatusPainelInstalado.Pendente).OrderByDescending(x => x.Descricao).Skip(skip).Take(take);
                    break;
            }

            return qryDispositivo.ToList();
        }

        /// <summary>
        /// Unpaged installer list, which keeps Pendente devices. A device linked to several panels
        /// of the place appears once per panel.
        /// </summary>
        public IEnumerable<ObjetoValor.DispositivoEdicao> CarregarDispositivosInstalador(
            int codigoEmpresa,
            string codigoLocal
            )
        {
            var qryDispositivo = LoadQueryDispositivosInstalador(codigoEmpresa, codigoLocal);
            return qryDispositivo.ToList();
        }

        /// <summary>
        /// Builds the distinct list of lines served by a terminal. It reads the Terminais vertical
        /// table configuration to get the table and key field codes, passes them with the
        /// terminal's identifier to a stored procedure that returns group codes, and matches those
        /// codes against the Linhas vertical table. The result has one entry per line group,
        /// ordered by IdentificadorLinha.
        /// </summary>
        public IEnumerable<ObjetoValor.LinhaTerminal> CarregarLinhasTerminais(int codigoEmpresa, string terminal)
        {
            #region variáveis úteis

            var linhaTerminalRetorno = new List<LinhaTerminal>();

            // Configuration of the Terminais vertical table with key property "Codigo"; null when
            // the company has no application or table configuration.
            ConfiguracaoConsultaTabelaVertical configTabelaTerminal = CarregarConfiguracaoTabelaVertical(
                codigoEmpresa, Enumeradores.Mnemonicos.Tabelas.Terminais, "Codigo");

            // Without configuration the procedure is still called, with table and field code 0.
            var codTabela = configTabelaTerminal != null ? configTabelaTerminal.CodigoTabela : 0;
            // CodigosChave holds exactly the one key field that CarregarConfiguracaoTabelaVertical
            // inserts, so First() returns that field's code.
            var codCampo = configTabelaTerminal != null ? configTabelaTerminal.CodigosChave.First().Key : 0;

            #endregion

            #region consultando procedure

            // Parameter names must match the procedure's parameter names exactly;
            // VALOR_IDENTIFICADOR_TERMINAL carries the terminal string unchanged.
            Dictionary<string, object> parametros = new Dictionary<string, object>()
            {
                { "CODIGO_TABELA_TERMINAL", codTabela },
                { "CODIGO_CAMPO_TERMINAL", codCampo },
                { "VALOR_IDENTIFICADOR_TERMINAL", terminal }
            };

            // Each result row carries up to three nullable group codes (AVO, PAI, FILHO) that
            // locate the line at different levels of a grouping.
            List<ObjetoValor.CodigoGruposLinhasTerminal> linhasTerminal = _servicoBD.ExecutarProcedure<ObjetoValor.CodigoGruposLinhasTerminal>(@"PROC_CONSULTA_LINHA_TERMINAL", parametros);

            #endregion

            #region montando linhas retorno

            // A null procedure result leaves linhaTerminalRetorno empty, and an empty list is
            // returned.
            if (linhasTerminal != null)
            {
                // The Linhas table is read once and materialized with ToList, because
                // CarregarTabelaVertical yields lazily and would otherwise rerun its queries for
                // every row of linhasTerminal. It is null when Linhas has no configuration for the
                // company.
                var linhasLinhasControle = CarregarTabelaVertical<ObjetoValor.Linhas>(codigoEmpresa, Enumeradores.Mnemonicos.Tabelas.Linhas, "Codigo")?.ToList();

                if (linhasLinhasControle != null)
                {
                    foreach (CodigoGruposLinhasTerminal codGrp in linhasTerminal)
                    {
                        ObjetoValor.Linhas linhaControle = new ObjetoValor.Linhas();
                        // The highest filled level wins: AVO before PAI before FILHO. For example,
                        // a row with AVO null, PAI "12" and FILHO "30" looks up group 12.
                        if (codGrp.CODIGO_GRUPO_AVO != null)
                            linhaControle = GetLinha(linhasLinhasControle, codGrp.CODIGO_GRUPO_AVO);
                        else if (codGrp.CODIGO_GRUPO_PAI != null)
                            linhaControle = GetLinha(linhasLinhasControle, codGrp.CODIGO_GRUPO_PAI);
                        else if (codGrp.CODIGO_GRUPO_FILHO != null)
                            linhaControle = GetLinha(linhasLinhasControle, codGrp.CODIGO_GRUPO_FILHO);

                        // GetLinha returns null when no line has that group code, and such rows
                        // are skipped.
                        if (linhaControle != null)
                        {
                            LinhaTerminal linhaTerminal = new LinhaTerminal()
                            {
                                CodigoLinha = linhaControle.CodigoGrupo.ToString(),
                                DescricaoLinha = linhaControle.Descricao,
                                IdentificadorLinha = linhaControle.Codigo,
                                IdentificadorTerminal = terminal,
                                Selecionado = false
                            };
                            linhaTerminalRetorno.Add(linhaTerminal);
                        }

                    }
                }
            }

            // Several procedure rows can resolve to the same line. Grouping by CodigoLinha keeps
            // the first of each, so two rows that both resolve to group 7 yield a single entry.
            // The survivors are then sorted by IdentificadorLinha.
            linhaTerminalRetorno = linhaTerminalRetorno
              .GroupBy(linha => linha.CodigoLinha)
              .Select(mygroup => mygroup.FirstOrDefault())
              .OrderBy(l => l.IdentificadorLinha)
              .ToList();
            return linhaTerminalRetorno;

            #endregion
        }

        /// <summary>
        /// Finds the line whose group code, as text, equals codigoGrupo. It then writes the parsed
        /// code back to that same object, which also changes it inside the list it came from.
        /// </summary>
        private Linhas GetLinha(IEnumerable<Linhas> linhas, string codigoGrupo)
        {
            // The match compares strings, so "007" does not match group 7, while "7" does.
            var linha = linhas.FirstOrDefault(c => c.CodigoGrupo.ToString().Equals(codigoGrupo));

            // The string has just matched CodigoGrupo.ToString(), so Convert.ToInt32 parses it
            // back to the same number without failing.
            if (linha != null)
                linha.CodigoGrupo = Convert.ToInt32(codigoGrupo);

            return linha;
        }

        /// <summary>
        /// Paged panel list for a company. The panels are built in memory by LoadQueryPaineis, so
        /// sorting and paging run over objects, and Skip and Take come after the sort.
        /// </summary>
        public IEnumerable<ObjetoValor.PainelAdministrativo> CarregarPaineis(int codigoEmpresa, int take, int skip, string typeOrder, bool asc)
        {
            // LoadQueryPaineis returns panels of every company; the company filter is applied
            // here, before sorting and paging.
            var qryPainel = LoadQueryPaineis().Where(x => x.CodigoEmpresa == codigoEmpresa);

            switch (typeOrder)
            {
                case "DescricaoLocal":
                    qryPainel = asc ?
                       qryPainel.OrderBy(x => x.DescricaoLocal).Skip(skip).Take(take) :
                       qryPainel.OrderByDescending(x => x.DescricaoLocal).Skip(skip).Take(take);
                    break;
                case "DescricaoDispositivo":
                    qryPainel = asc ?
                        qryPainel.OrderBy(x => x.DescricaoDispositivo).Skip(skip).Take(take) :
                        qryPainel.OrderByDescending(x => x.DescricaoDispositivo).Skip(skip).Take(take);
                    break;
                case "Identificador":
                    qryPainel = asc ?
                            qryPainel.OrderBy(x => x.Identificador).Skip(skip).Take(take) :
                            qryPainel.OrderByDescending(x => x.Identificador).Skip(skip).Take(take);
                    break;

                case "DescricaoTemplate":
                    qryPainel = asc ?
                        qryPainel.OrderBy(x => x.DescricaoTemplate).Skip(skip).Take(take) :
                        qryPainel.OrderByDescending(x => x.DescricaoTemplate).Skip(skip).Take(take);
                    break;

                case "Status":
                    qryPainel = asc ?
                        qryPainel.OrderByDescending(x => x.Status).Skip(skip).Take(take) :
                        qryPainel.OrderBy(x => x.Status).Skip(skip).Take(take);
                    break;

                default:
                    qryPainel = asc ?
                        qryPainel.OrderBy(x => x.DescricaoLocal).Skip(skip).Take(take) :
                        qryPainel.OrderByDescending(x => x.DescricaoLocal).Skip(skip).Take(take);
                    break;
            }

            return qryPainel.ToList();
        }

        /// <summary>
        /// Every panel of the company, in the order LoadQueryPaineis builds them, with no paging.
        /// </summary>
        public IEnumerable<ObjetoValor.PainelAdministrativo> CarregarPaineis(int codigoEmpresa)
        {
            return LoadQueryPaineis().Where(x => x.CodigoEmpresa == codigoEmpresa).ToList();
        }

        /// <summary>
        /// Loads one panel with its lines. Only CodigoLinha is filled in each LinhaTerminal, and
        /// null is returned when the panel code does not exist.
        /// </summary>
        public ObjetoValor.PainelAdministrativo CarregarPainelPorCodigo(int codigoPainel)
        {
            // This stays a deferred query that keeps only the panel's PainelLinha rows; it runs
            // only after the panel is found, when the ToList below calls it.
            var linhasAdministrativa = _servicoBD.CarregarTodos<PainelLinha>()
                .Where(x => x.CodigoPainel.Equals(codigoPainel)).Select(x => new ObjetoValor.LinhaTerminal()
                {
                    CodigoLinha = x.CodigoLinha
                });

            // LoadQueryPaineis builds every panel before this filter, so a lookup by code costs as
            // much as the full list.
            var painelAdministrativo = LoadQueryPaineis()
                .Where(x => x.Codigo.Equals(codigoPainel))
                .FirstOrDefault();

            if (painelAdministrativo != null)
                painelAdministrativo.Linhas = linhasAdministrativa.ToList();
            return painelAdministrativo;
        }

        /// <summary>
        /// Typed rows of a vertical table whose Descricao joins all configured return fields with
        /// SEPARADOR. Null when the company has no configuration for the table; otherwise a lazy
        /// sequence whose queries run on enumeration.
        /// </summary>
        public IEnumerable<T> CarregarTabelaVertical<T>(int codigoEmpresa, Enumeradores.Mnemonicos.Tabelas nomeTabela, string nomeCampoChave) where T : class
        {
            var configuracaoApp = CarregarConfiguracaoTabelaVertical(codigoEmpresa, nomeTabela, nomeCampoChave);

            return configuracaoApp == null ? null : CarregarEntidadeTabelaVertical<T>(configuracaoApp.CodigoTabela, configuracaoApp.NomeCampoChave, configuracaoApp.CodigosChave,
                    configuracaoApp.CodigosRetorno, SEPARADOR);
        }

        /// <summary>
        /// Same as the overload above, except that Descricao comes from the single return field
        /// named by campoRetorno and is not joined from all fields.
        /// </summary>
        public IEnumerable<T> CarregarTabelaVertical<T>(int codigoEmpresa, Enumeradores.Mnemonicos.Tabelas nomeTabela, string nomeCampoChave, Enumeradores.Mnemonicos.CamposLinhas campoRetorno) where T : class
        {
            var configuracaoApp = CarregarConfiguracaoTabelaVertical(codigoEmpresa, nomeTabela, nomeCampoChave);

            return configuracaoApp == null ? null : CarregarEntidadeTabelaVertical<T>(configuracaoApp.CodigoTabela, configuracaoApp.NomeCampoChave, configuracaoApp.CodigosChave,
                    configuracaoApp.CodigosRetorno, campoRetorno);
        }

        /// <summary>
        /// Templates of the company as entities, with no projection.
        /// </summary>
        public IEnumerable<Template> CarregarTemplates(int codigoEmpresa)
        {
            return _servicoBD.CarregarPorEspecificacoes<ContextoTerminais.Entidades.Template>(Especificacao.EspecificacaoTerminais.CarregarTemplatesPorEmpresa(codigoEmpresa)).ToList();
        }

        /// <summary>
        /// Terminals vertical table keyed by "Codigo", with the Descricao field as the description.
        /// Null when the table is not configured.
        /// </summary>
        public IEnumerable<ObjetoValor.Terminais> CarregarTerminais(int codigoEmpresa)
        {
            return CarregarTabelaVertical<ObjetoValor.Terminais>(codigoEmpresa, Enumeradores.Mnemonicos.Tabelas.Terminais, "Codigo", Enumeradores.Mnemonicos.CamposLinhas.Descricao);
        }

        /// <summary>
        /// All devices of the company, loaded with their panel links and panels, sorted by
        /// Descricao for selection lists. The result is an empty list, not null, when there are
        /// none.
        /// </summary>
        public IEnumerable<ObjetoValor.DispositivoEdicao> CarregarTodosDispositivos(int codigoEmpresa)
        {
            var _especificacao = Especificacao.EspecificacaoTerminais.CarregarDispositivosPorEmpresa(
                codigoEmpresa);

            // The two include expressions load PainelDispositivos and Paineis with each device, so
            // the Paineis test below reads data already loaded.
            var dispositivos = _servicoBD.CarregarPorEspecificacoes<ContextoTerminais.Entidades.DispositivosTerminal>(
                _especificacao, x => x.PainelDispositivos, x => x.Paineis).ToList();

            if (dispositivos.Any())
            {
                // VinculadoPainel is Verdadeiro when at least one linked panel has Apagado equal
                // to 0, and Falso when there are no panels or all have another value.
                return dispositivos
                    .Select(x => new ObjetoValor.DispositivoEdicao()
                    {
                        Codigo = x.Codigo,
                        Descricao = x.Descricao,
                        Identificador = x.Identificador,
                        VinculadoPainel = x.Paineis != null && x.Paineis.Any(p => p.Apagado == 0) ? Contexto.Terminais.Tipos.TiposLogicos.Verdadeiro : Contexto.Terminais.Tipos.TiposLogicos.Falso,
                        Ativo = x.Ativo
                    })
                    .OrderBy(x => x.Descricao)
                    .ToList();
            }

            return new List<DispositivoEdicao>();
        }

        /// <summary>
        /// Total behind the paged installer grid; it applies the same Pendente exclusion as
        /// CarregarDispositivosInstalador with paging. A device linked to two panels counts twice.
        /// </summary>
        public int CarregarTotalDispositivosInstalador(
            int codigoEmpresa,
            string codigoLocal
            )
        {
            // Projecting to Codigo first means only the codes are counted.
            var qryPainel = LoadQueryDispositivosInstalador(codigoEmpresa, codigoLocal).Where(p => p.Ativo != (int)Enumeradores.TipoStatusPainelInstalado.Pendente).Select(x => x.Codigo);
            return qryPainel.Count();
        }

        /// <summary>
        /// Total behind CarregarPaineis with paging, for the same company.
        /// </summary>
        public int CarregarTotalPaineis(int codigoEmpresa)
        {
            var qryPainel = LoadQueryPaineis().Where(x => x.CodigoEmpresa.Equals(codigoEmpresa)).Select(x => x.Codigo);
            return qryPainel.Count();
        }
        #endregion


        #region Instalador

        /// <summary>
        /// The installer's locations are the places of the company's panels that are not deleted,
        /// one per CodigoLocal, ordered by description.
        /// </summary>
        public IEnumerable<ObjetoValor.Terminais> CarregarLocaisInstalador(int codigoEmpresa)
        {
            // The Where before ToList narrows the rows fetched, and the grouping runs in memory.
            // Codigo and Terminal both carry the place code, and Descricao is the DescricaoLocal
            // of the first panel in each group.
            return _servicoBD.CarregarPorEspecificacoes<Paineis>(Especificacao.EspecificacaoTerminais.CarregarTodosPaineis())
                .Where(x => x.CodigoEmpresa == codigoEmpresa && !string.IsNullOrEmpty(x.CodigoLocal))
                .ToList()
                .GroupBy(x => x.CodigoLocal)
                .Select(x => new ObjetoValor.Terminais
                {
                    Codigo = x.Key,
                    Terminal = x.Key,
                    Descricao = x.First().DescricaoLocal
                })
                .OrderBy(x => x.Descricao)
                .ToList();
        }

        /// <summary>
        /// Places (CodigoLocal) of the panels not deleted that the device is linked to. Activation
        /// takes the panels where the device waits as Pendente; deactivation those where it is
        /// Ativo.
        /// </summary>
        public IEnumerable<string> CarregarCodigosTerminaisAtivacaoDesativacaoDispositivoPainel(int codigoDispositivo, bool ativacao)
        {
            // Activation expects the device to currently be Pendente, and deactivation expects it
            // to be Ativo.
            int statusDispositivo = ativacao
                ? (int)Enumeradores.TipoStatusPainelInstalado.Pendente
                : (int)Enumeradores.TipoStatusPainelInstalado.Ativo;

            var dispositivo = _servicoBD.CarregarPorEspecificacoes<DispositivosTerminal>(
                Especificacao.EspecificacaoTerminais.CarregarDispositivosPorCodigo(codigoDispositivo)).FirstOrDefault();

            // A missing device, or one in any other state, produces an empty list rather than
            // null, so callers can always enumerate the result.
            if (dispositivo == null || dispositivo.Ativo != statusDispositivo)
                return new List<string>();

            // Codes of every panel the device is linked to; the panel filter below narrows them to
            // panels that have a place.
            var codigosPaineis = _servicoBD.CarregarPorEspecificacoes<PainelDispositivos>(
                Especificacao.EspecificacaoTerminais.CarregarPainelPorCodigoDispositivo(codigoDispositivo))
                .Select(x => x.CodigoPainel)
                .ToList();

            // Panels outside the CarregarTodosPaineis specification, or with no CodigoLocal, drop
            // out. Distinct returns each place once, even when the device serves several panels
            // there.
            return _servicoBD.CarregarPorEspecificacoes<Paineis>(Especificacao.EspecificacaoTerminais.CarregarTodosPaineis())
                .Where(x => codigosPaineis.Contains(x.Codigo) && !string.IsNullOrEmpty(x.CodigoLocal))
                .Select(x => x.CodigoLocal)
                .Distinct()
                .ToList();
        }

        /// <summary>
        /// Devices of the company linked to a panel not deleted, with the panel they serve; a
        /// CodigoLocal given keeps only the panels of that place.
        /// </summary>
        private IQueryable<ObjetoValor.DispositivoEdicao> LoadQueryDispositivosInstalador(int codigoEmpresa, string codigoLocal)
        {
            // Company panels keyed by Codigo. An empty or null codigoLocal keeps all of them;
            // otherwise only panels whose CodigoLocal equals it exactly. ToDictionary throws if
            // two panels share a Codigo.
            var paineis = _servicoBD.CarregarPorEspecificacoes<Paineis>(Especificacao.EspecificacaoTerminais.CarregarTodosPaineis())
                .Where(x => x.CodigoEmpresa == codigoEmpresa)
                .ToList()
                .Where(x => string.IsNullOrEmpty(codigoLocal) || x.CodigoLocal == codigoLocal)
                .ToDictionary(x => x.Codigo);

            // Devices of the company keyed by Codigo, for the lookups in the projection below.
            var dispositivos = _servicoBD.CarregarPorEspecificacoes<DispositivosTerminal>(
                Especificacao.EspecificacaoTerminais.CarregarDispositivosPorEmpresa(codigoEmpresa))
                .ToList()
                .ToDictionary(x => x.Codigo);

            // Every panel-device link is loaded and then filtered in memory; a link is kept only
            // when both its panel and its device are among the filtered ones above.
            var vinculos = _servicoBD.CarregarTodos<PainelDispositivos>()
                .ToList()
                .Where(x => paineis.ContainsKey(x.CodigoPainel) && dispositivos.ContainsKey(x.CodigoDispositivo));

            // One item per kept link, so a device linked to two panels yields two items that
            // differ in CodigoPainel and Local. The dictionary indexers cannot miss, because the
            // filter above checked both keys. The list is wrapped with AsQueryable, so callers'
            // Where, OrderBy, Skip and Take run in memory.
            return vinculos
                .Select(x => new ObjetoValor.DispositivoEdicao()
                {
                    Codigo = x.CodigoDispositivo,
                    CodigoPainel = x.CodigoPainel,
                    CodigoEmpresa = codigoEmpresa,
                    Descricao = dispositivos[x.CodigoDispositivo].Descricao,
                    Local = paineis[x.CodigoPainel].DescricaoLocal,
                    Identificador = dispositivos[x.CodigoDispositivo].Identificador,
                    VinculadoPainel = Contexto.Terminais.Tipos.TiposLogicos.Verdadeiro,
                    Ativo = dispositivos[x.CodigoDispositivo].Ativo,
                    DataAtualizacaoStatus = dispositivos[x.CodigoDispositivo].DataAtualizacaoStatus
                })
                .ToList()
                .AsQueryable();
        }

        /// <summary>
        /// Panels not deleted, each with its company, device and template; Status is the device's
        /// Ativo, 0 when the panel has no device.
        /// </summary>
        private IQueryable<ObjetoValor.PainelAdministrativo> LoadQueryPaineis()
        {
            // Panels from the CarregarTodosPaineis specification; their codes limit the link and
            // template reads below.
            var paineis = _servicoBD.CarregarPorEspecificacoes<Paineis>(Especificacao.EspecificacaoTerminais.CarregarTodosPaineis()).ToList();
            var codigosPaineis = paineis.Select(x => x.Codigo).ToList();

            // All companies are loaded and keyed by Codigo so each panel can get its company
            // description without a query per panel.
            var empresas = _servicoBD.CarregarTodos<Empresa>().ToList().ToDictionary(x => x.Codigo);

            // Links of these panels, loaded with their device. When a panel has several links, the
            // first one returned is used as its device.
            var dispositivos = _servicoBD.CarregarTodos<PainelDispositivos>(x => x.Dispositivo)
                .Where(x => codigosPaineis.Contains(x.CodigoPainel))
                .ToList()
                .GroupBy(x => x.CodigoPainel)
                .ToDictionary(x => x.Key, x => x.First().Dispositivo);

            // Template configuration of each panel, loaded together with its Template. As with
            // devices, only the first configuration per panel is kept.
            var templates = _servicoBD.CarregarPorEspecificacoes<PainelTemplate>(
                    Especificacao.EspecificacaoTerminais.CarregarConfiguracaoTemplatePaineis(codigosPaineis), x => x.TemplateConfig.Template)
                .ToList()
                .GroupBy(x => x.CodigoPainel)
                .ToDictionary(x => x.Key, x => x.First().TemplateConfig);

            return paineis
                .Select(p =>
                {
                    Empresa empresa;
                    DispositivosTerminal dispositivo;
                    TemplateConfig templateConfig;
                    // TryGetValue leaves the out variable null when the key is missing, and the
                    // null-conditional reads below then turn into null or 0 instead of throwing.
                    empresas.TryGetValue(p.CodigoEmpresa, out empresa);
                    dispositivos.TryGetValue(p.Codigo, out dispositivo);
                    templates.TryGetValue(p.Codigo, out templateConfig);

                    var painel = new ObjetoValor.PainelAdministrativo()
                    {
                        Codigo = p.Codigo,
                        CodigoEmpresa = p.CodigoEmpresa,
                        DescricaoEmpresa = empresa?.Descricao,
                        CodigoLocal = p.CodigoLocal,
                        DescricaoLocal = p.DescricaoLocal,
                        Identificador = p.ConfigSerial,
                        Status = dispositivo?.Ativo ?? 0,
                        CodigoDispositivo = dispositivo?.Codigo ?? 0,
                        DescricaoDispositivo = dispositivo?.Descricao,
                        CodigoTemplate = templateConfig?.CodigoTemplate ?? 0,
                        DescricaoTemplate = templateConfig?.Template?.Descricao
                    };

                    // DataAtualizacaoStatus keeps its default value for panels without a device.
                    if (dispositivo != null)
                        painel.DataAtualizacaoStatus = dispositivo.DataAtualizacaoStatus;

                    return painel;
                })
                .ToList()
                .AsQueryable();
        }

        #endregion Instalador

        #region Memebros da Interface IDisposable

        /// <summary>
        /// Função para liberar os recursos utilizados
        /// </summary>
        public void Dispose()
        {
            // Both services are disposed by this instance; the null checks allow either one to
            // have been passed as null.
            if (_servicoBD != null)
            {
                _servicoBD.Dispose();
            }

            if (_servicoComum != null)
            {
                _servicoComum.Dispose();
            }



        }

        #endregion

        #region Métodos Auxiliares

        /// <summary>
        /// Metodo que carrega as informações para montar o obj de consulta da Tabela Vertical
        /// </summary>
        /// <param name="nomeTabela">Enum de Tabelas</param>
        /// <param name="nomeCampoChave">Nome do Campo Chave do Objeto que será montado</param>
        public Dominio.Terminais.ObjetoValor.ConfiguracaoConsultaTabelaVertical
            CarregarConfiguracaoTabelaVertical(int codigoEmpresa, Enumeradores.Mnemonicos.Tabelas nomeTabela, string nomeCampoChave)
        {
            // Loads every application configuration with its tables and fields, then keeps the one
            // whose NomeAplicativo equals the description of the Terminais application and whose
            // CodigoEmpresa matches. A company without it gets null.
            var configuracaoApp = _servicoBD
              .CarregarTodos<EntidadesConfigTabelas.ConfiguracaoApp>(x => x.ConfiguracaoAppTabela.Select(y => y.ConfiguracaoAppTabelaCampo))
              .FirstOrDefault(x => x.NomeAplicativo.Equals(Enumeradores.Mnemonicos.Aplicacao.Terminais.Descricao()) && x.CodigoEmpresa == codigoEmpresa);

            if (configuracaoApp != null)
            {
                // Table identifiers are trimmed before comparing with the enum description, so
                // padded values stored in the database still match. A missing table also gives
                // null.
                var tbTabelaVertical = configuracaoApp.ConfiguracaoAppTabela.FirstOrDefault(x => x.Identificador.Trim().Equals(nomeTabela.Descricao()));
                if (tbTabelaVertical != null)
                {
                    var config = new Dominio.Terminais.ObjetoValor.ConfiguracaoConsultaTabelaVertical() { ConfiguracaoAppTabela = tbTabelaVertical, CodigoTabela = tbTabelaVertical.CodigoTabelaVertical };

                    // First throws when the table has no field marked Chave, so every configured
                    // vertical table needs exactly the key field its consumers read.
                    var campoChave = tbTabelaVertical.ConfiguracaoAppTabelaCampo.First(x => x.TipoCampoChaveRetorno == (int)TipoCampoChaveRetorno.Chave);
                    // CodigosChave maps the key field's code to its field type. Readers later
                    // treat type 1 as text and any other type as an integer.
                    config.CodigosChave[campoChave.CodigoCampoTabelaVertical] = campoChave.TipoCampoTabelaVertical;

                    // Every field marked Retorno, mapped from code to type. ToDictionary throws if
                    // the same field code appears twice.
                    var codigosRetorno = tbTabelaVertical.ConfiguracaoAppTabelaCampo
                    .Where(x => x.TipoCampoChaveRetorno == (int)TipoCampoChaveRetorno.Retorno)
                    .ToDictionary(x => x.CodigoCampoTabelaVertical, x => x.TipoCampoTabelaVertical);

                    config.CodigosRetorno = codigosRetorno;

                    // nomeCampoChave is the property name that CarregarEntidadeTabelaVertical
                    // fills with the key value through reflection.
                    config.NomeCampoChave = nomeCampoChave;

                    return config;
                }
            }

            // Reached when either the application configuration or the table configuration is
            // missing.
            return null;
        }

        /// <summary>
        /// Metodo para carregar os dados da tabela vertical
        /// </summary>
        /// <typeparam name="T">Tipo de objeto que irá retornar</typeparam>
        /// <param name="codigoTabela">Codigo da tabela</param>
        /// <param name="nomeCampoChave">Nome do campo chave</param>
        /// <param name="codigosChave">Codigo dos campos chaves</param>
        /// <param name="codigosRetorno">Codigo dos campos retorno</param>
        /// <param name="separador">Separador de string</param>
        private IEnumerable<T> CarregarEntidadeTabelaVertical<T>
            (int codigoTabela, string nomeCampoChave, Dictionary<int, int> codigosChave, Dictionary<int, int> codigosRetorno, string separador) where T : class
        {

            // An iterator, so nothing runs until the caller enumerates; each enumeration repeats
            // both queries. codigos holds one row per group with the value of the key field.
            var codigos = _servicoBD.CarregarPorEspecificacoes<EntidadesTabelaVertical.TabelaVerticalRepositorio>(
                Especificacao.EspecificacaoTerminais.CarregarCodigosPorEmpresaTabelaVertical(codigoTabela, codigosChave.First().Key)).ToList();

            // All return-field rows of the table. They are filtered by group in memory for each
            // key row below.
            var descricoes = _servicoBD.CarregarPorEspecificacoes<EntidadesTabelaVertical.TabelaVerticalRepositorio>(
                Especificacao.EspecificacaoTerminais.CarregarDescricaoPorEmpresaTabelaVertical(codigoTabela, codigosRetorno.Select(c => c.Key).ToArray())).ToList();

            // T needs a parameterless constructor for Activator, and writable properties named
            // nomeCampoChave, CodigoGrupo and Descricao. If one is missing, GetProperty returns
            // null and SetValue fails with NullReferenceException during enumeration.
            var tipo = typeof(T);
            var propriedadeNome = tipo.GetProperty(nomeCampoChave);
            var propriedadeCodigoGrupo = tipo.GetProperty("CodigoGrupo");
            var propriedadeDescricao = tipo.GetProperty("Descricao");


            foreach (var item in codigos)
            {
                var retorno = Activator.CreateInstance<T>();
                // Field type 1 stores its value in ValorString and any other type in ValorInteiro,
                // so the key property must accept that value's type.
                if (codigosChave[item.CodigoCampo] == 1)
                {
                    propriedadeNome.SetValue(retorno, item.ValorString);
                }
                else
                {
                    propriedadeNome.SetValue(retorno, item.ValorInteiro);
                }
                propriedadeCodigoGrupo.SetValue(retorno, item.CodigoGrupo);

                // Descricao joins the group's return values ordered by row Codigo. For example,
                // group 5 with rows 10 "101" and 11 "Centro" gives "101 Centro" with the space
                // separator.
                var descricao = string.Join(separador, descricoes.Where(c => c.CodigoGrupo == item.CodigoGrupo)
                                                                    .OrderBy(c => c.Codigo)
                                                                    .Select(c => (codigosRetorno[c.CodigoCampo] == 1 ? c.ValorString : c.ValorInteiro.ToString())).ToList());

                propriedadeDescricao.SetValue(retorno, descricao);

                // Yields one object per key row, so duplicate key rows for a group produce
                // duplicate objects.
                yield return retorno;
            }
        }

        /// <summary>
        /// Metodo para carregar os dados da tabela vertical
        /// </summary>
        /// <typeparam name="T">Tipo de objeto que irá retornar</typeparam>
        /// <param name="codigoTabela">Codigo da tabela</param>
        /// <param name="nomeCampoChave">Nome do campo chave</param>
        /// <param name="codigosChave">Codigo dos campos chaves</param>
        /// <param name="codigosRetorno">Codigo dos campos retorno</param>
        /// <param name="campoRetorno">Campo enum para ser carregado da base, caso nao seja o segundo campo de retorno</param>
        private IEnumerable<T> CarregarEntidadeTabelaVertical<T>
            (int codigoTabela, string nomeCampoChave, Dictionary<int, int> codigosChave, Dictionary<int, int> codigosRetorno, Enumeradores.Mnemonicos.CamposLinhas campoRetorno) where T : class
        {

            // Same lazy key and return-field queries as the overload above; this one uses a single
            // return field instead of joining them all.
            var codigos = _servicoBD.CarregarPorEspecificacoes<EntidadesTabelaVertical.TabelaVerticalRepositorio>(
                Especificacao.EspecificacaoTerminais.CarregarCodigosPorEmpresaTabelaVertical(codigoTabela, codigosChave.First().Key)).ToList();

            var descricoes = _servicoBD.CarregarPorEspecificacoes<EntidadesTabelaVertical.TabelaVerticalRepositorio>(
                Especificacao.EspecificacaoTerminais.CarregarDescricaoPorEmpresaTabelaVertical(codigoTabela, codigosRetorno.Select(c => c.Key).ToArray())).ToList();

            // Finds the configured field whose mnemonic matches campoRetorno within this vertical
            // table. Its CodigoCampoTabelaVertical selects the description row of each group.
            EntidadesConfigTabelas.ConfiguracaoAppTabelaCampo codigoCampo = _servicoBD.CarregarPorEspecificacoes<ConfiguracaoAppTabelaCampo>(
                Especificacao.EspecificacaoTerminais.CarregarCodigoCampoMnemonico(campoRetorno.Descricao(), codigoTabela)).FirstOrDefault();

            var tipo = typeof(T);
            var propriedadeNome = tipo.GetProperty(nomeCampoChave);
            var propriedadeCodigoGrupo = tipo.GetProperty("CodigoGrupo");
            var propriedadeDescricao = tipo.GetProperty("Descricao");


            // Each row is filled inside the try. Any exception is logged and the object is still
            // yielded with whatever properties were set before the failure.
            foreach (var item in codigos)
            {
                var retorno = Activator.CreateInstance<T>();
                // The key value, CodigoGrupo and Descricao are filled by the same reflection and
                // type-1 rules as the overload with a separator.
                try
                {
                    if (codigosChave[item.CodigoCampo] == 1)
                    {
                        propriedadeNome.SetValue(retorno, item.ValorString);
                    }
                    else
                    {
                        propriedadeNome.SetValue(retorno, item.ValorInteiro);
                    }

                    propriedadeCodigoGrupo.SetValue(retorno, item.CodigoGrupo);

                    // Takes the first row of the same group for the chosen field. If none exists,
                    // Descricao stays unset and a warning is logged.
                    var descricao = descricoes.FirstOrDefault(c => (c.CodigoGrupo == item.CodigoGrupo && c.CodigoCampo == codigoCampo.CodigoCampoTabelaVertical));
                    if (descricao != null)
                    {
                        propriedadeDescricao.SetValue(retorno, (codigosRetorno[descricao.CodigoCampo] == 1 ? descricao.ValorString : descricao.ValorInteiro.ToString()));
                    }
                    else
                        InfraEstrutura.Logger.Warning("Tabela vertical sem descrição!");
                }
                catch (Exception e)
                {
                    // Errors stop filling the current object only; the loop continues with the
                    // next key row.
                    InfraEstrutura.Logger.Error(e);
                }

                yield return retorno;
            }
        }

        /// <summary>
        /// Column settings of the panel's template. The Exibe flags turn TiposLogicos values into
        /// booleans, and null is returned when the panel has no template configuration.
        /// </summary>
        public ConfiguracaoColunas CarregarConfiguracaoColunasPorCodigoPainel(int codigoPainel)
        {
            // Only the first PainelTemplate of the panel is used, loaded with its Colunas
            // collection.
            var colunas = _servicoBD.CarregarPorEspecificacoes<PainelTemplate>(
                Especificacao.EspecificacaoTerminais.CarregarConfiguracaoTemplate(codigoPainel), x => x.TemplateConfig.Colunas).FirstOrDefault();

            if (colunas == null)
                return null;

            // Every column row is projected, but Last() returns only the final one in collection
            // order. It needs at least one row; an empty Colunas makes it throw.
            return colunas.TemplateConfig.Colunas
                .Select((_TemplateConfigColunas) =>
                    new ConfiguracaoColunas
                    {
                        Codigo = _TemplateConfigColunas.Codigo,
                        CodigoTemplateConfig = _TemplateConfigColunas.CodigoTemplateConfig,
                        DescricaoHorario = _TemplateConfigColunas.DescricaoHorario,
                        ExibeHorario = _TemplateConfigColunas.ExibeHorario == Contexto.Terminais.Tipos.TiposLogicos.Verdadeiro,
                        DescricaoLinha = _TemplateConfigColunas.DescricaoLinha,
                        ExibeLinha = _TemplateConfigColunas.ExibeLinha == Contexto.Terminais.Tipos.TiposLogicos.Verdadeiro,
                        DescricaoOrigem = _TemplateConfigColunas.DescricaoOrigem,
                        ExibeOrigem = _TemplateConfigColunas.ExibeOrigem == Contexto.Terminais.Tipos.TiposLogicos.Verdadeiro,
                        DescricaoDestino = _TemplateConfigColunas.DescricaoDestino,
                        ExibeDestino = _TemplateConfigColunas.ExibeDestino == Contexto.Terminais.Tipos.TiposLogicos.Verdadeiro,
                        DescricaoCadeirante = _TemplateConfigColunas.DescricaoCadeirante,
                        ExibeCadeirante = _TemplateConfigColunas.ExibeCadeirante == Contexto.Terminais.Tipos.TiposLogicos.Verdadeiro,
                        DescricaoProximoTerminal = _TemplateConfigColunas.DescricaoProximoTerminal,
                        ExibeProximoTerminal = _TemplateConfigColunas.ExibeProximoTerminal == Contexto.Terminais.Tipos.TiposLogicos.Verdadeiro,
                        DescricaoChegadaPrevistaUm = _TemplateConfigColunas.DescricaoChegadaPrevistaUm,
                        ExibeChegadaPrevistaUm = _TemplateConfigColunas.ExibeChegadaPrevistaUm == Contexto.Terminais.Tipos.TiposLogicos.Verdadeiro,
                        DescricaoChegadaPrevistaDois = _TemplateConfigColunas.DescricaoChegadaPrevistaDois,
                        ExibeChegadaPrevistaDois = _TemplateConfigColunas.ExibeChegadaPrevistaDois == Contexto.Terminais.Tipos.TiposLogicos.Verdadeiro,
                        DescricaoChegadaPrevistaTres = _TemplateConfigColunas.DescricaoChegadaPrevistaTres,
                        ExibeChegadaPrevistaTres = _TemplateConfigColunas.ExibeChegadaPrevistaTres == Contexto.Terminais.Tipos.TiposLogicos.Verdadeiro,
                        DescricaoTipo = _TemplateConfigColunas.DescricaoTipo,
                        ExibeTipo = _TemplateConfigColunas.ExibeTipo == Contexto.Terminais.Tipos.TiposLogicos.Verdadeiro,
                        DescricaoAproximacao = _TemplateConfigColunas.DescricaoAproximacao,
                        ExibeAproximacao = _TemplateConfigColunas.ExibeAproximacao == Contexto.Terminais.Tipos.TiposLogicos.Verdadeiro,
                        DescricaoTextoAproximado = _TemplateConfigColunas.DescricaoTextoAproximado,
                        ExibeTextoAproximado = _TemplateConfigColunas.ExibeTextoAproximado == Contexto.Terminais.Tipos.TiposLogicos.Verdadeiro,
                        DescricaoTextoDentroTerminal = _TemplateConfigColunas.DescricaoTextoDentroTerminal,
                        ExibeTextoDentroTerminal = _TemplateConfigColunas.ExibeTextoDentroTerminal == Contexto.Terminais.Tipos.TiposLogicos.Verdadeiro,
                        DescricaoDistancia = _TemplateConfigColunas.DescricaoDistancia,
                        ExibeDistancia = _TemplateConfigColunas.ExibeDistancia == Contexto.Terminais.Tipos.TiposLogicos.Verdadeiro,
                        Arredondar = _TemplateConfigColunas.Arredondar == Contexto.Terminais.Tipos.TiposLogicos.Verdadeiro,
                        DescricaoPlataforma = _TemplateConfigColunas.DescricaoPlataforma,
                        ExibePlataforma = _TemplateConfigColunas.ExibePlataforma == Contexto.Terminais.Tipos.TiposLogicos.Verdadeiro,
                        DescricaoVeiculo = _TemplateConfigColunas.DescricaoVeiculo,
                        ExibeVeiculo = _TemplateConfigColunas.ExibeVeiculo == Contexto.Terminais.Tipos.TiposLogicos.Verdadeiro,
                        ExibirIcone = _TemplateConfigColunas.ExibeIcone == Contexto.Terminais.Tipos.TiposLogicos.Verdadeiro,
                        ExibeIdentificadorVeiculo = _TemplateConfigColunas.ExibeIdentificadorVeiculo == Contexto.Terminais.Tipos.TiposLogicos.Verdadeiro,
                        ExibeIdentificadorLinha = _TemplateConfigColunas.ExibeIdentificadorLinha == Contexto.Terminais.Tipos.TiposLogicos.Verdadeiro,
                        Ordem = _TemplateConfigColunas.Ordem,
                        Ordenacao = _TemplateConfigColunas.Ordenacao
                    }).Last();
        }

        /// <summary>
        /// Company block of the panel's screen: logo file name, whether a logo exists and its image
        /// URL. Null without template configuration.
        /// </summary>
        public Dominio.Terminais.ObjetoValor.PainelFinal.ConfiguracaoEmpresa CarregarConfiguracaoEmpresaPorCodigoPainel(int codigoPainel)
        {
            var empresa = _servicoBD.CarregarPorEspecificacoes<PainelTemplate>(
                Especificacao.EspecificacaoTerminais.CarregarConfiguracaoTemplate(codigoPainel), x => x.TemplateConfig.Empresa).FirstOrDefault();

            if (empresa == null)
                return null;

            // ToList copies only references, so this ForEach writes CodigoPainel onto the loaded
            // TemplateConfigEmpresa entities themselves.
            empresa.TemplateConfig.Empresa.ToList().ForEach(x => x.CodigoPainel = codigoPainel.ToString());

            // ExibeImagemEmpresa is true only when Logotipo is non-null, even if the array is
            // empty. EstadoImg always starts false. Last() keeps the final row and needs at least
            // one.
            var retorno = empresa.TemplateConfig.Empresa
                .Select((_TemplateConfigEmpresa) => new Dominio.Terminais.ObjetoValor.PainelFinal.ConfiguracaoEmpresa
                {
                    Codigo = _TemplateConfigEmpresa.Codigo,
                    CodigoTemplateConfig = _TemplateConfigEmpresa.CodigoTemplateConfig,
                    NomeArquivo = _TemplateConfigEmpresa.NomeArquivo,
                    ExibeImagemEmpresa = _TemplateConfigEmpresa.Logotipo != null,
                    EstadoImg = false,
                    UrlImagemEmpresa = _TemplateConfigEmpresa.UrlImagemEmpresa
                }
                ).Last();

            // The value object does not receive CodigoPainel from the projection, so it is set
            // here as text.
            retorno.CodigoPainel = codigoPainel.ToString();

            return retorno;
        }

        /// <summary>
        /// Visualisation settings of the panel's template, with the hour limit for predicted
        /// arrivals and the company code the panel uses.
        /// </summary>
        public Dominio.Terminais.ObjetoValor.PainelFinal.ConfiguracaoVisualizacao CarregarConfiguracaoVisualizacaoPorCodigoPainel(int codigoPainel)
        {
            var visualizacao = _servicoBD.CarregarPorEspecificacoes<PainelTemplate>(
               Especificacao.EspecificacaoTerminais.CarregarConfiguracaoTemplate(codigoPainel), x => x.TemplateConfig.Visualizacao).FirstOrDefault();

            // The panel and its company are read before the template null check. A missing panel
            // returns null. CodigoEmpresa prefers the planning company code and falls back
            // to the panel's company.
            Paineis paineis = _servicoBD.CarregarPorCodigo<Paineis>(codigoPainel);
            Empresa empresa = paineis != null ? _servicoBD.CarregarPorCodigo<Empresa>(paineis.CodigoEmpresa) : null;

            if (visualizacao == null || paineis == null)
                return null;

            // Carrega o limite máximo da Aplicação, se não existir carrega 4 por default
            int limiteMaxChegadaPrevisaoHora;
            // A missing key and a non-numeric value both fall back to 4; for example, "6" gives 6
            // and "abc" gives 4.
            if (!int.TryParse(ConfigurationManager.AppSettings["LimiteMaxChegadaPrevisaoHoraTerminal"], out limiteMaxChegadaPrevisaoHora))
                limiteMaxChegadaPrevisaoHora = 4;

            // As with the other blocks, only the last visualisation row is returned, and at least
            // one row must exist.
            return visualizacao.TemplateConfig.Visualizacao
                .Select((_TemplateConfigVisualizacao) => new Dominio.Terminais.ObjetoValor.PainelFinal.ConfiguracaoVisualizacao
                {
                    Codigo = _TemplateConfigVisualizacao.Codigo,
                    CodigoTemplateConfig = _TemplateConfigVisualizacao.CodigoTemplateConfig,
                    TituloPagina = _TemplateConfigVisualizacao.TituloPagina,
                    ExibirChegadaPrevisao = _TemplateConfigVisualizacao.ExibirChegadaPrevisao == Contexto.Terminais.Tipos.TiposLogicos.Verdadeiro,
                    ExibirTempoReal = _TemplateConfigVisualizacao.ExibirTempoReal == Contexto.Terminais.Tipos.TiposLogicos.Verdadeiro,
                    IconeTempoReal = _TemplateConfigVisualizacao.IconeTempoReal == Contexto.Terminais.Tipos.TiposLogicos.Verdadeiro,
                    TempoPaginacao = _TemplateConfigVisualizacao.TempoPaginacao,
                    ConsiderarEnlaces = _TemplateConfigVisualizacao.ConsiderarEnlaces,
                    LimiteMaxChegadaPrevisaoHora = limiteMaxChegadaPrevisaoHora,
                    CodigoEmpresa = empresa.CodigoEmpresaPlanejamento ?? paineis.CodigoEmpresa,
                    ExibeDataPrevisao = _TemplateConfigVisualizacao.ExibeDataPrevisao == Contexto.Terminais.Tipos.TiposLogicos.Verdadeiro
                }
                ).Last();
        }

        /// <summary>
        /// Colour settings for each platform shown on the panel: every active platform appears,
        /// with the template's colours when configured and default colours otherwise. Null when the
        /// panel has no template configuration.
        /// </summary>
        public IEnumerable<ObjetoValor.PainelFinal.ConfiguracaoPlataforma> CarregarConfiguracaoPlataformaPorCodigoPainel(int codigoPainel)
        {
            var plataformas = _servicoBD.CarregarPorEspecificacoes<PainelTemplate>(
                Especificacao.EspecificacaoTerminais.CarregarConfiguracaoTemplate(codigoPainel), x => x.TemplateConfig.Plataforma).FirstOrDefault();

            #region Registros duplicados sendo retornados Painel 25.18.09.01

            // The platform list comes from CarregarPlataformas, which returns each platform code
            // once, so the join below produces no duplicates on the platform side.
            List<LinhaPlataforma> linhaPlataformas = CarregarPlataformas();

            #endregion Registros duplicados sendo retornados Painel 25.18.09.01

            // CarregarPlataformas always returns a list, so in practice only a missing template
            // gives null.
            if (plataformas == null || linhaPlataformas == null)
                return null;

            // A left join from active platforms to template rows, comparing codes as text.
            // Template rows for platforms that are not active are dropped, and a platform with two
            // template rows appears twice.
            return (from tp in linhaPlataformas
                           join p in plataformas.TemplateConfig.Plataforma.Where(x => x.CodigoPlatafoma != null) on tp.IdentificacaoPlataforma equals p.CodigoPlatafoma.ToString() into leftjoin
                           from p in leftjoin.DefaultIfEmpty()
                           select new ObjetoValor.PainelFinal.ConfiguracaoPlataforma()
                           {
                               // Unconfigured platforms get Codigo 0 and the default colours. For
                               // example, with platforms "1" and "2" and only "2" configured, "1"
                               // gets #4B8CAD and #FFFFFF. The final order is by string, so "10"
                               // sorts before "2".
                               Codigo = p != null ? p.Codigo : 0,
                               CodigoTemplateConfig = p != null ? p.CodigoTemplateConfig : 0,
                               CodigoPlatafoma = tp.IdentificacaoPlataforma,
                               CorFundo = p != null ? p.CorFundo : "#4B8CAD",
                               CorFonte = p != null ? p.CorFonte : "#FFFFFF"
                           }).OrderBy(p => p.CodigoPlatafoma)
                .ToList();
        }

        /// <summary>
        /// Footer settings of the panel's template: planned departures and up to three custom
        /// messages with images. Null without template configuration.
        /// </summary>
        public Dominio.Terminais.ObjetoValor.PainelFinal.ConfiguracaoRodaPe CarregarConfiguracaoRodaPePorCodigoPainel(int codigoPainel)
        {
            var rodape = _servicoBD.CarregarPorEspecificacoes<PainelTemplate>(
                Especificacao.EspecificacaoTerminais.CarregarConfiguracaoTemplate(codigoPainel), x => x.TemplateConfig.Rodape).FirstOrDefault();

            if (rodape == null)
                return null;

            // Writes the panel code onto the loaded footer entities, as the company block does.
            rodape.TemplateConfig.Rodape.ToList().ForEach(x => x.CodigoPainel = codigoPainel.ToString());

            // Each image is shown only when its array is non-null and has at least one byte.
            // Last() keeps the final footer row and needs at least one.
            var retorno = rodape.TemplateConfig.Rodape.Select((_TemplateConfigRodaPe) => new Dominio.Terminais.ObjetoValor.PainelFinal.ConfiguracaoRodaPe
            {
                Codigo = _TemplateConfigRodaPe.Codigo,
                CodigoTemplateConfig = _TemplateConfigRodaPe.CodigoTemplateConfig,
                ExibirSaidasPrevistas = _TemplateConfigRodaPe.ExibirSaidasPrevistas == Contexto.Terminais.Tipos.TiposLogicos.Verdadeiro,
                TituloSecaoSaidasPrevistas = _TemplateConfigRodaPe.TituloSecaoSaidasPrevistas,
                TempoSaidasIntervaloSaidasPrevistas = _TemplateConfigRodaPe.TempoSaidasIntervaloSaidasPrevistas,
                TempoPaginacaoSaidasPrevistas = _TemplateConfigRodaPe.TempoPaginacaoSaidasPrevistas,
                ExibirLinhaSaidasPrevistas = _TemplateConfigRodaPe.ExibirLinhaSaidasPrevistas == Contexto.Terminais.Tipos.TiposLogicos.Verdadeiro,
                ExibirHorarioSaidasPrevistas = _TemplateConfigRodaPe.ExibirHorarioSaidasPrevistas == Contexto.Terminais.Tipos.TiposLogicos.Verdadeiro,
                ExibirIconeVeiculoSaidasPrevistas = _TemplateConfigRodaPe.ExibirIconeVeiculoSaidasPrevistas == Contexto.Terminais.Tipos.TiposLogicos.Verdadeiro,
                ExibirIdentificadorVeiculoSaidasPrevistas = _TemplateConfigRodaPe.ExibirIdentificadorVeiculoSaidasPrevistas == Contexto.Terminais.Tipos.TiposLogicos.Verdadeiro,
                ExibirPlataformaSaidasPrevistas = _TemplateConfigRodaPe.ExibirPlataformaSaidasPrevistas == Contexto.Terminais.Tipos.TiposLogicos.Verdadeiro,
                ExibirMensagensCustomizaveis = _TemplateConfigRodaPe.ExibirMensagensCustomizaveis == Contexto.Terminais.Tipos.TiposLogicos.Verdadeiro,
                TituloSecaoMensagensCustomizaveis = _TemplateConfigRodaPe.TituloSecaoMensagensCustomizaveis,
                TempoMensagensCustomizaveis = _TemplateConfigRodaPe.TempoMensagensCustomizaveis,
                MensagemUmMensagensCustomizaveis = _TemplateConfigRodaPe.MensagemUmMensagensCustomizaveis,
                MensagemDoisMensagensCustomizaveis = _TemplateConfigRodaPe.MensagemDoisMensagensCustomizaveis,
                MensagemTresMensagensCustomizaveis = _TemplateConfigRodaPe.MensagemTresMensagensCustomizaveis,
                NomeImagemUmMensagensCustomizaveis = _TemplateConfigRodaPe.NomeImagemUmMensagensCustomizaveis,
                NomeImagemDoisMensagensCustomizaveis = _TemplateConfigRodaPe.NomeImagemDoisMensagensCustomizaveis,
                NomeImagemTresMensagensCustomizaveis = _TemplateConfigRodaPe.NomeImagemTresMensagensCustomizaveis,
                ImagemUmMensagensCustomizaveis = _TemplateConfigRodaPe.ImagemUmMensagensCustomizaveis,
                ImagemDoisMensagensCustomizaveis = _TemplateConfigRodaPe.ImagemDoisMensagensCustomizaveis,
                ImagemTresMensagensCustomizaveis = _TemplateConfigRodaPe.ImagemTresMensagensCustomizaveis,
                ExibeImagemUmMensagensCustomizaveis = _TemplateConfigRodaPe.ImagemUmMensagensCustomizaveis != null && _TemplateConfigRodaPe.ImagemUmMensagensCustomizaveis.Length > 0,
                ExibeImagemDoisMensagensCustomizaveis = _TemplateConfigRodaPe.ImagemDoisMensagensCustomizaveis != null && _TemplateConfigRodaPe.ImagemDoisMensagensCustomizaveis.Length > 0,
                ExibeImagemTresMensagensCustomizaveis = _TemplateConfigRodaPe.ImagemTresMensagensCustomizaveis != null && _TemplateConfigRodaPe.ImagemTresMensagensCustomizaveis.Length > 0,
                UrlImagemUmMensagensCustomizaveis = _TemplateConfigRodaPe.UrlImagemUmMensagensCustomizaveis,
                UrlImagemDoisMensagensCustomizaveis = _TemplateConfigRodaPe.UrlImagemDoisMensagensCustomizaveis,
                UrlImagemTresMensagensCustomizaveis = _TemplateConfigRodaPe.UrlImagemTresMensagensCustomizaveis
            }).Last();

            // CodigoPainel is stored as text on the footer value object.
            retorno.CodigoPainel = codigoPainel.ToString();

            return retorno;
        }

        /// <summary>
        /// Colours and options of the header, grid and footer. Null when the panel has no template
        /// configuration.
        /// </summary>
        public Dominio.Terminais.ObjetoValor.PainelFinal.ConfiguracaoLayout CarregarConfiguracaoLayoutPorCodigoPainel(int codigoPainel)
        {
            var layout = _servicoBD.CarregarPorEspecificacoes<PainelTemplate>(
                Especificacao.EspecificacaoTerminais.CarregarConfiguracaoTemplate(codigoPainel), x => x.TemplateConfig.Layout).FirstOrDefault();

            if (layout == null)
                return null;

            // The panel code is written onto the loaded layout entities as text before the
            // projection.
            layout.TemplateConfig.Layout.ToList().ForEach(x => x.CodigoPainel = codigoPainel.ToString());

            var retorno = layout.TemplateConfig.Layout
                .Select((_TemplateConfigLayout) => new ConfiguracaoLayout
                {
                    Codigo = _TemplateConfigLayout.Codigo,
                    CodigoTemplateConfig = _TemplateConfigLayout.CodigoTemplateConfig,
                    CabecalhoBackground = _TemplateConfigLayout.CabecalhoBackground,
                    CabecalhoCorFonte = _TemplateConfigLayout.CabecalhoCorFonte,
                    CabecalhoCorNumPagina = _TemplateConfigLayout.CabecalhoCorNumPagina,
                    CabecalhoPaginador = _TemplateConfigLayout.CabecalhoPaginador,
                    CabecalhoTituloPainelRelogio = _TemplateConfigLayout.CabecalhoTituloPainelRelogio,
                    GridBackgroundColunas = _TemplateConfigLayout.GridBackgroundColunas,
                    GridCorFontePrincipal = _TemplateConfigLayout.GridCorFontePrincipal,
                    GridCorFonteSecundaria = _TemplateConfigLayout.GridCorFonteSecundaria,
                    GridCorLinha1 = _TemplateConfigLayout.GridCorLinha1,
                    GridCorLinha2 = _TemplateConfigLayout.GridCorLinha2,
                    GridCorTituloColunas = _TemplateConfigLayout.GridCorTituloColunas,
                    GridLinhas = _TemplateConfigLayout.GridLinhas,
                    GridTituloColuna = _TemplateConfigLayout.GridTituloColuna,
                    RodapeBackground = _TemplateConfigLayout.RodapeBackground,
                    RodapeCorFontePrincipal = _TemplateConfigLayout.RodapeCorFontePrincipal,
                    RodapeCorFonteSecundaria = _TemplateConfigLayout.RodapeCorFonteSecundaria,
                    RodapeHorario = _TemplateConfigLayout.RodapeHorario,
                    RodapeLinhaPlataforma = _TemplateConfigLayout.RodapeLinhaPlataforma
                }).Last();

            // Here CodigoPainel is assigned as an int, while the footer and company blocks take a
            // string.
            retorno.CodigoPainel = codigoPainel;

            return retorno;
        }

        /// <summary>
        /// Distinct platform codes of line links that are active ("T") and not deleted ("F"),
        /// skipping null and empty values. Each is wrapped in a LinhaPlataforma.
        /// </summary>
        public List<LinhaPlataforma> CarregarPlataformas()
        {
            // All LinhaEnlace rows are loaded before these filters, and Distinct removes repeated
            // platform codes.
            var plataformas = _servicoBD.CarregarTodos<LinhaEnlace>()
              .Where(x =>
                    x.Apagado == "F" &&
                    x.Ativo == "T" &&
                    x.Plataforma != null &&
                    x.Plataforma != string.Empty)
              .Select(x => x.Plataforma)
              .Distinct()
              .ToList();

            return plataformas.Select(l => new LinhaPlataforma() { IdentificacaoPlataforma = l }).ToList();
        }

        /// <summary>
        /// Returns the panel's full template entity with every settings collection filled and
        /// display flags computed, ready to be sent whole to the panel.
        /// </summary>
        public ContextoTerminais.Entidades.PainelTemplate ConsultaConfiguracoesPainel(int codigoPainel)
        {
            // First read: columns, company, layout and platforms.
            var template = _servicoBD.CarregarPorEspecificacoes<ContextoTerminais.Entidades.PainelTemplate>(
                Especificacao.EspecificacaoTerminais.CarregarConfiguracaoTemplate(codigoPainel),
                x => x.TemplateConfig.Colunas,
                x => x.TemplateConfig.Empresa,
                x => x.TemplateConfig.Layout,
                x => x.TemplateConfig.Plataforma).FirstOrDefault();

            // Second read of the same template for footer, template and visualisation; those
            // collections are then copied onto the first result.
            var templateComplementar = _servicoBD.CarregarPorEspecificacoes<ContextoTerminais.Entidades.PainelTemplate>(
                Especificacao.EspecificacaoTerminais.CarregarConfiguracaoTemplate(codigoPainel),
                x => x.TemplateConfig.Rodape,
                x => x.TemplateConfig.Template,
                x => x.TemplateConfig.Visualizacao).FirstOrDefault();

            // Both reads must find the template, or null is returned.
            if (template == null || templateComplementar == null)
                return null;

            #region Rodape

            // The footer rows are moved from the second read, and their flags are computed on
            // those entities.
            template.TemplateConfig.Rodape = templateComplementar.TemplateConfig.Rodape;
            // Same rules as CarregarConfiguracaoRodaPePorCodigoPainel: the panel code as text, and
            // each image shown only when its array has at least one byte.
            template.TemplateConfig.Rodape.ToList().ForEach(x =>
            {
                x.CodigoPainel = codigoPainel.ToString();
                x.ExibeImagemUmMensagensCustomizaveis = x.ImagemUmMensagensCustomizaveis != null && x.ImagemUmMensagensCustomizaveis.Length > 0;
                x.ExibeImagemDoisMensagensCustomizaveis = x.ImagemDoisMensagensCustomizaveis != null && x.ImagemDoisMensagensCustomizaveis.Length > 0;
                x.ExibeImagemTresMensagensCustomizaveis = x.ImagemTresMensagensCustomizaveis != null && x.ImagemTresMensagensCustomizaveis.Length > 0;
            });

            #endregion Rodape

            #region Empresa

            // The company rows get the panel code, and ExibeImagemEmpresa is true whenever
            // Logotipo is non-null.
            template.TemplateConfig.Empresa.ToList().ForEach(x =>
            {
                x.CodigoPainel = codigoPainel.ToString();
                x.ExibeImagemEmpresa = x.Logotipo != null;
            });

            #endregion Empresa

            #region Template

            // The template and visualisation come from the second read, the same way the footer
            // did.
            template.TemplateConfig.Template = templateComplementar.TemplateConfig.Template;

            #endregion Template

            #region Visualizacao

            template.TemplateConfig.Visualizacao = templateComplementar.TemplateConfig.Visualizacao;

            #endregion Visualizacao

            #region Plataforma

            // A null platform collection becomes an empty list, so the join below always has a
            // sequence to read.
            template.TemplateConfig.Plataforma = template.TemplateConfig.Plataforma ?? new List<TemplateConfigPlataforma>();

            #region Registros duplicados sendo retornados Painel 25.18.09.01

            List<LinhaPlataforma> linhaPlataformas = CarregarPlataformas();

            #endregion Registros duplicados sendo retornados Painel 25.18.09.01

            if (template == null || linhaPlataformas == null)
                return null;

            // Same left join as CarregarConfiguracaoPlataformaPorCodigoPainel, producing new
            // TemplateConfigPlataforma entities that replace the loaded collection. Active
            // platforms without configuration get Codigo 0 and the default colours.
            template.TemplateConfig.Plataforma = (from tp in linhaPlataformas
                                                  join p in template.TemplateConfig.Plataforma.Where(x => x.CodigoPlatafoma != null) on tp.IdentificacaoPlataforma equals p.CodigoPlatafoma.ToString() into leftjoin
                                                  from p in leftjoin.DefaultIfEmpty()
                                                  select new ContextoTerminais.Entidades.TemplateConfigPlataforma()
                                                  {
                                                      Codigo = p != null ? p.Codigo : 0,
                                                      CodigoTemplateConfig = p != null ? p.CodigoTemplateConfig : 0,
                                                      CodigoPlatafoma = tp.IdentificacaoPlataforma,
                                                      CorFundo = p != null ? p.CorFundo : "#4B8CAD",
                                                      CorFonte = p != null ? p.CorFonte : "#FFFFFF"
                                                  }).OrderBy(p => p.CodigoPlatafoma)
                .ToList();

            #endregion Plataforma

            return template;
        }

        /// <summary>
        /// Raw logo bytes of the first company row in the panel's template; null when the template
        /// or the row is missing.
        /// </summary>
        public byte[] CarregarImagemEmpresaConfig(int codigoPainel)
        {
            var template = _servicoBD.CarregarPorEspecificacoes<ContextoTerminais.Entidades.PainelTemplate>(
                Especificacao.EspecificacaoTerminais.CarregarConfiguracaoTemplate(codigoPainel), x => x.TemplateConfig.Empresa).FirstOrDefault();

            if (template != null)
            {
                // Only the first company row is used here, while
                // CarregarConfiguracaoEmpresaPorCodigoPainel takes the last one.
                var empresa = template.TemplateConfig.Empresa.FirstOrDefault();
                return empresa?.Logotipo ?? null;
            }
            return null;
        }

        /// <summary>
        /// Icon of a vehicle type, looked up by type code and company; null when the type is
        /// missing or has no icon.
        /// </summary>
        public byte[] CarregarImagemTipoVeiculo(int codigoTipoVeiculo, int codigoEmpresa)
        {
            var tipoVeiculo = _servicoBD.CarregarPorEspecificacoes<Contexto.Terminais.Entidades.TipoVeiculo>(Dominio.Terminais.Especificacao.EspecificacaoTerminais.CarregarTipoVeiculoPorCodigo(codigoTipoVeiculo, codigoEmpresa)).FirstOrDefault();
            byte[] icone = tipoVeiculo?.Icone ?? null;
            return icone;
        }

        /// <summary>
        /// Icon of a vehicle type, looked up by type code only, with no company filter; null when
        /// there is no match.
        /// </summary>
        public byte[] CarregarImagemTipoVeiculoPainel(int codigoTipoVeiculo, int codigoPainel)
        {
            var tipoVeiculo = _servicoBD.CarregarPorEspecificacoes<Contexto.Terminais.Entidades.TipoVeiculo>(Dominio.Terminais.Especificacao.EspecificacaoTerminais.CarregarTipoVeiculoPorCodigo(codigoTipoVeiculo)).FirstOrDefault();

            return tipoVeiculo == null || tipoVeiculo.Icone == null ? null : tipoVeiculo.Icone;
        }

        /// <summary>
        /// PainelLinha entities of the panel, as stored.
        /// </summary>
        public List<PainelLinha> CarregarLinhasPainel(int codigoPainel)
        {
            return _servicoBD.CarregarPorEspecificacoes<ContextoTerminais.Entidades.PainelLinha>(
                Especificacao.EspecificacaoTerminais.CarregarPainelLinhasPorCodigoPainel(codigoPainel)).ToList();
        }

        /// <summary>
        /// Footer image 1, 2 or 3 of the panel's template. Any other img value returns null, as
        /// does a panel without a footer. This rebuilds the full footer value object to read one
        /// array.
        /// </summary>
        public byte[] CarregarImagemRodaPe(int img, int codigoPainel)
        {
            var rodaPe = CarregarConfiguracaoRodaPePorCodigoPainel(codigoPainel);

            if (rodaPe != null)
            {
                // The index is one-based: 1 maps to ImagemUm, 2 to ImagemDois and 3 to ImagemTres.
                switch (img)
                {
                    case 1:
                        return rodaPe.ImagemUmMensagensCustomizaveis;

                    case 2:
                        return rodaPe.ImagemDoisMensagensCustomizaveis;

                    case 3:
                        return rodaPe.ImagemTresMensagensCustomizaveis;

                    default:
                        return null;
                }
            }
            return null;
        }

        /// <summary>
        /// The place code (CodigoLocal) of the panel, or null when the panel does not exist.
        /// </summary>
        public string CarregarIdentificadorPainelPorCodigoPainel(int codigoPainel)
        {
            Paineis template = _servicoBD.CarregarPorCodigo<Paineis>(codigoPainel);
            return template?.CodigoLocal;
        }

        /// <summary>
        /// Terminal groups to ignore for the company, each returned as a Terminais value with only
        /// CodigoGrupo filled.
        /// </summary>
        public IEnumerable<ObjetoValor.Terminais> CarregarConfiguracoes(int codigoEmpresa)
        {
            var terminaisIgnorar = _servicoBD.CarregarPorEspecificacoes<ContextoTerminais.Entidades.TerminalIgnorar>(
                new Dominio.Geral.Especificacoes.EspecificacaoDireta
                <ContextoTerminais.Entidades.TerminalIgnorar>(t => t.CodigoEmpresa == codigoEmpresa)).
                ToList();

            // The rows are already materialized by ToList, but the Select is deferred, so a new
            // object is created on every enumeration.
            return terminaisIgnorar != null ? terminaisIgnorar.Select(
                    x => new Dominio.Terminais.ObjetoValor.Terminais
                    {
                        CodigoGrupo = x.CodigoGrupoTerminal,
                    }
                ) : null;
        }

        #endregion
    }
}
