/*
 * Serializable batch grouping alarm, FCV, position, bus stop and new vehicle operation updates,
 * plus two boolean flags. Any list may be null; nothing here initialises them.
 */
using System;
using System.Collections.Generic;

namespace Dominio.Operacao.ObjetoValor.Eventos
{
    [Serializable]
    public class ContainerEventos
    {
        public List<AlarmeAtualizacao> Alarmes { get; set; }

        public List<FcvAtualizacao> FCVs { get; set; }

        public List<PosicaoAtualizacao> Posicoes { get; set; }

        public bool AlterouVetorBus { get; set; }

        public List<PontoOnibusTR> PontosOnibus { get; set; }

        public List<NovaOperacaoVeiculo> NovasOperacoesVeiculos { get; set; }

        public bool RecarregarVeiculosOperacoes { get; set; }
    }
}
