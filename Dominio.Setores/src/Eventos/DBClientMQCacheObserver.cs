/*
 * Keeps the setor and alarm query caches in step with events from the DB client message channel by
 * turning each listener callback into a call on one of two services. Instances can only be built
 * through CreateInstance. The private constructor registers the new instance as a listener on the
 * observable obtained for the setores service, so creating an observer is what subscribes it.
 * Setor, pacman, trena, periodic and status events go to the setores service. Alarm events become
 * OperacaoVeiculoAlarmeResumo records that are added to or removed from the alarm service.
 */
using System.Collections.Generic;
using System.Linq;
using Contexto.Comum.Entidades;
using Contexto.Setores.Entidades;
using Dominio.Comum.Alarmes.Contrato.Aplicacao;
using Dominio.Comum.Helpers;
using Dominio.Setores.Especificacao.Eventos;
using Dominio.Setores.ObjetoValor;
using Dominio.Setores.ObjetoValor.Eventos;
using InfraEstrutura;

namespace Dominio.Setores.Eventos
{
    public class DBClientMQCacheObserver : IDBClientListener
    {
        /// <summary>
        /// Serviço de consulta que esta vinculado ao observer
        /// Na qual irá ser atualizado o cache
        /// </summary>
        private readonly Contratos.Aplicacao.ISetoresConsultaServico _setoresServico;
        private readonly IAlarmesConsultaServico _comumServico;

        public static DBClientMQCacheObserver CreateInstance(Contratos.Aplicacao.ISetoresConsultaServico setoresServico, IAlarmesConsultaServico comumServico)
        {
            return new DBClientMQCacheObserver(setoresServico, comumServico);
        }

        private DBClientMQCacheObserver(Contratos.Aplicacao.ISetoresConsultaServico setoresServico, IAlarmesConsultaServico comumServico)
        {
            _setoresServico = setoresServico;
            _comumServico = comumServico;
            // Registration comes after both fields are assigned, so a callback that arrives right
            // after subscribing already finds both services in place.
            DBClientMQObservable.Instance(setoresServico).RegistrarListener(this);
        }

        public void AoAtualizarContestacao(NovaContestacao contestacao) { }

        public void AoCriarNovaContestacao(NovaContestacao contestacao) { }

        public void AoRecarregarSetores()
        {
            _setoresServico.CarregarSetoresPlanejado();
        }

        public void AoAtualizarPacmans(IList<TSetorCumprimentoPacMan> pacmans)
        {
            // Each pacman is applied in its own call, in list order; an empty list makes no calls.
            foreach (var pacman in pacmans) _setoresServico.AlterarCumprimentoPacman(pacman);
        }

        public void AoUltimoValorTrena(TVeiculoUltimaTrena ultimaTrena)
        {
            _setoresServico.AtualizarUltimoValorTrena(ultimaTrena);
        }

        public void AoAtualizarPeriodicos(IList<TPontoPeriodico> periodicos)
        {
            foreach (var item in periodicos) _setoresServico.AtualizarVeiculoOrigemEventoPeriodico(item);
        }

        public void AoAtualizarStatus(IList<TStatusVeiculo> status)
        {
            foreach (var item in status) _setoresServico.AtualizarVeiculoOrigemEventoStatus(item);
        }

        public void AoAtualizarAlarmes(IList<TNovoAlarme> alarmes)
        {
            // Entries whose ListaDeAlarmesNovos is empty are skipped, and each remaining entry
            // sends its own batch: three entries with 2, 0 and 1 new alarms give two calls,
            // carrying 2 and 1 summaries.
            foreach (var item in alarmes.Where(item => item.ListaDeAlarmesNovos.Any()))
            {
                // Codigo is left at 0 on the new summaries, and Critico is derived from the alarm
                // event code through HelperAlarmeEvento rather than copied from the source alarm.
                var relatorios = item.ListaDeAlarmesNovos.Select(v => new OperacaoVeiculoAlarmeResumo
                {
                    Codigo = 0,
                    CodigoAlarme = v.Codigo,
                    CodigoAlarmeEvento = v.CodigoAlarmeEvento,
                    CodigoOperacao = v.CodigoOperacao,
                    CodigoVeiculo = v.CodigoVeiculo,
                    Critico = HelperAlarmeEvento.GetCritico(v.CodigoAlarmeEvento),
                    IdentificadorDispositivoEvento = v.Identificador
                }).ToList();
                
                _comumServico.AdicionarVeiculoAlarmeResumo(relatorios);
            }
        }

        public void AoTratarAlarme(IList<VeiculoAlarme> alarmes)
        {
            // Handled alarms are mapped to the same summary shape as new ones and removed in a
            // single batch, so the removal call still runs, with an empty list, when no alarms
            // arrive.
            var relatorios = alarmes.Select(v => new OperacaoVeiculoAlarmeResumo
            {
                Codigo = 0,
                CodigoAlarme = v.Codigo,
                CodigoAlarmeEvento = v.CodigoAlarmeEvento,
                CodigoOperacao = v.CodigoOperacao,
                CodigoVeiculo = v.CodigoVeiculo,
                Critico = HelperAlarmeEvento.GetCritico(v.CodigoAlarmeEvento),
                IdentificadorDispositivoEvento = v.IdentificadorDispositivoEvento
            }).ToList();

            _comumServico.RemoverVeiculosAlarmeResumo(relatorios);
        }

        public void AoAtualizarSetores(IList<TSetor> setores, TiposFuncoesDBClient funcao)
        {
            // Both add variants go to AdicionarSetor; any other function value leaves the switch
            // without touching the cache.
            switch (funcao)
            {
                case TiposFuncoesDBClient.AdicionarSetor:
                case TiposFuncoesDBClient.AdicionarSetorInterno:
                    _setoresServico.AdicionarSetor(setores);
                    break;
                case TiposFuncoesDBClient.RemoverSetor:
                    _setoresServico.RemoverSetor(setores);
                    break;
                case TiposFuncoesDBClient.AtualizarSetor:
                    _setoresServico.AtualizarSetor(setores);
                    break;
            }
        }
        public void AoAtualizarCache(EventoSetores<string> evento) { }
        public void AoReceberSetorEmAtraso(NotificacaoSetoresEmAtraso notificacaoSetoresEmAtraso) { }
    }
}
