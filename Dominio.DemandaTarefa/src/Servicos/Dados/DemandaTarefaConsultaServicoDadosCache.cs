/*
 * Wraps a second implementation of the same data-service contract. Most methods forward their
 * arguments to it and return its result unchanged. CarregarDetalheDemanda first loads the demand
 * from the wrapped service, then uses its CodigoEmpresa to read the type, subtype and inspector
 * tables from the per-company cache, writes their descriptions onto the demand and attaches its
 * progress entries. CarregarDadosDeApoio and RefazerHashsUsuariosPorDadosDeApoio both build on
 * CarregarDadosDeApoioV2, the second once per inspector of each configured company. Dispose
 * releases the wrapped service, and no method may be called after it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dominio.DemandaTarefa.Contratos.Dados;
using InfraEstrutura.Geral;
using InfraEstrutura;
using InfraEstrutura.Utils;
using Contexto.DemandaTarefa.Entidades;
using Dominio.DemandaTarefa.Enumeradores;
using Dominio.DemandaTarefa.ObjetoValor;
using Dominio.DemandaTarefa.ObjetoValor.TabelasDinamicas;
using Dominio.DemandaTarefa.ObjetoValor.v2;
using EntidadeApontamentoQuantitativoDemanda = Dominio.DemandaTarefa.ObjetoValor.ApontamentoQuantitativoDemanda;
using EntidadeFiscal = Dominio.DemandaTarefa.ObjetoValor.TabelasDinamicas.Fiscal;
using EntidadeTipoServico = Dominio.DemandaTarefa.ObjetoValor.TabelasDinamicas.TipoServico;
using EntidadeSubTipoServico = Dominio.DemandaTarefa.ObjetoValor.TabelasDinamicas.SubTipoServico;

namespace Dominio.DemandaTarefa.Servicos.Dados
{
    public partial class DemandaTarefaConsultaServicoDadosCache : IDemandaTarefaConsultaServicoDados, IDisposable
    {
        /// <summary>
        /// Decorator over the data service: lookup tables come from the per-company cache, and
        /// everything else goes to the wrapped service.
        /// </summary>
        private ICache _cache;

        /// <summary>
        /// Every forwarding method dereferences this field with no null check, so once Dispose has
        /// set it to null any of those calls throws NullReferenceException.
        /// </summary>
        private IDemandaTarefaConsultaServicoDados _servico;
        /// <summary>
        /// Both dependencies are stored as given and neither is checked, so a null service only
        /// fails at the first call that uses it.
        /// </summary>
        public DemandaTarefaConsultaServicoDadosCache
        (
            IDemandaTarefaConsultaServicoDados servico,
            ICache cache
        )
        {
            _cache = cache;
            _servico = servico;
        }

        /// <summary>
        /// Returns null as soon as the wrapped service finds no demand, before any cache table is
        /// read. Otherwise it returns the same object the wrapped service produced, with Fiscal,
        /// Tipo, SubTipo and ApontamentosObs overwritten.
        /// </summary>
        public Dominio.DemandaTarefa.ObjetoValor.DetalheDemanda CarregarDetalheDemanda(int codigoDemanda)
        {
            var demanda = _servico.CarregarDetalheDemanda(codigoDemanda);
            if (demanda == null)
                return null;

            // All three lookup tables are keyed by the demand's company, so the demand must be
            // loaded first.
            IEnumerable<EntidadeTipoServico> tipoServicos = CarregarTiposServicosEmCache(demanda.CodigoEmpresa);
            IEnumerable<EntidadeSubTipoServico> subTipoServicos = CarregarSubTiposServicosEmCache(demanda.CodigoEmpresa);
            IEnumerable<EntidadeFiscal> fiscais = CarregarFiscaisEmCache(demanda.CodigoEmpresa);

            // A null table leaves the name as the wrapped service set it. A table with no matching
            // group sets the name to an empty string.
            if (fiscais != null)
            {
                // The Where query is deferred, so it is enumerated twice, once by Count() and once
                // by First(). For example, with the table codes [5, 7, 5] and CodigoFiscal 5,
                // Count() gives 2 and the first entry with code 5 supplies the name.
                var fiscaisSelecionados = fiscais.Where(f => f.CodigoGrupo == demanda.CodigoFiscal);
                // When several entries share the group code, the first in table order supplies the
                // description.
                demanda.Fiscal = fiscaisSelecionados.Count() > 0 ? fiscaisSelecionados.First().Descricao : "";
            }

            if (tipoServicos != null)
            {
                // The type and subtype follow the same pattern as the inspector. If
                // CodigoTipoServico is 3 and the table has no group 3, Tipo becomes "".
                var tipoServicosSelecionados = tipoServicos.Where(t => t.CodigoGrupo == demanda.CodigoTipoServico);
                demanda.Tipo = tipoServicosSelecionados.Count() > 0 ? tipoServicosSelecionados.First().Descricao : "";
            }

            if (subTipoServicos != null)
            {
                // The subtype is matched on its own code alone, not on the type chosen above, so a
                // subtype whose group belongs to another type still supplies its name.
                var subTipoServicosSelecionados = subTipoServicos.Where(s => s.CodigoGrupo == demanda.CodigoSubTipoServico);
                demanda.SubTipo = subTipoServicosSelecionados.Count() > 0 ? subTipoServicosSelecionados.First().Descricao : "";
            }

            // Progress entries are sorted ascending by DataHora. The sort is deferred, so it runs
            // each time ApontamentosObs is enumerated.
            demanda.ApontamentosObs = CarregarApontamentosDemanda(codigoDemanda, demanda.CodigoEmpresa).OrderBy(x => x.DataHora);

            return demanda;
        }

        /// <summary>
        /// The wrapped service is disposed, but the cache is only dropped, because it is shared
        /// across instances. Repeated calls are harmless, since both fields are nulled.
        /// </summary>
        public void Dispose()
        {
            // The null check makes a second Dispose skip the service, so it is disposed only once.
            if (_servico != null)
            {
                _servico.Dispose();
                _servico = null;
            }

            if (_cache != null) _cache = null;
        }

        #region Repasse ao serviço de dados

        /// <summary>
        /// Every method from here to CarregarTabelaVerticalColaborador returns the wrapped
        /// service's result as it is, with no cache read and no descriptions added.
        /// </summary>
        public IEnumerable<DemandaApontamentoFoto> CarregarFotosDemanda(int codigoDemanda, int codigoEmpresa)
        {
            return _servico.CarregarFotosDemanda(codigoDemanda, codigoEmpresa);
        }

        public IEnumerable<TarefaApontamentoFoto> CarregarFotosTarefa(int codigoTarefa, int codigoEmpresa)
        {
            return _servico.CarregarFotosTarefa(codigoTarefa, codigoEmpresa);
        }

        /// <summary>
        /// The type argument and key field name are passed through untouched, so what T may be is
        /// decided by the wrapped service.
        /// </summary>
        public IEnumerable<T> CarregarTabelaVertical<T>(int codigoEmpresa, TabelasDemandaTarefa nomeTabela, string nomeCampoChave) where T : class
        {
            return _servico.CarregarTabelaVertical<T>(codigoEmpresa, nomeTabela, nomeCampoChave);
        }

        public IEnumerable<int> CarregarVinculacao(int codigoEmpresa, int codigoGrupoPai, VinculacaoDemandaTarefa nomeVinculacao)
        {
            return _servico.CarregarVinculacao(codigoEmpresa, codigoGrupoPai, nomeVinculacao);
        }

        public IEnumerable<int> CarregarVinculacao_X_Fiscal(int codigoEmpresa, int codigoGrupoPai, VinculacaoDemandaTarefa nomeVinculacao)
        {
            return _servico.CarregarVinculacao_X_Fiscal(codigoEmpresa, codigoGrupoPai, nomeVinculacao);
        }

        public IEnumerable<int> CarregarVinculacaoFiscal(int codigoEmpresa, int codigoRegistroPai, VinculacaoDemandaTarefa nomeVinculacao)
        {
            return _servico.CarregarVinculacaoFiscal(codigoEmpresa, codigoRegistroPai, nomeVinculacao);
        }

        public IEnumerable<int> CarregarVinculacaoFiscalInvertido(int codigoEmpresa, int codigoGrupoFilho, VinculacaoDemandaTarefa nomeVinculacao)
        {
            return _servico.CarregarVinculacaoFiscalInvertido(codigoEmpresa, codigoGrupoFilho, nomeVinculacao);
        }

        public IEnumerable<Tarefa> CarregarTarefasPorBairro(int codigoBairro)
        {
            return _servico.CarregarTarefasPorBairro(codigoBairro);
        }

        public IEnumerable<Tarefa> CarregarTarefasPorBairros(List<int> codigoBairro, int codigoRegiao)
        {
            return _servico.CarregarTarefasPorBairros(codigoBairro, codigoRegiao);
        }

        public IEnumerable<Demanda> CarregarRelatorioDemandas(List<int> listaDemandas)
        {
            return _servico.CarregarRelatorioDemandas(listaDemandas);
        }

        public DetalheTarefa CarregarDetalheTarefa(int codigoApontamento, int codigoEmpresa)
        {
            return _servico.CarregarDetalheTarefa(codigoApontamento, codigoEmpresa);
        }

        public Usuario CarregarUsuarioPorCodigo(int codigoUsuario)
        {
            return _servico.CarregarUsuarioPorCodigo(codigoUsuario);
        }

        public LogotipoEmpresa CarregarLogotipoEmpresa(int codigoEmpresa)
        {
            return _servico.CarregarLogotipoEmpresa(codigoEmpresa);
        }

        /// <summary>
        /// Two overloads. This one also takes a sector code and returns a TarefaApontamentos, while
        /// the one below takes only the task code and returns a list.
        /// </summary>
        public TarefaApontamentos CarregarApontamentosTarefa(int codigoTarefa, int codigoSetor)
        {
            return _servico.CarregarApontamentosTarefa(codigoTarefa, codigoSetor);
        }

        public List<TarefaApontamento> CarregarApontamentosTarefa(int codigoTarefa)
        {
            return _servico.CarregarApontamentosTarefa(codigoTarefa);
        }

        public IEnumerable<Tarefa> RelatorioTarefa(List<int> listaTarefas)
        {
            return _servico.RelatorioTarefa(listaTarefas);
        }

        public IEnumerable<Veiculo> CarregarVeiculosEmpresa(int codigoEmpresa)
        {
            return _servico.CarregarVeiculosEmpresa(codigoEmpresa);
        }

        public VeiculoPosicao CarregarVeiculoUltimaPosicaoStatus(int codigoVeiculo)
        {
            return _servico.CarregarVeiculoUltimaPosicaoStatus(codigoVeiculo);
        }

        public VeiculoIcone CarregarIconeVeiculo(int codigoTipo)
        {
            return _servico.CarregarIconeVeiculo(codigoTipo);
        }

        public IEnumerable<VeiculoPosicao> CarregarUltimaPosicaoListaVeiculos(List<int> listaVeiculos)
        {
            return _servico.CarregarUltimaPosicaoListaVeiculos(listaVeiculos);
        }

        public IEnumerable<RastreamentoHistorico> CarregarHistoricoVeiculo(int codigoVeiculo, DateTime dataBusca, int? quantidade)
        {
            return _servico.CarregarHistoricoVeiculo(codigoVeiculo, dataBusca, quantidade);
        }

        public FormaColeta CarregarFormaPorEntidade(int codigoGrupo)
        {
            return _servico.CarregarFormaPorEntidade(codigoGrupo);
        }

        public IEnumerable<FormaColeta> CarregarListaFormasPorEntidades(List<int> listaCodigos)
        {
            return _servico.CarregarListaFormasPorEntidades(listaCodigos);
        }

        /// <summary>
        /// These inspectors come from the wrapped service on every call, not from the company cache
        /// that the detail and hash methods use.
        /// </summary>
        public IEnumerable<Fiscal> CarregarUsuarioPorEmpresa(int codigoEmpresa)
        {
            return _servico.CarregarUsuarioPorEmpresa(codigoEmpresa);
        }

        public IEnumerable<Usuario> CarregarUsuariosSistemaPorEmpresa(int codigoEmpresa)
        {
            return _servico.CarregarUsuariosSistemaPorEmpresa(codigoEmpresa);
        }

        public IEnumerable<Colaborador> CarregarTabelaVerticalColaborador(int codigoEmpresa)
        {
            return _servico.CarregarTabelaVerticalColaborador(codigoEmpresa);
        }

        /// <summary>
        /// Os mesmos dados de apoio da versão 2, sem as unidades de medida.
        /// </summary>
        public DadosApoio CarregarDadosDeApoio(int codigoEmpresa, int codigoUsuario)
        {
            // Every value is assigned from the v2 result as it is, so the two objects hold the
            // same values for these eight properties. Anything else in the v2 result is dropped.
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
        /// Refaz, para cada fiscal das empresas configuradas, o hash dos dados de apoio que o
        /// aplicativo recebe; o comando de alteração compara com o hash gravado.
        /// </summary>
        public List<FiscalDadoApoioHash> RefazerHashsUsuariosPorDadosDeApoio()
        {
            // One entry is added per inspector of each configured company, in company order and
            // then cache order. An inspector code repeated in the cache gives repeated entries.
            var hashs = new List<FiscalDadoApoioHash>();

            foreach (var empresa in CarregarEmpresas())
            {
                // A company with no configuration contributes no entries at all, not even empty
                // ones.
                if (!TemConfiguracaoEmpresa(empresa.Codigo))
                    continue;

                foreach (var fiscal in CarregarFiscaisEmCache(empresa.Codigo))
                {
                    // The inspector's group code is passed as the user code, so each hash covers
                    // the support data built for that inspector.
                    var dadosApoio = CarregarDadosDeApoioV2(empresa.Codigo, fiscal.CodigoGrupo);
                    // Hash is the MD5 of the JSON form of the support data, so any change that
                    // alters the serialized JSON gives a different hash for that inspector.
                    hashs.Add(new FiscalDadoApoioHash { CodigoFiscal = fiscal.CodigoGrupo, Hash = Ferramentas.md5(dadosApoio.ToJson()) });
                }
            }

            // Comes back empty when no company is configured or no configured company has
            // inspectors in its cache.
            return hashs;
        }

        #endregion
    }
}
