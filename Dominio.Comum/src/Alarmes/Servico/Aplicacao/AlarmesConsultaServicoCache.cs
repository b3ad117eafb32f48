/*
 * Keeps a cached summary of pending alarms with one entry per alarm event, operation, vehicle and
 * critical flag, holding a count in TotalAlarmes, and answers count queries from it.
 * CarregarVeiculosAlarmesResumo fills the cache by grouping raw rows from the remote client. The
 * add and remove methods then change the counts in that cached list one alarm at a time.
 * CarregarDescricaoAlarmeEvento swaps the shared HelperAlarmeEvento dictionary and pushes changed
 * critical flags into summary entries. All of the changing methods share one lock object.
 */
using Dominio.Comum.Enumeradores;
using Dominio.Comum.Helpers;
using InfraEstrutura;
using InfraEstrutura.Geral;
using Contexto.Comum.Entidades;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dominio.Comum.Alarmes.Servico.Aplicacao
{
    public class AlarmesConsultaServicoCache : Contrato.Aplicacao.IAlarmesConsultaServico
    {
        readonly ICache _cache;
        readonly IClienteGenerico _cliente;
        /// <summary>
        /// The description refresh and the add and remove methods share this lock. C# locks are
        /// re-entrant, so the add methods can hold it while CarregarVeiculosAlarmesResumo enters it
        /// again through CarregarDescricaoAlarmeEvento.
        /// </summary>
        object obj = new object();
        
        public AlarmesConsultaServicoCache(ICache cache, IClienteGenerico cliente)
        {
            _cache = cache;
            _cliente = cliente;
        }

        public void Dispose()
        {
            // Only the client is disposed; the cache is not disposed here.
            if (_cliente != null)
                _cliente.Dispose();
        }

        public int CarregarQuantidadeAlarmesPendentesPorVeiculo(int codigoVeiculo, List<int> operacoes)
        {
            var qtd = 0;
            var listaAlarmes = _cache.Carregar<List<OperacaoVeiculoAlarmeResumo>>(Dominio.Comum.Especificacao.GerarChaveCache.GetKeyVeiculosAlarmesResumo());

            // A missing cache gives 0. Example: entries (vehicle 5, operation 1, total 3) and
            // (vehicle 5, operation 2, total 2) give 3 with operacoes [1] and 5 with [1, 2].
            if (listaAlarmes != null)
                qtd = listaAlarmes.Where(p => p.CodigoVeiculo == codigoVeiculo && operacoes.Contains(p.CodigoOperacao)).Sum(x => x.TotalAlarmes);

            return qtd;
        }

        public Dictionary<int, int> CarregarQuantidadeAlarmesPendentesPorVeiculo(List<int> codigoVeiculo, List<int> operacoes)
        {
            // This stays null rather than empty when the cache holds no summary, so callers must
            // check for null.
            Dictionary<int, int> alarmes = null;
            var listaAlarmes = _cache.Carregar<List<OperacaoVeiculoAlarmeResumo>>(Dominio.Comum.Especificacao.GerarChaveCache.GetKeyVeiculosAlarmesResumo());

            if (listaAlarmes != null)
            {
                // Groups the entries by vehicle and sums their counts. A requested vehicle with no
                // matching entry is left out of the result rather than mapped to 0, so vehicles
                // [5, 7] where only 5 has entries totalling 3 give {5: 3}.
                alarmes = listaAlarmes.Where(p => codigoVeiculo.Contains(p.CodigoVeiculo) && operacoes.Contains(p.CodigoOperacao))
                                      .GroupBy(x => x.CodigoVeiculo)
                                      .ToDictionary(c => c.Key, z => z.Sum(w => w.TotalAlarmes));
            }

            return alarmes;
        }

        /// <summary>
        /// Preenche o critico
        /// </summary>
        /// <param name="resumo"></param>
        public void CarregarDescricaoAlarmeEvento(IEnumerable<OperacaoVeiculoAlarmeResumo> resumo = null)
        {
            lock (this.obj)
            {

                // With no list given, the cached summary is used, and it is loaded first if
                // absent; that load calls back into this method with the fresh list.
                if(resumo == null)
                    resumo = this.CarregarVeiculosAlarmesResumo(false);

                // The previous dictionary is kept so its critical flags can be compared with the
                // ones after the swap.
                var objeto = HelperAlarmeEvento.AlarmeEvento;
                HelperAlarmeEvento.AlarmeEvento = _cliente.GetObject<Dictionary<int, Dominio.Comum.ObjetoValor.AlarmeEventoCache>>("Comum/Consulta/CarregarDescricaoAlarmeEvento", null);
                
                //Recarregar apenas se necessário
                if (objeto != null)
                {
                    // On the first call there is no previous dictionary, so nothing is propagated.
                    // Only keys of the previous dictionary are visited, so events that appear only
                    // in the new one leave the summary untouched.
                    foreach (var item in objeto)
                    {
                        var isCritico = HelperAlarmeEvento.GetCritico(item.Key);

                        // When the flag read after the swap differs from the old one, every
                        // summary entry of that event gets the new value in place, in parallel.
                        if (item.Value.Critico != isCritico)
                        {
                            //Aplicar na propriedade critico da classe OperacaoVeiculoAlaremeResumo
                            resumo.Where(x => x.CodigoAlarmeEvento == item.Key).AsParallel().ForAll(x => x.Critico = isCritico);
                        }
                    }
                }
            }
        }

        public IEnumerable<OperacaoVeiculoAlarmeResumo> CarregarVeiculosAlarmesResumo(bool reciclar = false)
        {
            try
            {
                IEnumerable<OperacaoVeiculoAlarmeResumo> _resumo = _cache.Carregar<List<OperacaoVeiculoAlarmeResumo>>(Dominio.Comum.Especificacao.GerarChaveCache.GetKeyVeiculosAlarmesResumo());
                // reciclar forces a reload from the client even when the cache is already filled.
                if (_resumo == null || reciclar)
                {
                    _resumo = _cliente.GetQuery<OperacaoVeiculoAlarmeResumo>("Comum/Consulta/CarregarVeiculosAlarmesResumoCache", null);

                    // If the client returns null, the cache is left as it was and an empty list is
                    // returned, even when a cached list existed and reciclar was set.
                    if (_resumo != null)
                    {
                        // Raw rows are collapsed per event, operation, vehicle and critical flag,
                        // with the row count going into TotalAlarmes. Three rows with the same
                        // four values become one entry with TotalAlarmes 3.
                        var _agrupado = _resumo.GroupBy(x => new { x.CodigoAlarmeEvento, x.CodigoOperacao, x.CodigoVeiculo, x.Critico }).Select(grp => new OperacaoVeiculoAlarmeResumo
                        {
                            CodigoAlarmeEvento = grp.Key.CodigoAlarmeEvento,
                            CodigoOperacao = grp.Key.CodigoOperacao,
                            CodigoVeiculo = grp.Key.CodigoVeiculo,
                            Critico = grp.Key.Critico,
                            TotalAlarmes = grp.Count()
                        }).ToList();
                        _cache.Adicionar<List<OperacaoVeiculoAlarmeResumo>>(Dominio.Comum.Especificacao.GerarChaveCache.GetKeyVeiculosAlarmesResumo(), _agrupado);

                        // Event descriptions and critical flags are checked against the new list
                        // right after it is cached.
                        this.CarregarDescricaoAlarmeEvento(_agrupado);
                        // Returns the grouped list that was cached.
                        return _agrupado;
                    }
                }
                else
                    return _resumo;

            }
            catch (Exception ex)
            {
                // Any failure is logged and swallowed, and callers get an empty list instead of an
                // exception.
                Logger.Error(ex);
            }

            return new List<OperacaoVeiculoAlarmeResumo>();
        }

        public void RemoverVeiculosAlarmeResumo(List<OperacaoVeiculoAlarmeResumo> alarmesResumo)
        {
            lock (this.obj)
            {
                // With no cached summary there is nothing to decrement, so the call does nothing.
                var _resumo = _cache.Carregar<List<OperacaoVeiculoAlarmeResumo>>(Dominio.Comum.Especificacao.GerarChaveCache.GetKeyVeiculosAlarmesResumo());
                if (_resumo != null)
                {
                    // Each item removes one alarm. An item listed twice decrements twice, and
                    // items with no matching entry are skipped.
                    foreach (var alarme in alarmesResumo)
                        this.RemoverVeiculoAlarmeResumoCache(alarme, _resumo);
                }
            }
        }

        public void RemoverVeiculosAlarmeResumo(OperacaoVeiculoAlarmeResumo alarmesResumo)
        {
            lock (this.obj)
            {
                var _resumo = _cache.Carregar<List<OperacaoVeiculoAlarmeResumo>>(Dominio.Comum.Especificacao.GerarChaveCache.GetKeyVeiculosAlarmesResumo());
                if (_resumo != null)
                    this.RemoverVeiculoAlarmeResumoCache(alarmesResumo, _resumo);
            }
        }

        /// <summary>
        /// Atualiza alarme do resumo total de veiculos/alarmes
        /// </summary>
        /// <param name="alarme"></param>
        /// <param name="alarmes"></param>
        private void RemoverVeiculoAlarmeResumoCache(OperacaoVeiculoAlarmeResumo alarme, List<OperacaoVeiculoAlarmeResumo> alarmes)
        {
            // Matching ignores Critico, so when entries differ only in that flag, the first one
            // found is the one changed.
            var _alarme = alarmes.FirstOrDefault(x => (x.CodigoAlarmeEvento == alarme.CodigoAlarmeEvento && x.CodigoOperacao == alarme.CodigoOperacao && x.CodigoVeiculo == alarme.CodigoVeiculo));
                
            if (_alarme != null)
            {
                _alarme.TotalAlarmes -= 1;
                // An entry is dropped once its count reaches zero, so no entry stays listed at 0;
                // an entry at 1 goes to 0 and is removed.
                if(_alarme.TotalAlarmes <= 0)
                    alarmes.Remove(_alarme);
            }
        }

        public void AdicionarVeiculoAlarmeResumo(OperacaoVeiculoAlarmeResumo novosAlarme)
        {
            lock(this.obj)
            {
                var _resumo = _cache.Carregar<List<OperacaoVeiculoAlarmeResumo>>(Dominio.Comum.Especificacao.GerarChaveCache.GetKeyVeiculosAlarmesResumo());

                if (_resumo == null)
                {
                    // A missing cache is filled first. If the client returned nothing, the list is
                    // still absent and the alarm is not recorded.
                    this.CarregarVeiculosAlarmesResumo(false);
                    _resumo = _cache.Carregar<List<OperacaoVeiculoAlarmeResumo>>(Dominio.Comum.Especificacao.GerarChaveCache.GetKeyVeiculosAlarmesResumo());
                    if (_resumo == null)
                        return;
                }

                AdicionarVeiculoAlarmeResumoCache(novosAlarme, _resumo);
            }
        }

        public void AdicionarVeiculoAlarmeResumo(List<OperacaoVeiculoAlarmeResumo> novosAlarmes)
        {
            lock (this.obj)
            {
                var _resumo = _cache.Carregar<List<OperacaoVeiculoAlarmeResumo>>(Dominio.Comum.Especificacao.GerarChaveCache.GetKeyVeiculosAlarmesResumo());
                if (_resumo == null)
                {
                    this.CarregarVeiculosAlarmesResumo(false);
                    _resumo = _cache.Carregar<List<OperacaoVeiculoAlarmeResumo>>(Dominio.Comum.Especificacao.GerarChaveCache.GetKeyVeiculosAlarmesResumo());
                    if (_resumo == null)
                        return;
                }

                foreach (var item in novosAlarmes)
                {
                    AdicionarVeiculoAlarmeResumoCache(item, _resumo);
                }
            }
        }

        /// <summary>
        /// Atualiza alarme do resumo total de veiculos/alarmes
        /// </summary>
        /// <param name="novoAlarme"></param>
        /// <param name="alarmes"></param>
        private void AdicionarVeiculoAlarmeResumoCache(OperacaoVeiculoAlarmeResumo novoAlarme, List<OperacaoVeiculoAlarmeResumo> alarmes)
        {
            // As in removal, the match uses event, operation and vehicle but not Critico.
            var _alarme = alarmes.FirstOrDefault(x => (x.CodigoAlarmeEvento == novoAlarme.CodigoAlarmeEvento && x.CodigoOperacao == novoAlarme.CodigoOperacao && x.CodigoVeiculo == novoAlarme.CodigoVeiculo));

            // An existing entry gains one alarm. Otherwise the caller's own object, not a copy,
            // has its count set to 1 and is stored in the list, so later count changes show
            // through that object.
            if(_alarme != null)
                _alarme.TotalAlarmes += 1;
            else
            {
                novoAlarme.TotalAlarmes = 1;
                alarmes.Add(novoAlarme);
            }
        }
    }
}
