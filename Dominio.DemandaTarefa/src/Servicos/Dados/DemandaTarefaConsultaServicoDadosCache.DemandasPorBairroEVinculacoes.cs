/*
 * Combines data from the wrapped service `_servico` with per-company lookup tables that come from
 * the `Carregar...EmCache` helpers. Demands for a neighborhood are joined to the cached service
 * type and subtype tables to build one display record per match. Each link method asks `_servico`
 * for the codes linked to a parent code and a link kind, then keeps only the cached child rows
 * whose `CodigoGrupo` is among those codes. A null link answer becomes an empty list, so these
 * methods never return null.
 */
using Dominio.DemandaTarefa.Contratos.Dados;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dominio.DemandaTarefa.Servicos.Dados
{
    public partial class DemandaTarefaConsultaServicoDadosCache : IDemandaTarefaConsultaServicoDados, IDisposable
    {
        /// <summary>
        /// Both joins are inner joins. A demand whose type or subtype code has no row in the cached
        /// tables is dropped. A code that matches two rows yields the demand twice. `ToList` runs
        /// the whole query once, here.
        /// </summary>
        public IEnumerable<ObjetoValor.DemandaEdicao> CarregarDemandasPorBairro(int codigoBairro, int codigoEmpresa)
        {
            // Demands are fetched from `_servico` on every call. Only the type and subtype tables
            // go through the cache helpers.
            var demandas = _servico.CarregarDemandasPorBairro(codigoBairro, codigoEmpresa);
            var tiposServicos = CarregarTiposServicosEmCache(codigoEmpresa);
            var subTiposServicos = CarregarSubTiposServicosEmCache(codigoEmpresa);

            // Joins on `CodigoTipoServico` then `CodigoSubTipoServico`, both against
            // `CodigoGrupo`. For example, a type described "A" and a subtype described "B" give
            // `TipoDemanda` "A > B". `Origem` "S" maps to "Sala de Monitoramento", and every other
            // value maps to "Responsável".
            return demandas.Join(tiposServicos, d => d.CodigoTipoServico, ts => ts.CodigoGrupo, (d, ts) => new { d, ts })
                                        .Join(subTiposServicos, a => a.d.CodigoSubTipoServico, sts => sts.CodigoGrupo, (a, sts) => new ObjetoValor.DemandaEdicao
                                        {
                                            Codigo = a.d.Codigo,
                                            CodigoMacroSetor = a.d.CodigoMacroSetor,
                                            CodigoSetor = a.d.CodigoSetor,
                                            CodigoRegiao = a.d.CodigoRegiao,
                                            CodigoBairro = a.d.CodigoBairro,
                                            CodigoFiscal = a.d.CodigoFiscal,
                                            CodigoTipoServico = a.d.CodigoTipoServico,
                                            CodigoSubTipoServico = a.d.CodigoSubTipoServico,
                                            TipoDemanda = a.ts.Descricao + " > " + sts.Descricao,
                                            NomeSolicitante = a.d.NomeSolicitante,
                                            EmailSolicitante = a.d.EmailSolicitante,
                                            TelefoneSolicitante = a.d.TelefoneSolicitante,
                                            Observacao = a.d.Observacao,
                                            DataAbertura = a.d.DataAbertura,
                                            DataFechamento = a.d.DataFechamento,
                                            Prioridade = a.d.Prioridade,
                                            Latitude = a.d.Latitude,
                                            Longitude = a.d.Longitude,
                                            Endereco = a.d.Endereco,
                                            Status = a.d.Status,
                                            Origem = a.d.Origem.Equals("S") ? "Sala de Monitoramento" : "Responsável",
                                            CodigoResponsavel = a.d.CodigoResponsavel,
                                            CodigoEmpresa = a.d.CodigoEmpresa
                                        }).ToList();

        }

        #region Vinculações

        /// <summary>
        /// Child regions linked to a macro-sector code. The other link methods below follow the
        /// same shape: fetch linked codes, filter a cached table, or return an empty list.
        /// </summary>
        public IEnumerable<ObjetoValor.TabelasDinamicas.Regiao> CarregarVinculacao_MacroSetor_Regiao(int codigoEmpresa, int codigoGrupoPai)
        {
            // The enum value picks which kind of link `_servico` reads. Here `codigoGrupoPai` is
            // the parent side of MacroSetor_Regiao.
            var vinculacao = _servico.CarregarVinculacao(codigoEmpresa, codigoGrupoPai, Enumeradores.VinculacaoDemandaTarefa.MacroSetor_Regiao);

            // A null answer is turned into an empty list below, so callers can enumerate the
            // result without a null check.
            if (vinculacao != null)
            {
                var tabelas = CarregarRegioesEmCache(codigoEmpresa);

                // `Where` is deferred. The filter runs when the caller enumerates the result, and
                // runs again on each enumeration, calling `Contains` on the link codes for every
                // cached region.
                return tabelas.Where(x => vinculacao.Contains(x.CodigoGrupo));
            }
            else
                return new List<ObjetoValor.TabelasDinamicas.Regiao>();
        }

        /// <summary>
        /// Sectors linked to a region code, filtered from the cached sector table.
        /// </summary>
        public IEnumerable<ObjetoValor.TabelasDinamicas.Setor> CarregarVinculacao_Regiao_Setor(int codigoEmpresa, int codigoGrupoPai)
        {
            var vinculacao = _servico.CarregarVinculacao(codigoEmpresa, codigoGrupoPai, Enumeradores.VinculacaoDemandaTarefa.Regiao_Setor);

            if (vinculacao != null)
            {
                var tabelas = CarregarSetoresEmCache(codigoEmpresa);

                return tabelas.Where(x => vinculacao.Contains(x.CodigoGrupo));
            }
            else
                return new List<ObjetoValor.TabelasDinamicas.Setor>();
        }

        /// <summary>
        /// Neighborhoods linked to a sector code, filtered from the cached neighborhood table.
        /// </summary>
        public IEnumerable<ObjetoValor.TabelasDinamicas.Bairro> CarregarVinculacao_Setor_Bairro(int codigoEmpresa, int codigoGrupoPai)
        {
            var vinculacao = _servico.CarregarVinculacao(codigoEmpresa, codigoGrupoPai, Enumeradores.VinculacaoDemandaTarefa.Setor_Bairro);

            if (vinculacao != null)
            {
                var tabelas = CarregarBairrosEmCache(codigoEmpresa);

                return tabelas.Where(x => vinculacao.Contains(x.CodigoGrupo));
            }
            else
                return new List<ObjetoValor.TabelasDinamicas.Bairro>();
        }

        /// <summary>
        /// Subtypes linked to a service type code. These come from the same cached subtype table
        /// that `CarregarDemandasPorBairro` joins against.
        /// </summary>
        public IEnumerable<ObjetoValor.TabelasDinamicas.SubTipoServico> CarregarVinculacao_TipoServico_SubTipoServico(int codigoEmpresa, int codigoGrupoPai)
        {
            var vinculacao = _servico.CarregarVinculacao(codigoEmpresa, codigoGrupoPai, Enumeradores.VinculacaoDemandaTarefa.TipoServico_SubTIpoServico);

            if (vinculacao != null)
            {
                var tabelas = CarregarSubTiposServicosEmCache(codigoEmpresa);

                return tabelas.Where(x => vinculacao.Contains(x.CodigoGrupo));
            }
            else
                return new List<ObjetoValor.TabelasDinamicas.SubTipoServico>();
        }

        /// <summary>
        /// Reads the link codes through `CarregarVinculacaoFiscal` rather than
        /// `CarregarVinculacao`. The codes are matched against the cached neighborhood table.
        /// </summary>
        public IEnumerable<ObjetoValor.TabelasDinamicas.Bairro> CarregarVinculacao_Fiscal_Bairro(int codigoEmpresa, int codigoGrupoPai)
        {
            var vinculacao = _servico.CarregarVinculacaoFiscal(codigoEmpresa, codigoGrupoPai, Enumeradores.VinculacaoDemandaTarefa.Fiscal_Bairro);

            if (vinculacao != null)
            {
                var tabelas = CarregarBairrosEmCache(codigoEmpresa);

                return tabelas.Where(x => vinculacao.Contains(x.CodigoGrupo));
            }
            else
                return new List<ObjetoValor.TabelasDinamicas.Bairro>();
        }

        /// <summary>
        /// Teams linked to a neighborhood code, filtered from the cached team table.
        /// </summary>
        public IEnumerable<ObjetoValor.TabelasDinamicas.Equipe> CarregarVinculacao_Bairro_Equipe(int codigoEmpresa, int codigoGrupoPai)
        {
            var vinculacao = _servico.CarregarVinculacao(codigoEmpresa, codigoGrupoPai, Enumeradores.VinculacaoDemandaTarefa.Bairro_Equipe);

            if (vinculacao != null)
            {
                var tabelas = CarregarEquipesEmCache(codigoEmpresa);

                return tabelas.Where(x => vinculacao.Contains(x.CodigoGrupo));
            }
            else
                return new List<ObjetoValor.TabelasDinamicas.Equipe>();
        }

        /// <summary>
        /// Link codes come from `CarregarVinculacao_X_Fiscal` and are matched against the cached
        /// fiscal table, so the result is fiscais.
        /// </summary>
        public IEnumerable<ObjetoValor.TabelasDinamicas.Fiscal> CarregarVinculacao_Equipe_Fiscal(int codigoEmpresa, int codigoGrupoPai)
        {
            var vinculacao = _servico.CarregarVinculacao_X_Fiscal(codigoEmpresa, codigoGrupoPai, Enumeradores.VinculacaoDemandaTarefa.Equipe_Fiscal);

            if (vinculacao != null)
            {
                var tabelas = CarregarFiscaisEmCache(codigoEmpresa);

                return tabelas.Where(x => vinculacao.Contains(x.CodigoGrupo));
            }
            else
                return new List<ObjetoValor.TabelasDinamicas.Fiscal>();
        }

        /// <summary>
        /// Uses `CarregarVinculacaoFiscalInvertido` with Fiscal_Regiao. The codes it returns are
        /// matched against the fiscal table, not the region table, so the result is fiscais tied to
        /// `codigoGrupoPai`.
        /// </summary>
        public IEnumerable<ObjetoValor.TabelasDinamicas.Fiscal> CarregarVinculacao_Fiscal_Regiao(int codigoEmpresa, int codigoGrupoPai)
        {
            var vinculacao = _servico.CarregarVinculacaoFiscalInvertido(codigoEmpresa, codigoGrupoPai, Enumeradores.VinculacaoDemandaTarefa.Fiscal_Regiao);

            if (vinculacao != null)
            {
                var tabelas = CarregarFiscaisEmCache(codigoEmpresa);

                return tabelas.Where(x => vinculacao.Contains(x.CodigoGrupo));
            }
            else
                return new List<ObjetoValor.TabelasDinamicas.Fiscal>();
        }

        /// <summary>
        /// Uses the same Fiscal_Bairro link kind as `CarregarVinculacao_Fiscal_Bairro`, but through
        /// the inverted call. It filters the fiscal table instead of the neighborhood table, so it
        /// returns fiscais for a neighborhood code.
        /// </summary>
        public IEnumerable<ObjetoValor.TabelasDinamicas.Fiscal> CarregarVinculacao_Bairro_Fiscal(int codigoEmpresa, int codigoGrupoPai)
        {
            var vinculacao = _servico.CarregarVinculacaoFiscalInvertido(codigoEmpresa, codigoGrupoPai, Enumeradores.VinculacaoDemandaTarefa.Fiscal_Bairro);

            if (vinculacao != null)
            {
                var tabelas = CarregarFiscaisEmCache(codigoEmpresa);

                return tabelas.Where(x => vinculacao.Contains(x.CodigoGrupo));
            }
            else
                return new List<ObjetoValor.TabelasDinamicas.Fiscal>();
        }

        #endregion Vinculações


    }
}
