/*
 * Declares the write-side data contract. It saves a user's vehicle filter, handles and edits
 * alarms, and logs alarm notifications, each from a command object. The alarm methods return
 * VeiculoAlarme sequences, and the others return bool.
 */
using Contexto.VeiculosGenerico.Entidades;
using Dominio.VeiculosGenerico.Especificacao.Comandos;
using Dominio.VeiculosGenerico.ObjetoValor.Tags;
using System;
using System.Collections.Generic;

namespace Dominio.VeiculosGenerico.Contratos.Dados
{
    public interface IVeiculosGenericoComandoServicoDados : IDisposable
    {
        bool ManterFiltroUsuarioVeiculo(FiltroUsuarioVeiculoComando filtroComando);

        IEnumerable<VeiculoAlarme> TratarAlarmeVeiculo(TratarAlarmeComando comando);

        IEnumerable<VeiculoAlarme> EditarAlarmeVeiculo(EditarAlarmeComando editarAlarme);

        bool LogarNotificacaoAlarme(LogarNotificacaoAlarmeComando notificacaoAlarmeComando);
    }
}
