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

namespace Dominio.DemandaTarefa.Servicos.Dados
{
    public sealed partial class DemandaTarefaConsultaServicoDadosBD : IDemandaTarefaConsultaServicoDados
    {
        #region Métodos

        /// <summary>
        /// Returns the child group codes linked to the parent record, counting only undeleted,
        /// still-linked rows; an unconfigured link yields an empty list.
        /// </summary>
        public IEnumerable<int> CarregarVinculacaoFiscal(int codigoEmpresa, int codigoRegistroPai, VinculacaoDemandaTarefa nomeVinculacao)
        {
            var configuracao = CarregarConfiguracaoVinculacao(codigoEmpresa, nomeVinculacao);

            if (configuracao != null)
            {
                // Both tables are loaded through CarregarTodos before the join, so the filter may
                // run in memory over every row.
                var registros = _servicoBD.CarregarTodos<VinculacaoRegistro>().AsQueryable();
                var agrupamentos = _servicoBD.CarregarTodos<VinculacaoAgrupamento>().AsQueryable();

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
        /// The inverse of CarregarVinculacaoFiscal: returns the parent record codes linked to one
        /// child group under the same rules.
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

        public IEnumerable<NivelAcessoBairro> CarregarNivelAcesso(int codigoEmpresa, int codigoUsuario)
        {
            var setorBairro = CarregarConfiguracaoVinculacao(codigoEmpresa, VinculacaoDemandaTarefa.Setor_Bairro)?.CodigoVinculacaoTabelas;
            var regiaoSetor = CarregarConfiguracaoVinculacao(codigoEmpresa, VinculacaoDemandaTarefa.Regiao_Setor)?.CodigoVinculacaoTabelas;
            var macroSetorRegiao = CarregarConfiguracaoVinculacao(codigoEmpresa, VinculacaoDemandaTarefa.MacroSetor_Regiao)?.CodigoVinculacaoTabelas;
            var fiscalBairro = CarregarConfiguracaoVinculacao(codigoEmpresa, VinculacaoDemandaTarefa.Fiscal_Bairro)?.CodigoVinculacaoTabelas;
            var bairroEquipe = CarregarConfiguracaoVinculacao(codigoEmpresa, VinculacaoDemandaTarefa.Bairro_Equipe)?.CodigoVinculacaoTabelas;

            // All five link tables must be configured; if any is missing the user gets no access
            // levels instead of a partial hierarchy.
            if (!(setorBairro.HasValue && regiaoSetor.HasValue && macroSetorRegiao.HasValue && fiscalBairro.HasValue && bairroEquipe.HasValue))
                return Enumerable.Empty<NivelAcessoBairro>();

            // The hierarchy walks up from the neighbourhood: the user's inspector link gives the
            // neighbourhood, its parent is the sector, the sector's parent the region, and the
            // region's parent the macro-sector. Only links with no unlink date count.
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

            // Values are interpolated straight into the SQL text, so they must stay integer codes.
            var dados = _repositoryDapper.GetList<NivelAcessoBairro>(comandoSql);

            // The team is joined by parent code alone, so a neighbourhood can match a child row
            // from another link table; such rows keep the neighbourhood but report team 0, the
            // same as having no team.
            foreach (var item in dados)
                if (item.CodigoVinculacaoTabelasEquipe != 0 && item.CodigoVinculacaoTabelasEquipe != bairroEquipe)
                {
                    item.CodigoVinculacaoTabelasEquipe = 0;
                    item.CodigoEquipe = 0;
                }

            // Distinct runs after the team reset, so rows that differed only by an unrelated team
            // collapse into one, provided NivelAcessoBairro compares by value.
            return dados.Distinct();
        }

        public IEnumerable<T> CarregarTabelaVertical<T>(int codigoEmpresa, TabelasDemandaTarefa nomeTabela, string nomeCampoChave) where T : class
        {
            var configuracao = CarregarConfiguracaoTabelaVertical(codigoEmpresa, nomeTabela, nomeCampoChave);

            if (configuracao != null)
                return CarregarEntidadeTabelaVertical<T>(configuracao.CodigoTabela, configuracao.NomeCampoChave, configuracao.CodigosChave, configuracao.CodigosRetorno, SEPARADOR);
            else
                return new List<T>();
        }

        /// <summary>
        /// Always returns an empty list; no data is read.
        /// </summary>
        public IEnumerable<Fiscal> CarregarFiscaisEmCache(int codigoEmpresa)
        {
            return new List<Fiscal>();
        }



        private IEnumerable<T> CarregarEntidadeTabelaVertical<T>(int codigoTabela, string nomeCampoChave, Dictionary<int, int> codigosChave, Dictionary<int, int> codigosRetorno, string separador) where T : class
        {
            // Only the first key field filters the codes query; extra entries in codigosChave are
            // used only to look up the text flag.
            var codigos = _servicoBD.CarregarPorEspecificacoes<TabelaVerticalRepositorio>(DemandaTarefaEspecificacao.CarregarCodigosFiscaisPorEmpresaTabelaCampoChave(codigoTabela, codigosChave.First().Key)).ToList();
            var descricoes = _servicoBD.CarregarPorEspecificacoes<TabelaVerticalRepositorio>(DemandaTarefaEspecificacao.CarregarDescricaoFiscaisPorEmpresaTabelaCampoChave(codigoTabela, codigosRetorno.Select(c => c.Key).ToArray())).ToList();
            Type tipo = typeof(T);

            // T must expose the key property named by nomeCampoChave, plus CodigoGrupo and
            // Descricao; a missing one gives a null PropertyInfo and SetValue throws.
            PropertyInfo propriedadeChave = tipo.GetProperty(nomeCampoChave);
            PropertyInfo propriedadeCodigo = tipo.GetProperty("CodigoGrupo");
            PropertyInfo propriedadeDescricao = tipo.GetProperty("Descricao");

            // The method is an iterator, so nothing is queried until the caller enumerates the
            // result.
            foreach (var item in codigos)
            {
                var retorno = Activator.CreateInstance<T>();

                // A flag of 1 in the field map means the value is stored as text; any other flag
                // reads the integer column.
                if (codigosChave[item.CodigoCampo] == 1)
                {
                    propriedadeChave.SetValue(retorno, item.ValorString, null);
                }
                else
                {
                    propriedadeChave.SetValue(retorno, item.ValorInteiro, null);
                }

                propriedadeCodigo.SetValue(retorno, item.CodigoGrupo, null);
                // Descricao joins every return field of the same group in record-code order, e.g.
                // "Centro" and 12 with separator " - " become "Centro - 12".
                propriedadeDescricao.SetValue(retorno, string.Join(separador, descricoes.Where(c => c.CodigoGrupo == item.CodigoGrupo).OrderBy(c => c.Codigo).Select(c => codigosRetorno[c.CodigoCampo] == 1 ? c.ValorString : c.ValorInteiro.ToString()).ToList()), null);

                yield return retorno;
            }

            yield break;
        }

        /// <summary>
        /// Setting the field to null makes a second Dispose call do nothing.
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

        public DetalheDemanda CarregarDetalheDemanda(int codigoDemanda)
        {
            var especificacao = DemandaTarefaEspecificacao.CarregarDemandaPorCodigo(codigoDemanda);
            var detalheDemanda = _servicoBD.CarregarPorEspecificacoes<Demanda>(
                                            especificacao,
                                            x => x.ApontamentoDemandas,
                                            x => x.ApontamentoDemandas.Select(y => y.FotoDemandas)).FirstOrDefault();

            // Sorting happens in memory after the eager load of entries and their photos, so the
            // mapped result lists entries oldest first.
            detalheDemanda.ApontamentoDemandas = detalheDemanda.ApontamentoDemandas.OrderBy(x => x.Data).ToList();
            // QuantidadeApontamentos counts photos, not time entries: the sum of FotoDemandas over
            // every entry, e.g. entries with 2, 0 and 3 photos give 5.
            detalheDemanda.QuantidadeApontamentos = detalheDemanda.ApontamentoDemandas.Sum(x => x.FotoDemandas.Count);

            return detalheDemanda.MapearPara<DetalheDemanda>();
        }
    }
}
