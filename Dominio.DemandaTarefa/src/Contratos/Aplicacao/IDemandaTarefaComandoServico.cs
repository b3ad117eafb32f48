/*
 * Declares the application service for saving and deleting demands and tasks, sending task lists
 * and toggling a demand photo's visibility, each returning a RespostaComando, with implementations
 * being disposable.
 */
using Dominio.DemandaTarefa.ObjetoValor;
using InfraEstrutura;
using System;
using System.Collections.Generic;

namespace Dominio.DemandaTarefa.Contratos.Aplicacao
{
    /// <summary>
    /// Interface para serviço de aplicação
    /// </summary>
    public interface IDemandaTarefaComandoServico : IDisposable
    {
        RespostaComando SalvarDemanda(DemandaEdicao demanda, int codigoUsuario);
        RespostaComando ExcluirDemanda(int codigoDemanda);
        RespostaComando ExcluirTarefa(int codigoTarefa);
        RespostaComando SalvarTarefa(TarefaOV tarefa, int codigoUsuario);
        RespostaComando EnviarTarefas(List<TarefaOV> tarefas);
        RespostaComando AlterarVisibilidadeFotoDemanda(int codigoFoto);
    }
}
