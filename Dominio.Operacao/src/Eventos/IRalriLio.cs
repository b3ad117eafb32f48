/*
 * Defines an observer arrangement: IRalriLioObservable registers and removes IRalriLioListener
 * instances, which receive callbacks for connection changes and for FCV, alarm, position and bus
 * stop updates. IRalriLio raises its own connect and disconnect events, starts with Iniciar, and
 * loads data. The keys returned by CarregarChaves are what CarregarFCVs takes to fetch the
 * matching FCVs.
 */
using System;
using System.Collections.Generic;
using Dominio.Operacao.ObjetoValor;
using Dominio.Operacao.ObjetoValor.Eventos;

namespace Dominio.Operacao.Eventos
{
    public interface IRalriLioObservable
    {
        void RegistrarListener(IRalriLioListener listener);

        void RemoverListener(IRalriLioListener listener);
    }

    public interface IRalriLioListener : IDisposable
    {
        void AoConectar();

        void AoDesconectar();

        void AoRecarregarFcvs(List<FcvOP> lista);

        void AoAtualizarFcv(FcvOP fcv);

        void AoAtualizarFcvPorAlarme(ResumoFcvOP fcv);

        /// <summary>
        /// An alarm reversal passes only the codes and a status string, not a full ResumoFcvOP.
        /// </summary>
        void AoAtualizarFcvPorAlarmeEstornado(int codigoFcv, int codigoAlarme, string status);

        void AoAtualizarPosicao(PosicaoAtualizacao pa);

        void AoReceberNovasFcvs(List<FcvOP> lista);

        void AoRecarregarAlarmes(List<FcvOP> lista);

        void AoRecarregarAlarmesSaidaNaoRealizada(List<FcvOP> lista);

        void AoRemoverFcvs(List<int> listaFcvs);

        void AoAtualizarPontoOnibus(PontoOnibusTR pontoOnibus);
    }

    public interface IRalriLio : IDisposable
    {
        event Action AoConectar;

        event Action AoDesconectar;

        void Iniciar();

        List<FcvOP> CarregarLinhas();

        ContainerEventos CarregarEventos();
        
        List<ChaveFcvOP> CarregarChaves();
        List<FcvOP> CarregarFCVs(List<ChaveFcvOP> chaves);
        List<NovaOperacaoVeiculo> RecarregarNovasOperacoesVeiculos();
    }
}
