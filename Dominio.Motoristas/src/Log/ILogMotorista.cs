/*
 * Declares logging for driver convocação activity. It has a general GerarLog taking optional
 * convocação and user codes, a TipoAtividadeOperador and text, plus one method per command type.
 * SalvarAlarmesPassiveisConvocacaoManipulacaoComando calls GerarLogAlarmePassiveisConvocacao once
 * per changed alarm type.
 */
using Contexto.Motoristas.Entidades;
using Dominio.Motoristas.Especificacao.Comandos;
using Dominio.Motoristas.Enumeradores;
using System;

namespace Dominio.Motoristas.Log
{
    public interface ILogMotorista : IDisposable
    {
        void GerarLog(int? codigoConvocacao, int? codigoUsuario, TipoAtividadeOperador tipoAtividade, string log);

        void GerarLogEdicaoConvocacao(EditarConvocacaoMotoristaComando comando);

        void GerarLogFinalizacaoConvocacao(FinalizarConvocacaoMotoristaComando comando);

        void GerarLogInvalidacaoConvocacao(InvalidarConvocacaoMotoristaComando comando);

        void GerarLogAlarmePassiveisConvocacao(TipoAlarmeMotorista tipoAlarme, int codigoUsuario);

        void GerarLogReativacaoConvocacao(ReativarConvocacaoComando comando);
    }
}
