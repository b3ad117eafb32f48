/*
 * Receives change notifications, one callback per kind of update: six take lists of changed
 * records, five take a single object, and AoRecarregarSetores takes nothing. AoAtualizarSetores
 * also receives a TiposFuncoesDBClient value alongside its list. Implementers must provide every
 * callback, even ones they do not use.
 */
namespace Dominio.Setores.Especificacao.Eventos
{
    using Contexto.Setores.Entidades;
    using InfraEstrutura;
    using Dominio.Setores.ObjetoValor.Eventos;
    using System.Collections.Generic;

    public interface IDBClientListener
    {
        void AoAtualizarPacmans(IList<TSetorCumprimentoPacMan> pacmans);
        void AoAtualizarPeriodicos(IList<TPontoPeriodico> periodicos);
        void AoAtualizarAlarmes(IList<TNovoAlarme> alarmes);
        void AoAtualizarStatus(IList<TStatusVeiculo> status);
        void AoAtualizarSetores(IList<TSetor> setores, TiposFuncoesDBClient funcao);
        void AoUltimoValorTrena(TVeiculoUltimaTrena ultimaTrena);
        void AoTratarAlarme(IList<VeiculoAlarme> alarmes);
        void AoRecarregarSetores();
        void AoAtualizarContestacao(Dominio.Setores.ObjetoValor.NovaContestacao contestacao);
        void AoCriarNovaContestacao(Dominio.Setores.ObjetoValor.NovaContestacao contestacao);
        void AoAtualizarCache(EventoSetores<string> evento);
        void AoReceberSetorEmAtraso(NotificacaoSetoresEmAtraso notificacaoSetoresEmAtraso);
    }
}
