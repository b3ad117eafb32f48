/*
 * Data-side contract with two calls that take handled alarm items and a TiposTratamento value: one
 * takes a list together with an origin URL, and the other takes a single item.
 */
using Contexto.Comum.Entidades;
using Dominio.Comum.ObjetoValor;
using InfraEstrutura.Util;
using System;
using System.Collections.Generic;
using Dominio.Comum.Enumeradores;

namespace Dominio.Comum.Contratos.Dados
{
    public interface ITratamentoAlarmesDados : IDisposable
    {
        void AoTratarAlarme(List<AlarmeItemTratamento> listaAlarmesTratados, TiposTratamento Tipo, string urlOrigem);
        void AoTratarAlarmeOperacao(AlarmeItemTratamento alarmeTratado, TiposTratamento Tipo);
    }
}
