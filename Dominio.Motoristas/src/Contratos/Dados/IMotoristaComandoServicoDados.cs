/*
 * Declares the data-layer write contract behind the command service. Most operations take a typed
 * command object, such as EditarConvocacaoMotoristaComando, instead of loose arguments, and return
 * a RespostaComando. There are also alarm treatment and editing calls that take a list of codes,
 * and several void routines with no arguments that act on the convocação process as a whole.
 */
using Contexto.Motoristas.Entidades;
using Contexto.Motoristas.Projecoes.Avisos;
using Dominio.Motoristas.Especificacao.Comandos;
using InfraEstrutura;
using InfraEstrutura.Geral;
using System;
using System.Collections.Generic;

namespace Dominio.Motoristas.Contratos.Dados
{
    public interface IMotoristaComandoServicoDados : IDisposable
    {
        /// <summary>
        /// TratarAlarmes and EditarAlarmes pair a list of integer codes with the affected
        /// VeiculoAlarme records.
        /// </summary>
        RespostaComando TratarAlarmes(List<int> comando, IEnumerable<VeiculoAlarme> veiculosTratados);


        RespostaComando EditarAlarmes(List<int> comando, IEnumerable<VeiculoAlarme> veiculosEditados);

        RespostaComando SalvarEdicaoConvocacao(EditarConvocacaoMotoristaComando convocacao);
        
        RespostaComando FinalizarConvocacao(FinalizarConvocacaoMotoristaComando convocacao);

        RespostaComando SalvarAlarmesPassiveisConvocacao(SalvarAlarmesPassiveisConvocacaoComando comando);

        RespostaComando SalvarAnexosConvocacao(SalvarAnexosConvocacaoComando comando);

        RespostaComando DeletaAnexoConvocacao(DeletaAnexoConvocacaoComando comando);

        void ExecutarProcessoConvocacao();
        void ExecutarRemocaoProcessoConvocacao();

        RespostaComando EditarConfiguracaoConvocacao(EditarConfiguracaoConvocacaoComando comando);

        RespostaComando InvalidarConvocacao(InvalidarConvocacaoMotoristaComando comando);

        RespostaComando ReativarConvocacao(ReativarConvocacaoComando comando);
        
        /// <summary>
        /// These void batch routines return nothing, so a caller learns of a failure only through
        /// an exception.
        /// </summary>
        void InvalidarConvocacaoMotoristaQueSoTenhamAlarmesDeletados();

        void ReiniciarProcessoConvocacao();

        void LimparProcessoConvocacao();
    }
}
