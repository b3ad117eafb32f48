/*
 * Answers the read queries of the demands and tasks module straight from the database, with no
 * caching. It uses two data paths: an entity query service, and a Dapper repository for one raw
 * SQL query. Each lookup first reloads the company's app configuration and resolves a table or
 * link setting by its trimmed identifier. Table loaders turn rows of a vertical table into typed
 * objects through reflection. Link queries join grouping and record rows to get child or parent
 * codes, which higher methods use to filter those typed lists and to build per-user support data
 * that is hashed for each inspector. Dispose releases the entity service and nulls it, so every
 * other method must run before it.
 */
using Dominio.DemandaTarefa.Contratos.Dados;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Contexto.DemandaTarefa.Entidades;
using Contexto.DemandaTarefa.ObjetoValor.ControleAcesso;
using Dominio.DemandaTarefa.Enumeradores;
using Contexto.DemandaTarefa.Entidades.TabelasVerticais;
using Dominio.DemandaTarefa.Especificacao;
using Dominio.DemandaTarefa.ObjetoValor;
using Dominio.DemandaTarefa.ObjetoValor.TabelasDinamicas;
using Aplicacao.Geral;
using Contexto.DemandaTarefa.DB;
using Contexto.DemandaTarefa.Entidades.TebelasConfiguracao;
using Dominio.DemandaTarefa.ObjetoValor.v2;
using InfraEstrutura;
using InfraEstrutura.Dapper;
using InfraEstrutura.Enumeradores;
using InfraEstrutura.Geral.Dominio.Contexto;
using InfraEstrutura.Utils;

namespace Dominio.DemandaTarefa.Servicos.Dados
{
    public sealed partial class DemandaTarefaConsultaServicoDadosBD : IDemandaTarefaConsultaServicoDados
    {
        #region Atributos

        /// <summary>
        /// Separador das descrições de uma tabela vertical com mais de um campo de retorno.
        /// </summary>
        private const string SEPARADOR = " - ";

        /// <summary>
        /// Not readonly because Dispose sets it to null after releasing it.
        /// </summary>
        private IConsultaEntidadesDominioServico<ContextoDemandaTarefa> _servicoBD;
        /// <summary>
        /// Used only by the access-level query, which needs a multi-way SQL join.
        /// </summary>
        private readonly IRepositoryDapper _repositoryDapper;

        #endregion

        /// <summary>
        /// Keeps both dependencies as given; this class disposes the entity service, so it takes
        /// ownership of it.
        /// </summary>
        public DemandaTarefaConsultaServicoDadosBD(IConsultaEntidadesDominioServico<ContextoDemandaTarefa> servicoBD, IRepositoryDapper repositoryDapper)
        {
            _servicoBD = servicoBD;
            _repositoryDapper = repositoryDapper;
        }

        #region Métodos

        /// <summary>
        /// Resolves the link setting by name, joins each record to its grouping, and keeps rows
        /// where neither is deleted, the grouping is in the configured link table, the record's
        /// parent record code (not its parent group) equals codigoRegistroPai, and it has not been
        /// unlinked. Returns the child group codes; for example, user 15 linked to neighborhoods 3
        /// and 7 gives [3, 7]. Returns an empty list when the company lacks that link setting.
        /// </summary>
        public IEnumerable<int> CarregarVinculacaoFiscal(int codigoEmpresa, int codigoRegistroPai, VinculacaoDemandaTarefa nomeVinculacao)
        {
            var configuracao = CarregarConfiguracaoVinculacao(codigoEmpresa, nomeVinculacao);

            if (configuracao != null)
            {
                var registros = _servicoBD.CarregarTodos<VinculacaoRegistro>().AsQueryable();
                var agrupamentos = _servicoBD.CarregarTodos<VinculacaoAgrupamento>().AsQueryable();

                // ToList runs the query once, so the returned sequence does not repeat the join on
                // each enumeration.
                return (from a in agrupamentos
                        join r in registros on a.Codigo equals r.CodigoVinculacaoAgrupamento
                        where a.Apagado == Constantes.Apagado.Falso
                        && r.Apagado == Constantes.Apagado.Falso
                        && a.CodigoVinculacaoTabela == configuracao.CodigoVinculacaoTabelas
                        && r.CodigoRegistroPai == codigoRegistroPai
                        && r.DataDesvinculacao == null
                        select r.CodigoGrupoFilho).ToList();
            }
            else
                return new List<int>();
        }

        /// <summary>
        /// Mirror of CarregarVinculacaoFiscal: matches the child group and returns parent record
        /// codes, so neighborhood 7 yields the users linked to it.
        /// </summary>
        public IEnumerable<int> CarregarVinculacaoFiscalInvertido(int codigoEmpresa, int codigoGrupoFilho, VinculacaoDemandaTarefa nomeVinculacao)
        {
            var configuracao = CarregarConfiguracaoVinculacao(codigoEmpresa, nomeVinculacao);

            if (configuracao != null)
            {
                var registros = _servicoBD.CarregarTodos<VinculacaoRegistro>().AsQueryable();
                var agrupamentos = _servicoBD.CarregarTodos<VinculacaoAgrupamento>().AsQueryable();

                return (from a in agrupamentos
                        join r in registros on a.Codigo equals r.CodigoVinculacaoAgrupamento
                        where a.Apagado == Constantes.Apagado.Falso
                        && r.Apagado == Constantes.Apagado.Falso
                        && a.CodigoVinculacaoTabela == configuracao.CodigoVinculacaoTabelas
                        && r.CodigoGrupoFilho == codigoGrupoFilho
                        && r.DataDesvinculacao == null
                        select r.CodigoRegistroPai).ToList();
            }
            else
                return new List<int>();
        }

        /// <summary>
        /// Builds the chain from macro sector to region, sector, neighborhood and optional team for
        /// every neighborhood linked to the user. All five link settings are needed because each
        /// one constrains one join in the SQL.
        /// </summary>
        public IEnumerable<NivelAcessoBairro> CarregarNivelAcesso(int codigoEmpresa, int codigoUsuario)
        {
            var setorBairro = CarregarConfiguracaoVinculacao(codigoEmpresa, VinculacaoDemandaTarefa.Setor_Bairro)?.CodigoVinculacaoTabelas;
            var regiaoSetor = CarregarConfiguracaoVinculacao(codigoEmpresa, VinculacaoDemandaTarefa.Regiao_Setor)?.CodigoVinculacaoTabelas;
            var macroSetorRegiao = CarregarConfiguracaoVinculacao(codigoEmpresa, VinculacaoDemandaTarefa.MacroSetor_Regiao)?.CodigoVinculacaoTabelas;
            var fiscalBairro = CarregarConfiguracaoVinculacao(codigoEmpresa, VinculacaoDemandaTarefa.Fiscal_Bairro)?.CodigoVinculacaoTabelas;
            var bairroEquipe = CarregarConfiguracaoVinculacao(codigoEmpresa, VinculacaoDemandaTarefa.Bairro_Equipe)?.CodigoVinculacaoTabelas;

            // A missing setting would interpolate as empty text and produce invalid SQL, so any
            // gap returns an empty result.
            if (!(setorBairro.HasValue && regiaoSetor.HasValue && macroSetorRegiao.HasValue && fiscalBairro.HasValue && bairroEquipe.HasValue))
                return Enumerable.Empty<NivelAcessoBairro>();

            // Starts at FISCAL rows whose parent record is the user, then walks the chain:
            // neighborhood, then its sector (where the parent group equals the sector row's
            // child), then region, then macro sector. Each join is limited to its link table. The
            // team is left-joined with the neighborhood as parent and reads 0 when absent. The
            // team join is not limited to a link table, so the loop below filters it.
            var comandoSql =
                $@"SELECT DISTINCT REGIAO.CODIGO_GRUPO_PAI CODIGOMACROSETOR, SETOR.CODIGO_GRUPO_PAI CODIGOREGIAO, BAIRRO.CODIGO_GRUPO_PAI CODIGOSETOR, 
                            BAIRRO.CODIGO_GRUPO_FILHO CODIGOBAIRRO,
                            CASE WHEN (EQUIPE.CODIGO IS NOT NULL) THEN EQUIPE.CODIGO_GRUPO_FILHO ELSE 0 END CODIGOEQUIPE,
                            CASE WHEN (U.CODIGO IS NOT NULL) THEN U.CODIGO_VINCULACAO_TABELA ELSE 0 END CODIGOVINCULACAOTABELASEQUIPE
                        FROM VINCULACOES_AGRUPAMENTOS V
                        INNER JOIN VINCULACOES_REGISTROS BAIRRO ON V.CODIGO = BAIRRO.CODIGO_VINCULACAO_AGRUPAMENTO
                        INNER JOIN VINCULACOES_REGISTROS FISCAL ON BAIRRO.CODIGO_GRUPO_FILHO = FISCAL.CODIGO_GRUPO_FILHO
                        INNER JOIN VINCULACOES_AGRUPAMENTOS VFISCAL ON FISCAL.CODIGO_VINCULACAO_AGRUPAMENTO = VFISCAL.CODIGO
                        INNER JOIN VINCULACOES_REGISTROS SETOR ON BAIRRO.CODIGO_GRUPO_PAI = SETOR.CODIGO_GRUPO_FILHO
                        INNER JOIN VINCULACOES_AGRUPAMENTOS VSETOR ON SETOR.CODIGO_VINCULACAO_AGRUPAMENTO = VSETOR.CODIGO
                        INNER JOIN VINCULACOES_REGISTROS REGIAO ON SETOR.CODIGO_GRUPO_PAI = REGIAO.CODIGO_GRUPO_FILHO
                        INNER JOIN VINCULACOES_AGRUPAMENTOS VREGIAO ON REGIAO.CODIGO_VINCULACAO_AGRUPAMENTO = VREGIAO.CODIGO
                        LEFT OUTER JOIN VINCULACOES_REGISTROS EQUIPE ON BAIRRO.CODIGO_GRUPO_FILHO = EQUIPE.CODIGO_GRUPO_PAI
                        LEFT OUTER JOIN VINCULACOES_AGRUPAMENTOS U ON EQUIPE.CODIGO_VINCULACAO_AGRUPAMENTO = U.CODIGO
                        WHERE BAIRRO.DATA_DESVINCULACAO IS NULL AND FISCAL.DATA_DESVINCULACAO IS NULL AND SETOR.DATA_DESVINCULACAO IS NULL 
                            AND REGIAO.DATA_DESVINCULACAO IS NULL AND EQUIPE.DATA_DESVINCULACAO IS NULL AND V.CODIGO_VINCULACAO_TABELA = {setorBairro} 
                            AND VSETOR.CODIGO_VINCULACAO_TABELA = {regiaoSetor} AND VREGIAO.CODIGO_VINCULACAO_TABELA = {macroSetorRegiao} 
                            AND VFISCAL.CODIGO_VINCULACAO_TABELA = {fiscalBairro} AND FISCAL.CODIGO_REGISTRO_PAI = {codigoUsuario}";

            var dados = _repositoryDapper.GetList<NivelAcessoBairro>(comandoSql);

            // A team row from any link table other than Bairro_Equipe is cleared. For example,
            // table 12 when bairroEquipe is 9 becomes team 0 and table 0, which leaves the row as
            // a plain neighborhood entry.
            foreach (var item in dados)
                if (item.CodigoVinculacaoTabelasEquipe != 0 && item.CodigoVinculacaoTabelasEquipe != bairroEquipe)
                {
                    item.CodigoVinculacaoTabelasEquipe = 0;
                    item.CodigoEquipe = 0;
                }

            // Clearing teams can make rows equal in value, but Distinct merges them only if
            // NivelAcessoBairro compares by value.
            return dados.Distinct();
        }

        /// <summary>
        /// Returns an empty list when the table, or its key field, is not configured for the
        /// company.
        /// </summary>
        public IEnumerable<T> CarregarTabelaVertical<T>(int codigoEmpresa, TabelasDemandaTarefa nomeTabela, string nomeCampoChave) where T : class
        {
            var configuracao = CarregarConfiguracaoTabelaVertical(codigoEmpresa, nomeTabela, nomeCampoChave);

            // The loader is an iterator, so its database reads run only when the caller enumerates
            // the result, and again on every enumeration; callers that reuse it call ToList.
            if (configuracao != null)
                return CarregarEntidadeTabelaVertical<T>(configuracao.CodigoTabela, configuracao.NomeCampoChave, configuracao.CodigosChave, configuracao.CodigosRetorno, SEPARADOR);
            else
                return new List<T>();
        }

        public IEnumerable<Fiscal> CarregarFiscaisEmCache(int codigoEmpresa)
        {
            return new List<Fiscal>();
        }



        /// <summary>
        /// Reads the key-field rows for the first key field only, and the description rows for
        /// every return field. It then yields one T for each key row. T needs a public
        /// parameterless constructor and the properties named by nomeCampoChave, CodigoGrupo and
        /// Descricao. GetProperty returns null for a missing name, and SetValue would then fail.
        /// </summary>
        private IEnumerable<T> CarregarEntidadeTabelaVertical<T>(int codigoTabela, string nomeCampoChave, Dictionary<int, int> codigosChave, Dictionary<int, int> codigosRetorno, string separador) where T : class
        {
            // First is safe here because the configuration loader returns null when no key field
            // exists.
            var codigos = _servicoBD.CarregarPorEspecificacoes<TabelaVerticalRepositorio>(DemandaTarefaEspecificacao.CarregarCodigosFiscaisPorEmpresaTabelaCampoChave(codigoTabela, codigosChave.First().Key)).ToList();
            var descricoes = _servicoBD.CarregarPorEspecificacoes<TabelaVerticalRepositorio>(DemandaTarefaEspecificacao.CarregarDescricaoFiscaisPorEmpresaTabelaCampoChave(codigoTabela, codigosRetorno.Select(c => c.Key).ToArray())).ToList();
            Type tipo = typeof(T);

            PropertyInfo propriedadeChave = tipo.GetProperty(nomeCampoChave);
            PropertyInfo propriedadeCodigo = tipo.GetProperty("CodigoGrupo");
            PropertyInfo propriedadeDescricao = tipo.GetProperty("Descricao");

            foreach (var item in codigos)
            {
                var retorno = Activator.CreateInstance<T>();

                // A field type of 1 reads ValorString and any other type reads ValorInteiro, so
                // the key property must accept that value type.
                if (codigosChave[item.CodigoCampo] == 1)
                {
                    propriedadeChave.SetValue(retorno, item.ValorString, null);
                }
                else
                {
                    propriedadeChave.SetValue(retorno, item.ValorInteiro, null);
                }

                propriedadeCodigo.SetValue(retorno, item.CodigoGrupo, null);
                // Joins the group's return values in Codigo order. For example, group 4 with rows
                // "Centro" and 12 becomes "Centro - 12". The field type chooses the string or the
                // integer text, as it does for the key.
                propriedadeDescricao.SetValue(retorno, string.Join(separador, descricoes.Where(c => c.CodigoGrupo == item.CodigoGrupo).OrderBy(c => c.Codigo).Select(c => codigosRetorno[c.CodigoCampo] == 1 ? c.ValorString : c.ValorInteiro.ToString()).ToList()), null);

                yield return retorno;
            }

            yield break;
        }

        /// <summary>
        /// A second call finds the field null and does nothing; after the first call, the other
        /// methods would dereference a null service.
        /// </summary>
        public void Dispose()
        {
            if (_servicoBD != null)
            {
                _servicoBD.Dispose();
                _servicoBD = null;
            }
        }

        #endregion

        /// <summary>
        /// Loads the demand with its entries and their photos through include expressions, and
        /// returns null when no demand matches.
        /// </summary>
        public DetalheDemanda CarregarDetalheDemanda(int codigoDemanda)
        {
            var especificacao = DemandaTarefaEspecificacao.CarregarDemandaPorCodigo(codigoDemanda);
            var detalheDemanda = _servicoBD.CarregarPorEspecificacoes<Demanda>(
                                            especificacao,
                                            x => x.ApontamentoDemandas,
                                            x => x.ApontamentoDemandas.Select(y => y.FotoDemandas)).FirstOrDefault();

            if (detalheDemanda == null)
                return null;

            // Sorts entries by Data ascending and totals their photos before mapping; entries with
            // 2 and 3 photos give 5.
            detalheDemanda.ApontamentoDemandas = detalheDemanda.ApontamentoDemandas.OrderBy(x => x.Data).ToList();
            detalheDemanda.QuantidadeApontamentos = detalheDemanda.ApontamentoDemandas.Sum(x => x.FotoDemandas.Count);

            return detalheDemanda.MapearPara<DetalheDemanda>();
        }

        #region Configuração das tabelas verticais

        /// <summary>
        /// Configuração do aplicativo de demandas e tarefas da empresa, com tabelas e vinculações.
        /// </summary>
        private ConfiguracaoApp CarregarConfiguracaoApp(int codigoEmpresa)
        {
            // Loads every app configuration with its tables, fields and links, then takes the
            // first one for this app name and company. It runs on each configuration lookup, so
            // CarregarNivelAcesso loads it five times. Returns null when the company has none.
            return _servicoBD.CarregarTodos<ConfiguracaoApp>(x => x.ConfiguracaoAppTabela.Select(y => y.ConfiguracaoAppTabelaCampo), x => x.ConfiguracaoAppVinculacao)
                             .FirstOrDefault(x => x.NomeAplicativo.Equals(MnmonicoAplicacao.DemandaTarefa.Descricao()) && x.CodigoEmpresa == codigoEmpresa);
        }

        /// <summary>
        /// Campos chave e de retorno da tabela vertical configurada para a empresa; null quando a
        /// tabela não está configurada ou não tem campo chave.
        /// </summary>
        private ConfiguracaoConsultaTabelaVertical CarregarConfiguracaoTabelaVertical(int codigoEmpresa, TabelasDemandaTarefa nomeTabela, string nomeCampoChave)
        {
            var configuracaoApp = CarregarConfiguracaoApp(codigoEmpresa);
            // The identifier is trimmed, but the comparison is ordinal and case-sensitive, so
            // differences in case do not match.
            var tabela = configuracaoApp?.ConfiguracaoAppTabela.FirstOrDefault(x => x.Identificador.Trim().Equals(nomeTabela.Descricao()));

            if (tabela == null)
                return null;

            // ToDictionary throws on a duplicated return field code. Key fields are added through
            // the indexer, so a duplicate key field code overwrites the earlier one.
            var configuracao = new ConfiguracaoConsultaTabelaVertical
            {
                CodigoTabela = tabela.CodigoTabelaVertical,
                NomeCampoChave = nomeCampoChave,
                CodigosRetorno = tabela.ConfiguracaoAppTabelaCampo.Where(x => x.TipoCampoChaveRetorno == (int)TipoCampoChaveRetorno.Retorno)
                                                                   .ToDictionary(x => x.CodigoCampoTabelaVertical, x => x.TipoCampoTabelaVertical)
            };

            foreach (var campo in tabela.ConfiguracaoAppTabelaCampo.Where(x => x.TipoCampoChaveRetorno == (int)TipoCampoChaveRetorno.Chave))
                configuracao.CodigosChave[campo.CodigoCampoTabelaVertical] = campo.TipoCampoTabelaVertical;

            // Returning null without a key field lets CarregarEntidadeTabelaVertical rely on the
            // first key.
            return configuracao.CodigosChave.Count > 0 ? configuracao : null;
        }

        private ConfiguracaoAppVinculacao CarregarConfiguracaoVinculacao(int codigoEmpresa, VinculacaoDemandaTarefa nomeVinculacao)
        {
            var configuracaoApp = CarregarConfiguracaoApp(codigoEmpresa);

            // Null when the app configuration or the named link is missing; callers treat that as
            // "no links".
            return configuracaoApp?.ConfiguracaoAppVinculacao.FirstOrDefault(x => x.Identificador.Trim().Equals(nomeVinculacao.Descricao()));
        }

        /// <summary>
        /// A empresa tem configuração quando o aplicativo de demandas e tarefas está cadastrado para ela.
        /// </summary>
        public bool TemConfiguracaoEmpresa(int codigoEmpresa)
        {
            return CarregarConfiguracaoApp(codigoEmpresa) != null;
        }

        /// <summary>
        /// Esta camada lê sempre do banco e não guarda cache: os carregadores EmCache daqui não leem
        /// dados, e quem guarda as tabelas é DemandaTarefaConsultaServicoDadosCache.
        /// </summary>
        public void AtualizarCacheDemandaTarefa()
        {
            Logger.Info("DemandaTarefaConsultaServicoDadosBD não guarda cache; as tabelas são lidas do banco a cada consulta.");
        }

        #endregion

        #region Tabelas verticais

        /// <summary>
        /// Every vertical-table loader passes "Codigo" as the key property, so each entity type
        /// must expose a property with that name.
        /// </summary>
        public IEnumerable<MacroSetor> CarregarMacroSetores(int codigoEmpresa)
        {
            return CarregarTabelaVertical<MacroSetor>(codigoEmpresa, TabelasDemandaTarefa.MacroSetor, "Codigo");
        }

        public IEnumerable<Regiao> CarregarRegioes(int codigoEmpresa)
        {
            return CarregarTabelaVertical<Regiao>(codigoEmpresa, TabelasDemandaTarefa.Regiao, "Codigo");
        }

        public IEnumerable<Setor> CarregarSetores(int codigoEmpresa)
        {
            return CarregarTabelaVertical<Setor>(codigoEmpresa, TabelasDemandaTarefa.Setor, "Codigo");
        }

        public IEnumerable<Bairro> CarregarBairros(int codigoEmpresa)
        {
            return CarregarTabelaVertical<Bairro>(codigoEmpresa, TabelasDemandaTarefa.Bairro, "Codigo");
        }

        /// <summary>
        /// Os fiscais vêm dos usuários da empresa, não de uma tabela vertical.
        /// </summary>
        public IEnumerable<Fiscal> CarregarFiscais(int codigoEmpresa)
        {
            return CarregarUsuarioPorEmpresa(codigoEmpresa);
        }

        public IEnumerable<Equipe> CarregarEquipes(int codigoEmpresa)
        {
            return CarregarTabelaVertical<Equipe>(codigoEmpresa, TabelasDemandaTarefa.Equipe, "Codigo");
        }

        public IEnumerable<TipoServico> CarregarTiposServicos(int codigoEmpresa)
        {
            return CarregarTabelaVertical<TipoServico>(codigoEmpresa, TabelasDemandaTarefa.TipoServico, "Codigo");
        }

        public IEnumerable<SubTipoServico> CarregarSubTiposServicos(int codigoEmpresa)
        {
            return CarregarTabelaVertical<SubTipoServico>(codigoEmpresa, TabelasDemandaTarefa.SubTipoServico, "Codigo");
        }

        public IEnumerable<TipoFiscal> CarregarTiposFiscais(int codigoEmpresa)
        {
            return CarregarTabelaVertical<TipoFiscal>(codigoEmpresa, TabelasDemandaTarefa.TipoFiscal, "Codigo");
        }

        /// <summary>
        /// Nome do colaborador com a matrícula informada; texto vazio quando não há.
        /// </summary>
        public string CarregarColaboradorPorMatricula(string matricula, int codigoEmpresa)
        {
            // Loads the whole collaborator table on each call and compares the registration's text
            // form exactly, so extra spaces or a different case do not match.
            var colaborador = CarregarTabelaVerticalColaborador(codigoEmpresa).FirstOrDefault(x => x.Matricula.ToString().Equals(matricula));

            return colaborador != null ? colaborador.Nome : string.Empty;
        }

        #endregion

        #region Vinculações

        /// <summary>
        /// Códigos dos grupos filhos vinculados ao grupo pai, contando só registros não apagados e
        /// ainda vinculados.
        /// </summary>
        public IEnumerable<int> CarregarVinculacao(int codigoEmpresa, int codigoGrupoPai, VinculacaoDemandaTarefa nomeVinculacao)
        {
            // Unlike CarregarVinculacaoFiscal, this matches the record's parent group rather than
            // its parent record.
            var configuracao = CarregarConfiguracaoVinculacao(codigoEmpresa, nomeVinculacao);

            if (configuracao == null)
                return new List<int>();

            var registros = _servicoBD.CarregarTodos<VinculacaoRegistro>().AsQueryable();
            var agrupamentos = _servicoBD.CarregarTodos<VinculacaoAgrupamento>().AsQueryable();

            return (from a in agrupamentos
                    join r in registros on a.Codigo equals r.CodigoVinculacaoAgrupamento
                    where a.Apagado == Constantes.Apagado.Falso
                    && r.Apagado == Constantes.Apagado.Falso
                    && a.CodigoVinculacaoTabela == configuracao.CodigoVinculacaoTabelas
                    && r.CodigoGrupoPai == codigoGrupoPai
                    && r.DataDesvinculacao == null
                    select r.CodigoGrupoFilho).ToList();
        }

        /// <summary>
        /// Códigos dos fiscais (registro pai, que é o código do usuário) vinculados ao grupo pai.
        /// </summary>
        public IEnumerable<int> CarregarVinculacao_X_Fiscal(int codigoEmpresa, int codigoGrupoPai, VinculacaoDemandaTarefa nomeVinculacao)
        {
            // Same filter as CarregarVinculacao, but it returns parent record codes, which callers
            // match against Fiscal.CodigoGrupo.
            var configuracao = CarregarConfiguracaoVinculacao(codigoEmpresa, nomeVinculacao);

            if (configuracao == null)
                return new List<int>();

            var registros = _servicoBD.CarregarTodos<VinculacaoRegistro>().AsQueryable();
            var agrupamentos = _servicoBD.CarregarTodos<VinculacaoAgrupamento>().AsQueryable();

            return (from a in agrupamentos
                    join r in registros on a.Codigo equals r.CodigoVinculacaoAgrupamento
                    where a.Apagado == Constantes.Apagado.Falso
                    && r.Apagado == Constantes.Apagado.Falso
                    && a.CodigoVinculacaoTabela == configuracao.CodigoVinculacaoTabelas
                    && r.CodigoGrupoPai == codigoGrupoPai
                    && r.DataDesvinculacao == null
                    select r.CodigoRegistroPai).ToList();
        }

        /// <summary>
        /// Gets the linked child codes, then keeps the loaded table rows whose CodigoGrupo is among
        /// them. For example, macro sector 2 linked to regions 5 and 6 gives those two Regiao
        /// objects, and codes with no table row are dropped.
        /// </summary>
        public IEnumerable<Regiao> CarregarVinculacao_MacroSetor_Regiao(int codigoEmpresa, int codigoGrupoPai)
        {
            var vinculacao = CarregarVinculacao(codigoEmpresa, codigoGrupoPai, VinculacaoDemandaTarefa.MacroSetor_Regiao);
            return CarregarRegioes(codigoEmpresa).Where(x => vinculacao.Contains(x.CodigoGrupo)).ToList();
        }

        public IEnumerable<Setor> CarregarVinculacao_Regiao_Setor(int codigoEmpresa, int codigoGrupoPai)
        {
            var vinculacao = CarregarVinculacao(codigoEmpresa, codigoGrupoPai, VinculacaoDemandaTarefa.Regiao_Setor);
            return CarregarSetores(codigoEmpresa).Where(x => vinculacao.Contains(x.CodigoGrupo)).ToList();
        }

        public IEnumerable<Bairro> CarregarVinculacao_Setor_Bairro(int codigoEmpresa, int codigoGrupoPai)
        {
            var vinculacao = CarregarVinculacao(codigoEmpresa, codigoGrupoPai, VinculacaoDemandaTarefa.Setor_Bairro);
            return CarregarBairros(codigoEmpresa).Where(x => vinculacao.Contains(x.CodigoGrupo)).ToList();
        }

        public IEnumerable<SubTipoServico> CarregarVinculacao_TipoServico_SubTipoServico(int codigoEmpresa, int codigoGrupoPai)
        {
            var vinculacao = CarregarVinculacao(codigoEmpresa, codigoGrupoPai, VinculacaoDemandaTarefa.TipoServico_SubTIpoServico);
            return CarregarSubTiposServicos(codigoEmpresa).Where(x => vinculacao.Contains(x.CodigoGrupo)).ToList();
        }

        /// <summary>
        /// Uses the parent-record query, so codigoGrupoPai here is the user code, not a group.
        /// </summary>
        public IEnumerable<Bairro> CarregarVinculacao_Fiscal_Bairro(int codigoEmpresa, int codigoGrupoPai)
        {
            var vinculacao = CarregarVinculacaoFiscal(codigoEmpresa, codigoGrupoPai, VinculacaoDemandaTarefa.Fiscal_Bairro);
            return CarregarBairros(codigoEmpresa).Where(x => vinculacao.Contains(x.CodigoGrupo)).ToList();
        }

        public IEnumerable<Equipe> CarregarVinculacao_Bairro_Equipe(int codigoEmpresa, int codigoGrupoPai)
        {
            var vinculacao = CarregarVinculacao(codigoEmpresa, codigoGrupoPai, VinculacaoDemandaTarefa.Bairro_Equipe);
            return CarregarEquipes(codigoEmpresa).Where(x => vinculacao.Contains(x.CodigoGrupo)).ToList();
        }

        /// <summary>
        /// Team codes map to the user codes stored as parent records, and those are matched against
        /// each inspector's CodigoGrupo.
        /// </summary>
        public IEnumerable<Fiscal> CarregarVinculacao_Equipe_Fiscal(int codigoEmpresa, int codigoGrupoPai)
        {
            var vinculacao = CarregarVinculacao_X_Fiscal(codigoEmpresa, codigoGrupoPai, VinculacaoDemandaTarefa.Equipe_Fiscal);
            return CarregarFiscais(codigoEmpresa).Where(x => vinculacao.Contains(x.CodigoGrupo)).ToList();
        }

        /// <summary>
        /// The inverted query treats the given region code as the child group and returns the users
        /// linked to it.
        /// </summary>
        public IEnumerable<Fiscal> CarregarVinculacao_Fiscal_Regiao(int codigoEmpresa, int codigoGrupoPai)
        {
            var vinculacao = CarregarVinculacaoFiscalInvertido(codigoEmpresa, codigoGrupoPai, VinculacaoDemandaTarefa.Fiscal_Regiao);
            return CarregarFiscais(codigoEmpresa).Where(x => vinculacao.Contains(x.CodigoGrupo)).ToList();
        }

        /// <summary>
        /// Same inverted lookup on the Fiscal_Bairro link, starting from a neighborhood code.
        /// </summary>
        public IEnumerable<Fiscal> CarregarVinculacao_Bairro_Fiscal(int codigoEmpresa, int codigoGrupoPai)
        {
            var vinculacao = CarregarVinculacaoFiscalInvertido(codigoEmpresa, codigoGrupoPai, VinculacaoDemandaTarefa.Fiscal_Bairro);
            return CarregarFiscais(codigoEmpresa).Where(x => vinculacao.Contains(x.CodigoGrupo)).ToList();
        }

        /// <summary>
        /// Unidades de medida vinculadas ao tipo de serviço informado; TiposServicos de cada unidade
        /// traz os tipos vinculados a ela.
        /// </summary>
        public IEnumerable<Medidas> CarregarVinculacao_TipoServico_Medidas(int codigoEmpresa, int codigoGrupoPai)
        {
            // For each unit, the unit is the parent in Medida_TipoServico and the linked service
            // types become keys with null values. Distinct is needed because ToDictionary throws
            // on duplicate keys. For example, unit 3 linked to types 10 and 11 gets keys {10, 11},
            // and a codigoGrupoPai of 11 keeps it.
            var medidas = CarregarTabelaVertical<Medidas>(codigoEmpresa, TabelasDemandaTarefa.UnidadeMedida, "Codigo").ToList();

            foreach (var medida in medidas)
                medida.TiposServicos = CarregarVinculacao(codigoEmpresa, medida.CodigoGrupo, VinculacaoDemandaTarefa.Medida_TipoServico)
                                           .Distinct()
                                           .ToDictionary(c => (long)c, c => (long[])null);

            return medidas.Where(x => x.TiposServicos.ContainsKey(codigoGrupoPai)).ToList();
        }

        #endregion

        #region Dados de apoio

        /// <summary>
        /// Tabelas que o aplicativo do fiscal recebe, restritas aos níveis de acesso do usuário e
        /// lidas do banco a cada chamada.
        /// </summary>
        public DadosApoioV2 CarregarDadosDeApoioV2(int codigoEmpresa, int codigoUsuario)
        {
            // Materialized once because the Any checks below would otherwise run the access SQL
            // again for every row.
            var niveisAcesso = CarregarNivelAcesso(codigoEmpresa, codigoUsuario).ToList();
            var tiposServicos = CarregarTiposServicos(codigoEmpresa).ToList();
            var medidas = CarregarTabelaVertical<Medidas>(codigoEmpresa, TabelasDemandaTarefa.UnidadeMedida, "Codigo").ToList();

            // Must run before the units loop, which reads each service type's SubTipoServico.
            foreach (var tipo in tiposServicos)
                tipo.SubTipoServico = CarregarVinculacao_TipoServico_SubTipoServico(codigoEmpresa, tipo.CodigoGrupo);

            // Keeps only the types present in tiposServicos, since First would throw on any other.
            // Each kept type maps to its subtype codes; for example, type 10 with subtypes 100 and
            // 101 gives {10: [100, 101]}.
            foreach (var medida in medidas)
                medida.TiposServicos = CarregarVinculacao(codigoEmpresa, medida.CodigoGrupo, VinculacaoDemandaTarefa.Medida_TipoServico)
                                           .Distinct()
                                           .Where(c => tiposServicos.Any(t => t.CodigoGrupo == c))
                                           .ToDictionary(c => (long)c, c => tiposServicos.First(t => t.CodigoGrupo == c).SubTipoServico.Select(s => (long)s.CodigoGrupo).ToArray());

            // Macro sectors, regions, sectors and neighborhoods are limited to the user's access
            // levels, while service types and teams are not. BairroEquipe keeps each distinct
            // neighborhood and team pair with a team above 0. HierarquiaBairros keeps the first
            // row of each chain, including that row's team fields.
            return new DadosApoioV2
            {
                MacroSetor = CarregarMacroSetores(codigoEmpresa).Where(p => niveisAcesso.Any(q => q.CodigoMacroSetor == p.CodigoGrupo))
                                                                .Select(m => new { Codigo = m.CodigoGrupo, Descricao = m.Descricao }).ToList(),
                Regiao = CarregarRegioes(codigoEmpresa).Where(p => niveisAcesso.Any(q => q.CodigoRegiao == p.CodigoGrupo))
                                                       .Select(m => new { Codigo = m.CodigoGrupo, Descricao = m.Descricao }).ToList(),
                Setor = CarregarSetores(codigoEmpresa).Where(p => niveisAcesso.Any(q => q.CodigoSetor == p.CodigoGrupo))
                                                      .Select(m => new { Codigo = m.CodigoGrupo, Descricao = m.Descricao }).ToList(),
                Bairro = CarregarBairros(codigoEmpresa).Where(p => niveisAcesso.Any(q => q.CodigoBairro == p.CodigoGrupo))
                                                       .Select(m => new { Codigo = m.CodigoGrupo, Descricao = m.Descricao }).ToList(),
                TipoServico = tiposServicos.Select(x => new { Codigo = x.CodigoGrupo, Descricao = x.Descricao, SubTipoServico = x.SubTipoServico.Select(s => new { Codigo = s.CodigoGrupo, Descricao = s.Descricao }) }).ToList(),
                Equipe = CarregarEquipes(codigoEmpresa).Select(m => new { Codigo = m.CodigoGrupo, Descricao = m.Descricao }).ToList(),
                BairroEquipe = niveisAcesso.GroupBy(x => new { Codigo = x.CodigoBairro, x.CodigoEquipe })
                                           .Where(p => p.Key.CodigoEquipe > 0)
                                           .Select(m => new { Codigo = m.Key.Codigo, CodigoEquipe = m.Key.CodigoEquipe }).ToList(),
                HierarquiaBairros = niveisAcesso.GroupBy(p => new { p.CodigoMacroSetor, p.CodigoRegiao, p.CodigoSetor, p.CodigoBairro })
                                                .Select(m => m.First()).ToList(),
                Medidas = medidas.Select(x => new { Codigo = x.CodigoGrupo, Descricao = x.Descricao, TiposServicos = x.TiposServicos }).ToList()
            };
        }

        /// <summary>
        /// Os mesmos dados de apoio da versão 2, sem as unidades de medida.
        /// </summary>
        public DadosApoio CarregarDadosDeApoio(int codigoEmpresa, int codigoUsuario)
        {
            // Builds the full version 2 data, units included, and copies all of it except the
            // units.
            var dadosApoio = CarregarDadosDeApoioV2(codigoEmpresa, codigoUsuario);

            return new DadosApoio
            {
                MacroSetor = dadosApoio.MacroSetor,
                Regiao = dadosApoio.Regiao,
                Setor = dadosApoio.Setor,
                Bairro = dadosApoio.Bairro,
                TipoServico = dadosApoio.TipoServico,
                Equipe = dadosApoio.Equipe,
                BairroEquipe = dadosApoio.BairroEquipe,
                HierarquiaBairros = dadosApoio.HierarquiaBairros
            };
        }

        /// <summary>
        /// Hash dos dados de apoio de cada fiscal das empresas configuradas.
        /// </summary>
        public List<FiscalDadoApoioHash> RefazerHashsUsuariosPorDadosDeApoio()
        {
            // Companies without configuration are skipped before any per-inspector work begins.
            var hashs = new List<FiscalDadoApoioHash>();

            foreach (var empresa in CarregarEmpresas())
            {
                if (!TemConfiguracaoEmpresa(empresa.Codigo))
                    continue;

                foreach (var fiscal in CarregarFiscais(empresa.Codigo))
                {
                    // The inspector's CodigoGrupo is passed as the user code that the access SQL
                    // matches on FISCAL.CODIGO_REGISTRO_PAI.
                    var dadosApoio = CarregarDadosDeApoioV2(empresa.Codigo, fiscal.CodigoGrupo);
                    // The hash is taken over the serialized text, so any change in values or in
                    // list order changes it.
                    hashs.Add(new FiscalDadoApoioHash { CodigoFiscal = fiscal.CodigoGrupo, Hash = Ferramentas.md5(dadosApoio.ToJson()) });
                }
            }

            return hashs;
        }

        #endregion
    }
}
