/*
 * Reads driver summonses (convocações) and their alarm links from the database and builds the view
 * objects the summons screens show. It uses three collaborators: the entity query service for
 * specification and OData reads, the shared query service for the company's driver cache, and the
 * Dapper repository for raw SQL counts, lookups and attachments. Both list paths follow the same
 * steps: load the summons, map them to view objects, swap the stored driver key for the cached
 * registration and name, set the company's deadline, attach occurrence counts and attachments,
 * then drop those whose count is zero and sort. Single-summons reads also enrich each alarm with
 * vehicle alarm timing, event descriptions and origin and destination terminals.
 */
using AutoMapper;
using Dominio.Comum.Contratos.Dados;
using Dominio.Comum.ObjetoValor;
using Dominio.Geral.Especificacoes;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Entity;
using System.Linq;
using Aplicacao.Geral;
using Contexto.Motoristas.DB;
using Contexto.Motoristas.Entidades;
using Dominio.Motoristas._Base;
using Dominio.Motoristas.Contratos.Dados;
using Dominio.Motoristas.ObjetoValor;
using Dominio.Motoristas.Configuracoes;
using Dominio.Motoristas.Especificacao;
using Dominio.Motoristas.Enumeradores;
using Dominio.Comum.Configuracoes;
using InfraEstrutura;
using InfraEstrutura.Dapper;
using InfraEstrutura.Geral.Dominio.Contexto;
using InfraEstrutura.Geral.Dominio.Repositorios;
using System.Web.Http.OData.Query;

namespace Dominio.Motoristas.Servicos.Dados
{
    public partial class MotoristaConsultaServidoDadosBD : IMotoristaConsultaServidoDados, IDisposable
    {
        /// <summary>
        /// Entity query service used for specification, OData and by-code reads; Dispose releases
        /// it.
        /// </summary>
        private IConsultaEntidadesDominioServico<ContextoMotoristas> _servicoBD;
        /// <summary>
        /// Supplies the company's cached drivers and lookups of a single driver.
        /// </summary>
        private IComumConsultaServicoDados _servicoComum;
        /// <summary>
        /// Runs the raw SQL in this class: counts, user bindings, event descriptions,
        /// responsibility logs and attachments.
        /// </summary>
        private IRepositoryDapper _repositoryDapper;

        /// <summary>
        /// Registers AutoMapper maps in its static configuration for the two entity-to-view
        /// conversions this class performs; this runs again each time an instance is built.
        /// </summary>
        public MotoristaConsultaServidoDadosBD(IConsultaEntidadesDominioServico<ContextoMotoristas> servidoBD, IComumConsultaServicoDados servicoComum, IRepositoryDapper repositoryDapper)
        {
            _servicoBD = servidoBD;
            _servicoComum = servicoComum;
            _repositoryDapper = repositoryDapper;

            Mapper.CreateMap<ConvocacaoMotorista, ConvocacaoMotoristaOV>();
            Mapper.CreateMap<VinculoConvocacaoAlarme, AlarmesConvocacaoOV>();
        }

        /// <summary>
        /// Builds the active summons board for a company. The deadline comes from the company
        /// configuration, the driver data from the cache, and an app setting can limit the list to
        /// drivers bound to the user. Summonses with no counted occurrence are dropped, and the
        /// rest are sorted by priority descending, then reference date, then opening date.
        /// </summary>
        public IEnumerable<ConvocacaoMotoristaOV> CarregarConvocacoes(int codigoEmpresa, int codigousuario)
        {
            // Returns null when the company has no configuration row; the next line then falls
            // back to a deadline of 2.
            var config = CarregarConfiguracaoConvocacao(codigoEmpresa);

            // Becomes 2 when either the configuration or its deadline is null, so prazo.Value
            // below is never read on a null.
            int? prazo = config?.PrazoVencimentoConvocacao ?? 2;
            var especificacao = EspecificacaoConvocacaoMotorista.CarregarConvocacoesMotoristasAtivas(codigoEmpresa);
            var lista = _servicoBD.CarregarPorEspecificacoes(especificacao).AsQueryable();
            var listaConvertida = lista.MapearListaPara<ConvocacaoMotoristaOV>();
            // Must run before the permission filter: that filter compares MatriculaMotorista,
            // which this call rewrites to the cached registration whenever the stored key matches
            // a cached ChaveDisplay.
            BuscarMotoristasConvocacao(listaConvertida, codigoEmpresa, prazo.Value);

            // A missing setting gives null, which Convert.ToBoolean turns into false, so no filter
            // is applied; text that is not a boolean throws FormatException.
            bool utilizaPermissao = Convert.ToBoolean(ConfigurationManager.AppSettings["ConvocacoesUtilizaPermissao"]);
            if (utilizaPermissao)
            {
                listaConvertida = CarregarConvocacoesPermissao(codigousuario, codigoEmpresa, listaConvertida);
            }

            // Holds one row per summons that has at least one counted alarm link; summonses with
            // no row get 0 below.
            var retorno = CarregarQuantidadeOcorrenciasConvocacoes();
            // The Select is deferred, so its lambda sets NumeroOcorrencias each time the sequence
            // is enumerated: when the codes are listed, when attachments are assigned and when the
            // final Where runs.
            listaConvertida = listaConvertida.Select(w => {
                var valor = retorno.FirstOrDefault(x => x.Codigo == w.Codigo);
                w.NumeroOcorrencias = valor != null ? valor.NumeroOcorrencia : 0;
                return w;
            });

            // Attachments for all listed summonses are loaded in batched queries, not one query
            // per summons.
            var listaCodigosConvocacao = listaConvertida.Select(x => x.Codigo).ToList();
            var todosAnexos = CarregarTodosAnexosConvocacao(listaCodigosConvocacao);

            // Each summons gets only the attachments whose CodigoConvocacaoMotorista equals its
            // own code, or an empty list when there are none.
            listaConvertida.ToList().ForEach(l =>
            {
                l.Anexos = todosAnexos?.Where(x => x.CodigoConvocacaoMotorista == l.Codigo).ToList();
            });

            // The zero filter uses the database count set above, so a summons whose links are all
            // excluded by that query's status rules leaves the board.
            return listaConvertida.Where(w => w.NumeroOcorrencias != 0).OrderByDescending(x => x.PrioridadeConvocacao).ThenBy(c => c.DataReferencia).ThenBy(c => c.DataAbertura);
        }

        /// <summary>
        /// Counts alarm links per summons. A link is counted only when its STATUS is neither 'D'
        /// nor 'A', its APAGADO is 'F', and its vehicle alarm's STATUS is not 'D' with ESTORNADO
        /// 'F'.
        /// </summary>
        IEnumerable<NumeroOcorrenciaOV> CarregarQuantidadeOcorrenciasConvocacoes()
        {
            var clausula = $@"SELECT TB1.Codigo, TB1.NumeroOcorrencia FROM (
                    SELECT VCA.CODIGO_CONVOCACAO AS Codigo, COUNT(1) NumeroOcorrencia 
                    FROM VINCULOS_CONVOCACOES_ALARMES VCA 
                    JOIN VEICULOS_ALARMES VA ON VCA.CODIGO_ALARME = VA.CODIGO
                    WHERE VCA.STATUS <> 'D' AND VCA.STATUS <> 'A' AND VCA.APAGADO = 'F' 
                    AND VA.STATUS <> 'D' AND VA.ESTORNADO = 'F'
                    GROUP BY CODIGO_CONVOCACAO) AS TB1";

            // Columns are aliased Codigo and NumeroOcorrencia to fill NumeroOcorrenciaOV by name.
            return _repositoryDapper.GetList<NumeroOcorrenciaOV>(clausula);
        }

        /// <summary>
        /// Keeps only the summonses whose driver registration is among the values bound to the
        /// user, in the original order. A binding counts as active when it has no unbinding date or
        /// its unbinding date is earlier than its binding date.
        /// </summary>
        List<ConvocacaoMotoristaOV> CarregarConvocacoesPermissao(int codigousuario, int codigoEmpresa, IEnumerable<ConvocacaoMotoristaOV> listaOrdenada)
        {
            var retorno = new List<ConvocacaoMotoristaOV>();
            //Consulta a lista de Motoristas vinculados ao Usuário, identificado pelo Código do Usuário.
            var query = $@"SELECT tvr.VALOR_STRING FROM VINCULACOES_REGISTROS r 
                                        JOIN VINCULACOES_AGRUPAMENTOS a ON r.CODIGO_VINCULACAO_AGRUPAMENTO = a.CODIGO
                                        JOIN VINCULACOES_TABELAS vt ON vt.CODIGO = a.CODIGO_VINCULACAO_TABELA
                                        JOIN TAB_VERT_REPOSITORIO tvr ON tvr.CODIGO_GRUPO = r.CODIGO_GRUPO_FILHO AND tvr.CODIGO_CAMPO = vt.COD_CAMPO_CODIGO_FILHO
                                       WHERE a.CODIGO_VINCULACAO_TABELA = (
                                         SELECT cav.CODIGO_VINCULACOES_TABELAS FROM CONFIG_APP ca
                                         JOIN CONFIG_APP_VINCULACAO cav ON ca.CODIGO = cav.CODIGO_CONFIGURACAO_APP
                                         WHERE ca.NOME_APLICATIVO = 'APL_VIN_USU_MOT' AND cav.IDENTIFICADOR = 'VIN_USU_MOT' AND ca.CODIGO_EMPRESA = {codigoEmpresa}
                                       ) AND r.CODIGO_REGISTRO_PAI = {codigousuario} AND (r.DATA_DESVINCULACAO < r.DATA_VINCULACAO OR r.DATA_DESVINCULACAO IS NULL)";
            // Each value is a VALOR_STRING from the vertical repository, compared as text with
            // MatriculaMotorista, so both must use the same format.
            IEnumerable<string> listaVinculados = _repositoryDapper.GetList<string>(query);

            // Contains scans listaVinculados once per summons, so the cost grows with the product
            // of both sizes.
            foreach (var item in listaOrdenada)
            {
                if (listaVinculados.Contains(item.MatriculaMotorista))
                {
                    retorno.Add(item);
                }
            }
            return retorno;
        }

        /// <summary>
        /// Enriches the view objects in place across parallel threads. Each item touches only its
        /// own fields and only reads the shared cache, so no lock is needed.
        /// </summary>
        void BuscarMotoristasConvocacao(IEnumerable<ConvocacaoMotoristaOV> listaOrdenada, int codigoEmpresa, int prazo)
        {
            // The cache is read once for the whole list instead of once per summons.
            List<MotoristaCache> motoristas = _servicoComum.CarregarMotoristas(codigoEmpresa);
            listaOrdenada.AsParallel().ForAll(x =>
            {
                // With no cache, only the deadline is set and the stored key and name are kept.
                if (motoristas != null)
                {
                    // The summons stores the driver's display key; a match replaces it with the
                    // registration. For example, a stored key equal to a driver's ChaveDisplay
                    // becomes that driver's Matricula and Nome.
                    var mot = motoristas.FirstOrDefault(f => f.ChaveDisplay == x.MatriculaMotorista);
                    if (mot != null)
                    {
                        x.MatriculaMotorista = mot.Matricula;
                        x.NomeMotorista = mot.Nome;
                    }
                }
                // Set whether or not a driver matched.
                x.PrazoVencimentoConvocacao = prazo;
            });
        }

        /// <summary>
        /// Builds a three-level selection tree for the company: operation, then alarm pattern, then
        /// alarm. Each leaf is marked selected when its PermitirConvocacao is "T".
        /// </summary>
        public IEnumerable<ItemSelecionavel> CarregarTiposAlarmesMotorista(int codigoEmpresa)
        {
            Logger.Info(string.Format("Carregando Tipos alarmes motorista da empresa:{0}", codigoEmpresa));
            // Dapper multi-mapping splits each row at the CODIGO column: the columns before it
            // fill the alarm type and the rest fill its Operacoes, which the lambda attaches.
            var retorno = _repositoryDapper.GetList<TipoAlarmeMotorista, Operacoes
                >(QueryDapper.QuadroConvocacoes.TiposAlarmesMotorista(true), (_tipoAlarmeMotoristas,_operacoes) =>
                {
                    _tipoAlarmeMotoristas.Operacoes = _operacoes;
                    return _tipoAlarmeMotoristas;
                }, new { CODIGO_EMPRESA = codigoEmpresa }, "CODIGO");

            // Count() enumerates the result an extra time just for the log.
            Logger.Info(string.Format("Count tipos alarmes:{0}", retorno.Count()));

            // Grouping by an anonymous type compares by value, so rows sharing an operation
            // description and code form one group. Because the keys come from GroupBy,
            // ToDictionary never sees a duplicate key.
            var dicionario =
                retorno.Select(
                    t =>
                        new
                        {
                            CodigoOperacao = t.Operacoes.Codigo,
                            Operacao = t.Operacoes.Descricao,
                            Alarme = t.Descricao,
                            t.PadraoAlarme,
                            CodigoAlarme = t.CodigoAlarmeEvento,
                            CodigoPadraoAlarme = t.CodigoAlarme,
                            Selected = t.PermitirConvocacao
                        })
                    .GroupBy(x =>
                        new
                        {
                            x.Operacao,
                            x.CodigoOperacao
                        })
                    .ToDictionary(x => x.Key,
                        y => y.ToList());

            // Example: three rows under operation 5, two with pattern 10 and one with pattern 11,
            // give one operation node holding two pattern nodes, with two and one alarm leaves.
            // The inner Dependentes sequences are deferred and are built when the caller
            // enumerates them.
            return dicionario.Select(c => new ItemSelecionavel
            {
                Text = c.Key.Operacao,
                Value = c.Key.CodigoOperacao.ToString(),
                Dependentes = c.Value.GroupBy(x => new { x.CodigoPadraoAlarme, x.PadraoAlarme })
                    .ToDictionary(x => x.Key, y => y.ToList()).Select(d => new ItemSelecionavel
                    {
                        Text = d.Key.PadraoAlarme,
                        Value = d.Key.CodigoPadraoAlarme.ToString(),
                        Dependentes = d.Value.Select(x => new ItemSelecionavel
                        {
                            Text = x.Alarme,
                            Value = x.CodigoAlarme.ToString(),
                            Selected = x.Selected == "T"
                        })
                    })
            });
        }

        /// <summary>
        /// Disposes only the entity query service; the other two collaborators are left to their
        /// owner.
        /// </summary>
        public void Dispose()
        {
            _servicoBD.Dispose();
        }

        /// <summary>
        /// Passes the OData options straight to the entity service, which applies the filter, sort
        /// and paging.
        /// </summary>
        public IEnumerable<ConfiguracaoConvocacao> CarregarConfiguracoesConvocacao(ODataQueryOptions queryOptions)
        {
            return _servicoBD.CarregarPorODataQuery<ConfiguracaoConvocacao>(queryOptions);
        }

        /// <summary>
        /// Loads the company's summons configuration, or null when none exists; callers then use a
        /// deadline of 2.
        /// </summary>
        public ConfiguracaoConvocacao CarregarConfiguracaoConvocacao(int codigoEmpresa)
        {
            var especificacao = EspecificacaoConvocacaoMotorista.CarregarConfiguracaoConvocacao(codigoEmpresa);
            var lista = _servicoBD.CarregarPorEspecificacoes(especificacao).AsQueryable();
            // If several rows match, the first one returned is used.
            return lista.FirstOrDefault();
        }

        /// <summary>
        /// Loads one summons as a view object with its enriched alarm list, or null when the code
        /// does not exist.
        /// </summary>
        public ConvocacaoMotoristaOV CarregarConvocacao(int codigoConvocacao, int codigoEmpresa)
        {
            ConvocacaoMotorista _convocacao = _servicoBD.CarregarPorCodigo<ConvocacaoMotorista>(codigoConvocacao);
            ConvocacaoMotoristaOV retorno = _convocacao?.MapearPara<ConvocacaoMotoristaOV>();
            if (retorno != null)
            {
                // Loaded by the summons code, separately from the mapped object.
                retorno.ListaAlarmes = CarregarAlarmesConvocacao(codigoConvocacao).ToList();
                // This lookup goes through the shared service's rule rather than the cached list,
                // and a match replaces both the name and the registration.
                var motoristaTabVert = _servicoComum.CarregarMotoristaPorRegra(codigoEmpresa, retorno.MatriculaMotorista);
                if (motoristaTabVert != null)
                {
                    retorno.NomeMotorista = motoristaTabVert.Nome;
                    retorno.MatriculaMotorista = motoristaTabVert.Matricula;
                }
            }
            return retorno;
        }

        /// <summary>
        /// Builds the filtered summons list along with the distinct, sorted option lists (alarms,
        /// operations, summons codes, drivers) that the filter screen offers. The steps must run in
        /// this order: the option lists read ListaConvocacoesAlarmes, which is nulled right after
        /// them.
        /// </summary>
        public GeralFiltroConvocacao CarregarConvocacoesFiltro(FiltroConvocacao filtro)
        {
            List<string> listaOperacoesParcial = new List<string>();

            GeralFiltroConvocacao geral = new GeralFiltroConvocacao();

            // Stays null unless the filter asks for invalid summonses, so the log lookup below is
            // skipped.
            List<LogConvocacao> responsaveis = null;
            List<string> listaParcial = new List<string>();
            // One lock guards both shared lists filled from the parallel loop, since List<T> is
            // not safe for concurrent AddRange.
            object objSync = new object();

            var configuracao = CarregarConfiguracaoConvocacao(filtro.CodigoEmpresa);

            int? prazo = configuracao?.PrazoVencimentoConvocacao ?? 2;

            // Contains only summonses with at least one alarm link matching the filter's alarms
            // and operations.
            List<IGrouping<ConvocacaoMotorista, ConvocacaoVinculo>> resultado = CarregarConvocacoesVinculos(filtro, prazo);

            // NumeroOcorrencias starts as the number of matching links in each group, which is at
            // least one.
            var listaConvertida = FormataContestacao(resultado, prazo.Value);

            if (filtro.Invalida == true)
                responsaveis = CarregaNomeResponsavel();

            var motoristas = _servicoComum.CarregarMotoristas(filtro.CodigoEmpresa);
            // Each item updates only its own fields; the only shared writes are the two AddRange
            // calls under the lock.
            listaConvertida.AsParallel().ForAll(x =>
            {
                var mot = motoristas?.FirstOrDefault(f => f.ChaveDisplay == x.MatriculaMotorista);
                if (mot != null)
                {
                    x.MatriculaMotorista = mot.Matricula;
                    x.NomeMotorista = mot.Nome;
                    // Rfid keeps the display key that matched, because MatriculaMotorista is
                    // overwritten by the registration just above.
                    x.Rfid = mot.ChaveDisplay;
                }
                // Only the first responsibility log found for the summons is kept.
                var log = responsaveis?.FirstOrDefault(r => r.CodigoConvocacao == x.Codigo);
                if (log != null) x.ListaLog = new List<LogConvocacao> { log };

                // Collected across all summonses; duplicates are removed when the option lists are
                // built.
                var ocorrencias = x.ListaConvocacoesAlarmes.Select(y => y.Ocorrencia).ToList();
                lock (objSync)
                {
                    listaParcial.AddRange(ocorrencias);
                }

                // Links without an operation are skipped, so no null description reaches the
                // operations option list.
                var descricoesOperacoes = x.ListaConvocacoesAlarmes.Where(c => c.Operacoes != null).Select(y => y?.Operacoes?.Descricao).ToList();
                lock (objSync)
                {
                    listaOperacoesParcial.AddRange(descricoesOperacoes);
                }
            });
            // lista de alarmes
            geral.Contexto.ListaAlarme = listaParcial.Distinct().OrderBy(x => x).ToList();

            // lista de operacoes
            geral.Contexto.ListaOperacao = listaOperacoesParcial.Distinct().OrderBy(x => x).ToList();

            // lista de convocacao
            geral.Contexto.ListaConvocacao = listaConvertida.Select(x => x.Codigo.ToString()).Distinct().OrderBy(x => x).ToList();

            // lista de motoristas
            geral.Contexto.ListaMotorista = listaConvertida.Select(x => string.IsNullOrEmpty(x.Rfid) ? x.DisplayMotorista : x.DisplayMotorista + " - " + x.Rfid).Distinct().OrderBy(x => x).ToList();

            // The links are needed only for the option lists, so they are dropped from the objects
            // that are returned.
            listaConvertida.AsParallel().ForAll(x =>
            {
                x.ListaConvocacoesAlarmes = null;
            });

            // At this point NumeroOcorrencias is still the join count, so this filter does not
            // drop any summons built above.
            var listaOrdenada = listaConvertida.Where(w => w.NumeroOcorrencias != 0).OrderByDescending(x => x.PrioridadeConvocacao).ThenBy(c => c.DataReferencia).ThenBy(c => c.DataAbertura);
            var listaCodigosConvocacao = listaOrdenada.Select(x => x.Codigo).ToList();
            var todosAnexos = CarregarTodosAnexosConvocacao(listaCodigosConvocacao);
            // The final projection replaces the join count with the database count, or 0 when the
            // summons has no counted row.
            var retorno = CarregarQuantidadeOcorrenciasConvocacoes();
            // The projection is deferred, so the count and attachment assignment run when the
            // caller enumerates ListaConvocacoes, and again on each later enumeration.
            geral.ListaConvocacoes = listaOrdenada.Select(w =>
            {
                w.NumeroOcorrencias = retorno.FirstOrDefault(x => x.Codigo == w.Codigo)?.NumeroOcorrencia ?? 0;
                w.Anexos = todosAnexos?.Where(x => x.CodigoConvocacaoMotorista == w.Codigo).ToList();
                return w;
            });

            return geral;
        }

        /// <summary>
        /// Pairs each summons that passes the filter with its alarm links that match the filter's
        /// alarms and operations, grouped by summons; summons without such a link are left out.
        /// The prazo is the deadline in days used by the overdue filter.
        /// </summary>
        List<IGrouping<ConvocacaoMotorista, ConvocacaoVinculo>> CarregarConvocacoesVinculos(FiltroConvocacao filtro, int? prazo)
        {
            var especificacaoConvocacao = EspecificacaoConvocacaoMotorista.CarregarFiltroConvocacaoMotorista(filtro, prazo);
            var especificacaoVinculo = EspecificacaoConvocacaoMotorista.CarregarFiltroConvocacaoVinculo(filtro.ListaAlarme, filtro.ListaOperacao);

            // The join yields one row per matching link, so a summons with three matching links
            // appears three times before grouping.
            var consulta = from c in _servicoBD.CarregarPorEspecificacoes(especificacaoConvocacao).AsQueryable()
                           join v in _servicoBD.CarregarPorEspecificacoes(especificacaoVinculo).AsQueryable()
                               on c.Codigo equals v.CodigoConvocacaoMotorista
                           select new ConvocacaoVinculo
                           {
                               Convocacao = c,
                               Vinculo = v,
                               Operacao = v.Operacoes
                           };

            // The read does not track what it loads, so each link carries its own ConvocacaoMotorista
            // instance: group by the summons' code, keyed by its first instance.
            return consulta.ToList().GroupBy(x => x.Convocacao.Codigo).SelectMany(g => g.GroupBy(x => g.First().Convocacao)).ToList();
        }

        /// <summary>
        /// Turns each group into a view object by copying the summons fields one by one; the
        /// group's links become its alarm list and the group size becomes its occurrence count.
        /// </summary>
        List<ConvocacaoMotoristaOV> FormataContestacao(List<IGrouping<ConvocacaoMotorista, ConvocacaoVinculo>> resultado, int prazo)
        {
            // Alarm links are sorted newest first; links with no date compare below any date, so
            // they go to the end.
            return resultado.Select(x => new ConvocacaoMotoristaOV
            {
                Codigo = x.Key.Codigo,
                CodigoEmpresa = x.Key.CodigoEmpresa,
                DataAbertura = x.Key.DataAbertura,
                DataComparecimento = x.Key.DataComparecimento,
                DataFechamento = x.Key.DataFechamento,
                DataPrimeiraChamada = x.Key.DataPrimeiraChamada,
                DataReferencia = x.Key.DataReferencia,
                DataSegundaChamada = x.Key.DataSegundaChamada,
                DataTerceiraChamada = x.Key.DataTerceiraChamada,
                MatriculaMotorista = x.Key.MatriculaMotorista,
                NomeMotorista = x.Key.NomeMotorista,
                Observacao = x.Key.Observacao,
                ProvidenciaTomada = x.Key.ProvidenciaTomada,
                Status = x.Key.Status,
                PrazoVencimentoConvocacao = prazo,
                Finalizado = x.Key.Finalizado,
                ListaConvocacoesAlarmes = x.Select(lc => new VinculoConvocacaoAlarme
                {
                    Codigo = lc.Vinculo.Codigo,
                    CodigoAlarme = lc.Vinculo.CodigoAlarme,
                    CodigoAlarmeEvento = lc.Vinculo.CodigoAlarmeEvento,
                    CodigoConvocacaoMotorista = lc.Vinculo.CodigoConvocacaoMotorista,
                    CodigoEmpresa = lc.Vinculo.CodigoEmpresa,
                    CodigoFCV = lc.Vinculo.CodigoFCV,
                    DataAlarme = lc.Vinculo.DataAlarme,
                    InformacoesAdicionais = lc.Vinculo.InformacoesAdicionais,
                    Ocorrencia = lc.Vinculo.Ocorrencia,
                    Reincidente = lc.Vinculo.Reincidente,
                    Status = lc.Vinculo.Status,
                    VeiculoIdentificador = lc.Vinculo.VeiculoIdentificador,
                    Velocidade = lc.Vinculo.Velocidade,
                    CodigoVeiculo = lc.Vinculo.CodigoVeiculo,
                    Operacoes = lc.Operacao
                }).OrderByDescending(vca => vca.DataAlarme.HasValue ? (DateTime?)vca.DataAlarme.Value : vca.DataAlarme).ToList(),
                NumeroOcorrencias = x.Count()
            }).ToList();
        }

        /// <summary>
        /// Loads a summons' alarm links and fills each with data from its vehicle alarm. That data
        /// covers the elapsed time, the idle minutes or event description, treatment notes, extra
        /// information, the line and the origin and destination terminals. The result is sorted
        /// newest first, with undated alarms last.
        /// </summary>
        public IEnumerable<AlarmesConvocacaoOV> CarregarAlarmesConvocacao(int codigoConvocacao)
        {
            IEspecificacao<VinculoConvocacaoAlarme> especificacao =
                EspecificacaoConvocacaoMotorista.CarregarVinculoAlarmePorConvocacao(codigoConvocacao);

            // Operacoes is loaded along with each link so the view can show the operation.
            var listaAlarmes = _servicoBD.CarregarPorEspecificacoes(especificacao, w => w.Operacoes).MapearListaPara<AlarmesConvocacaoOV>().OrderByDescending(vca => vca.DataAlarme.HasValue ? (DateTime?)vca.DataAlarme.Value : vca.DataAlarme).ToList();
            // These distinct link codes only set the loop bound below; the batches themselves take
            // the links' CodigoAlarme values.
            var codigosAlarmes = listaAlarmes.Select(c => c.Codigo).Distinct();

            // Keeps each query's code list at 1,500 or fewer entries.
            var incremento = 1500;

            List<VeiculoAlarme> veiculosAlarmes = new List<VeiculoAlarme>();
            // Example: 3,200 link codes give offsets 0, 1,500 and 3,000, so three queries with
            // 1,500, 1,500 and 200 alarm codes.
            for (int i = 0; i < codigosAlarmes.Count(); i += incremento)
            {
                var alarmes = _servicoBD
                    .CarregarPorEspecificacoes(
                        EspecificacaoConvocacaoMotorista.CarregarAlarmesPorCodigos(
                            listaAlarmes.Select(x => x.CodigoAlarme).Skip(i).Take(incremento).ToArray())).ToList();
                veiculosAlarmes.AddRange(alarmes);
            }

            // Only links that have no occurrence text and whose vehicle alarm was found need an
            // event description.
            var codigosAlarmesEventos =
                listaAlarmes.Where(
                        x =>
                            x.Ocorrencia == null &&
                            veiculosAlarmes.Select(y => y.Codigo).Contains(x.CodigoAlarme))
                    .Select(s => s.CodigoAlarmeEvento).Distinct();

            // The codes are joined into one comma list; CarregaDescricaoAlarme parses it back and
            // returns an empty list without a query when the list is empty.
            string ids = string.Join(",", codigosAlarmesEventos.Distinct());
            List<OcorrenciaAux> listOcorrencia = CarregaDescricaoAlarme(ids);

            // A link without FCV contributes 0 to this list.
            var codigosFCV = listaAlarmes.Select(x => x.CodigoFCV.GetValueOrDefault()).Distinct().ToArray();
            var linhasTerminais = _servicoBD.CarregarPorEspecificacoes(EspecificacaoConvocacaoMotorista.CarregarLinhasTerminaisPorCodigos(codigosFCV)).ToList();
            listaAlarmes.ForEach(x =>
            {
                var alarmeVeiculo = veiculosAlarmes.FirstOrDefault(va => va.Codigo == x.CodigoAlarme);
                if (alarmeVeiculo != null)
                {
                    // Stays at zero unless both the start and end times are present.
                    TimeSpan tempoAlarme = new TimeSpan();
                    if (alarmeVeiculo.DataHoraFim != null && alarmeVeiculo.DataHoraAlarme != null)
                        tempoAlarme = alarmeVeiculo.DataHoraFim.Value.Subtract(alarmeVeiculo.DataHoraAlarme.Value);

                    if (x.Ocorrencia != null)
                    {
                        // Idle engine alarms lasting at least one whole minute get the truncated
                        // minutes appended. For example, a start of 10:00:00 and an end of
                        // 10:02:30 give 2.5 minutes and append " TEMPO OCIOSO (min): 2".
                        if (x.Ocorrencia.ToUpper() == "MOTOR OCIOSO" && alarmeVeiculo.DataHoraAlarme != null && alarmeVeiculo.DataHoraFim != null && (int)tempoAlarme.TotalMinutes > 0)
                            x.InformacoesAdicionais = $"{x.InformacoesAdicionais} TEMPO OCIOSO (min): {(int)tempoAlarme.TotalMinutes}\r\n";
                    }
                    else
                    {
                        // Becomes null when the event code has no description row.
                        x.Ocorrencia = listOcorrencia.FirstOrDefault(z => z.CODIGO == x.CodigoAlarmeEvento)?.DESCRICAO;
                    }

                    var seconds = alarmeVeiculo.DataHoraFim != null ? tempoAlarme.TotalSeconds : 0;
                    // The format shows only minutes and seconds: 150 seconds gives "02:30s", 3,700
                    // seconds gives "01:40s" because the hour is not shown, and zero gives an
                    // empty string.
                    x.TempoTotalAlarme = seconds > 0 ? TimeSpan.FromSeconds(seconds).ToString("mm\\:ss") + "s" : "";
                    x.ObservacaoTratamento = string.IsNullOrEmpty(alarmeVeiculo.Observacao) ? "Sem observações de tratamento para esse alarme" : alarmeVeiculo.Observacao;
                    // The terminal record is taken only when the alarm also has a line.
                    if (alarmeVeiculo.CodigoLinha.HasValue && alarmeVeiculo.CodigoRegistroTerminal.HasValue)
                        x.CodigoRegistroTerminal = alarmeVeiculo.CodigoRegistroTerminal.Value;

                    // Checked after the idle text may have been added, so idle alarms with that
                    // text do not load extra information.
                    if (string.IsNullOrEmpty(x.InformacoesAdicionais))
                        x.InformacoesAdicionais = GetInformacoesAdicionais(alarmeVeiculo);
                }

                // Also runs when no vehicle alarm was found, using the CodigoRegistroTerminal that
                // came from the mapping.
                var linha = linhasTerminais.FirstOrDefault(lt => lt.CodigoLinha.HasValue && x.CodigoRegistroTerminal == lt.Codigo);
                if (linha != null)
                {
                    x.CodigoLinha = linha.CodigoLinha.Value;
                    x.DescricaoTerminalOrigem = linha.DescricaoTerminal;
                    // Time spent at the terminal: actual departure minus actual arrival.
                    x.TempoPermanencia = linha.SaidaRealizada - linha.ChegadaRealizada;
                }

                // The terminals of the same line and FCV, in expected arrival order, give the
                // route used to find the next terminal.
                var linhasTabVert = linhasTerminais.Where(y => y.CodigoLinha == x.CodigoLinha && y.CodigoLinhasTabelas == x.CodigoFCV).OrderBy(y => y.ChegadaPrevista).ToList();
                // SingleOrDefault throws if two terminals in this route share the current code.
                var terminalAtual = linhasTabVert.SingleOrDefault(y => y.Codigo == x.CodigoRegistroTerminal);
                if (terminalAtual == null)
                    return;

                var indexAtual = linhasTabVert.IndexOf(terminalAtual);
                // Example: for route A, B, C with the current terminal B, the destination is C;
                // with C current there is no next terminal, so none is set.
                if (linhasTabVert.Count > indexAtual + 1)
                    x.DescricaoTerminalDestino = linhasTabVert[indexAtual + 1].DescricaoTerminal;
            });

            return listaAlarmes;
        }

        /// <summary>
        /// Builds the extra information text for a vehicle alarm, or an empty string. With a line,
        /// it needs a source rule and processes the alarm with its terminal and extra fields.
        /// Without a line, it returns the alarm's own InformacoesAdicionais text.
        /// </summary>
        string GetInformacoesAdicionais(VeiculoAlarme alarme)
        {
            var informacoesAdicionais = string.Empty;

            if (alarme.CodigoLinha.HasValue)
            {
                // An alarm that has a line but no source rule keeps the empty string.
                if (alarme.RegraOrigem.HasValue)
                {
                    var alarmeComInfo = _servicoBD.CarregarTodos<VeiculoAlarme>(t => t.TerminalOcorrencia,
                        x => x.VeiculosAlarmesInfDin).AsQueryable().FirstOrDefault(r => r.Codigo == alarme.Codigo);

                    // GetHashCode on an enum value returns its underlying integer, so this
                    // compares the rule code with FormacaoComboio's value.
                    if (alarme.RegraOrigem.Value == TiposAlarme.FormacaoComboio.GetHashCode())
                    {
                        var informacoesExtras = alarmeComInfo?.VeiculosAlarmesInfDin?.ToList();
                        // The convoy case needs exactly three extra fields; any other count keeps
                        // the empty string.
                        if (informacoesExtras != null && informacoesExtras.Count == 3)
                        {
                            // Sorting by Codigo puts the fields in a fixed order, and the first
                            // one is read as the other vehicle's code.
                            string[] infos = informacoesExtras.OrderBy(i => i.Codigo).Select(i => i.Informacao).ToArray();

                            // Convert.ToInt32 throws on text that is not a number.
                            int codigoVeiculo = Convert.ToInt32(infos[0]);

                            Veiculo veiculo = _servicoBD.CarregarTodos<Veiculo>().AsQueryable().FirstOrDefault(r => r.Codigo == codigoVeiculo);

                            informacoesAdicionais = MotoristaConfiguracoes.ProcessaInformacaoAdicional(alarmeComInfo, veiculo);
                        }
                    }
                    else
                    {
                        // Other rules are processed without a vehicle.
                        informacoesAdicionais = MotoristaConfiguracoes.ProcessaInformacaoAdicional(alarmeComInfo, null);
                    }
                }
            }
            else
            {
                // This read is not tracked, and only the found alarm's InformacoesAdicionais is
                // used.
                VeiculoAlarme eventoAlarmam = _servicoBD.CarregarTodos<VeiculoAlarme>().AsQueryable()
                    .Include(t => t.Parametros).Include(t => t.VeiculosAlarmesInfDin)
                    .AsNoTracking().Where(va => va.Codigo == alarme.Codigo).FirstOrDefault();
                if (eventoAlarmam != null)
                    informacoesAdicionais = !string.IsNullOrWhiteSpace(eventoAlarmam.InformacoesAdicionais)
                        ? eventoAlarmam.InformacoesAdicionais
                        : string.Empty;
            }

            return informacoesAdicionais;
        }

        /// <summary>
        /// Holds one row of the event description query; the column aliases CODIGO and DESCRICAO
        /// fill these properties by name.
        /// </summary>
        public class OcorrenciaAux
        {
            public int CODIGO { get; set; }
            public string DESCRICAO { get; set; }
        }

        /// <summary>
        /// Takes a comma-separated code list and returns the event description of each code found.
        /// Null, empty or non-numeric input gives an empty list without a query.
        /// </summary>
        public List<OcorrenciaAux> CarregaDescricaoAlarme(string listCodigo)
        {
            if (string.IsNullOrEmpty(listCodigo))
            {
                return new List<OcorrenciaAux>();
            }

            // Only integers that parse are kept, so the IN list is built from numbers alone. For
            // example, "12, x,7" becomes 12 and 7.
            var codigosValidos = new List<int>();
            foreach (var item in listCodigo.Split(','))
            {
                int codigo;
                if (int.TryParse(item.Trim(), out codigo))
                    codigosValidos.Add(codigo);
            }

            if (!codigosValidos.Any())
            {
                return new List<OcorrenciaAux>();
            }

            var clausula = $@" SELECT AE.CODIGO as CODIGO, de.DESCRICAO as DESCRICAO FROM ALARMES_EVENTOS AE 
                            INNER JOIN DISPOSITIVOS_EVENTOS de ON de.CODIGO = ae.CODIGOEVENTO
                            WHERE AE.CODIGO IN ({string.Join(",", codigosValidos)})";
            IEnumerable<OcorrenciaAux> retorno = _repositoryDapper.GetList<OcorrenciaAux>(clausula);

            return retorno.ToList();
        }

        /// <summary>
        /// Loads every company with no filter.
        /// </summary>
        public IEnumerable<Empresa> CarregarEmpresas()
        {
            var retorno = _servicoBD.CarregarTodos<Empresa>().AsQueryable().ToList();
            return retorno ?? new List<Empresa>();
        }

        /// <summary>
        /// Loads every log with operator activity type 1, across all summonses, together with the
        /// user's name; callers pick the one that belongs to each summons.
        /// </summary>
        public List<LogConvocacao> CarregaNomeResponsavel()
        {
            string clausula = @"SELECT 
                            lc.CODIGO AS CODIGO, lc.CODIGO_CONVOCACAO AS CODIGOCONVOCACAO, lc.CODIGO_USUARIO AS CODIGOUSUARIO, LC.DATA AS DATA,
                            lc.TIPO_ATIVIDADE_OPERADOR AS TIPOATIVIDADEOPERADOR, lc.DESCRICAO_LOG AS LOG, u.NOME
                            FROM LOGS_CONVOCACOES lc
                            INNER JOIN USUARIOS u ON u.CODIGO = lc.CODIGO_USUARIO
                            WHERE lc.TIPO_ATIVIDADE_OPERADOR = 1";
            var retorno = _repositoryDapper.GetList<LogConvocacao>(clausula);
            return retorno.ToList();
        }

        public IEnumerable<AnexoConvocacao> CarregarAnexosConvocacao(int codigoConvocacao)
        {
            // Rows are not filtered on APAGADO; that column is returned for the caller to use.
            string clausula = string.Format(@"SELECT 
                            CODIGO , CODIGO_CONVOCACAO AS CODIGOCONVOCACAOMOTORISTA, COMENTARIO ,
                            DATA_INCLUSAO AS DATAHORA, APAGADO , NOME_ARQUIVO AS NOMEARQUIVO, CAMINHO AS CAMINHOARQUIVO
                            FROM CONVOCACOES_MOTORISTAS_ANEXOS WHERE CODIGO_CONVOCACAO = {0}", codigoConvocacao);
            return _repositoryDapper.GetList<AnexoConvocacao>(clausula);
        }

        /// <summary>
        /// Loads attachments for many summonses in batches of 1,500 codes. A null or empty list
        /// returns an empty list without a query.
        /// </summary>
        IEnumerable<AnexoConvocacao> CarregarTodosAnexosConvocacao(List<int> codigosConvocacao)
        {
            var listaTotal = new List<AnexoConvocacao>();
            if (codigosConvocacao != null && codigosConvocacao.Any())
            {
                int incremento = 1500;
                // Stops when no codes are left after the offset; for example, 3,200 codes give
                // three queries with 1,500, 1,500 and 200 codes.
                for (int i = 0; codigosConvocacao.Skip(i).Any(); i+=incremento)
                {
                    IEnumerable<int> listaIdsTemp = codigosConvocacao.Skip(i).Take(incremento);

                    string clausula = $@"SELECT CODIGO, CODIGO_CONVOCACAO AS CODIGOCONVOCACAOMOTORISTA, COMENTARIO, DATA_INCLUSAO AS DATAHORA, 
                                           APAGADO, NOME_ARQUIVO AS NOMEARQUIVO, CAMINHO AS CAMINHOARQUIVO
                                    FROM CONVOCACOES_MOTORISTAS_ANEXOS 
                                    WHERE CODIGO_CONVOCACAO IN ({string.Join(",", listaIdsTemp)})";
                    var retorno = _repositoryDapper.GetList<AnexoConvocacao>(clausula);
                    if (retorno != null && retorno.Any())
                        listaTotal.AddRange(retorno);
                }
            }
            return listaTotal;
        }
    }
}
