using System;
using System.Collections.Generic;
using System.Linq;
using Dominio.DemandaTarefa.Contratos.Dados;
using InfraEstrutura.Geral;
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

        private IDemandaTarefaConsultaServicoDados _servico;
        public DemandaTarefaConsultaServicoDadosCache
        (
            IDemandaTarefaConsultaServicoDados servico,
            ICache cache
        )
        {
            _cache = cache;
            _servico = servico;
        }

        public Dominio.DemandaTarefa.ObjetoValor.DetalheDemanda CarregarDetalheDemanda(int codigoDemanda)
        {
            var demanda = _servico.CarregarDetalheDemanda(codigoDemanda);

            // All three lookup tables are keyed by the demand's company, so the demand must be
            // loaded first. A null demand from the wrapped service throws here.
            IEnumerable<EntidadeTipoServico> tipoServicos = CarregarTiposServicosEmCache(demanda.CodigoEmpresa);
            IEnumerable<EntidadeSubTipoServico> subTipoServicos = CarregarSubTiposServicosEmCache(demanda.CodigoEmpresa);
            IEnumerable<EntidadeFiscal> fiscais = CarregarFiscaisEmCache(demanda.CodigoEmpresa);

            // A null table leaves the name as the wrapped service set it. A table with no matching
            // group sets the name to an empty string.
            if (fiscais != null)
            {
                var fiscaisSelecionados = fiscais.Where(f => f.CodigoGrupo == demanda.CodigoFiscal);
                // When several entries share the group code, the first in table order supplies the
                // description.
                demanda.Fiscal = fiscaisSelecionados.Count() > 0 ? fiscaisSelecionados.First().Descricao : "";
            }

            if (tipoServicos != null)
            {
                var tipoServicosSelecionados = tipoServicos.Where(t => t.CodigoGrupo == demanda.CodigoTipoServico);
                demanda.Tipo = tipoServicosSelecionados.Count() > 0 ? tipoServicosSelecionados.First().Descricao : "";
            }

            if (subTipoServicos != null)
            {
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
            if (_servico != null)
            {
                _servico.Dispose();
                _servico = null;
            }

            if (_cache != null) _cache = null;
        }
    }
}
