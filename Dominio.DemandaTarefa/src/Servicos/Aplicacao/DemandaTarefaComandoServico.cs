/*
 * Turns each write operation on demands, tasks and demand photos into a command object and posts
 * it through the injected client to a route under DemandaTarefa/Comando. It returns the
 * RespostaComando the client gives back. The client is the only state and every call shares it.
 * Dispose releases it, so the service owns the client it receives, and calls made after Dispose go
 * to a disposed client.
 */
using System;
using Core.Interface;
using Dominio.DemandaTarefa.Contratos.Aplicacao;
using Dominio.DemandaTarefa.Contratos.Consultas;
using Dominio.DemandaTarefa.Contratos.Dados;
using Dominio.DemandaTarefa.Comandos;
using Dominio.DemandaTarefa.ObjetoValor;
using Dominio.DemandaTarefa.Erros;
using InfraEstrutura.Geral;
using InfraEstrutura;
using System.Collections.Generic;

namespace Dominio.DemandaTarefa.Servicos.Aplicacao
{
    [ActiveClassUnityAplicacao]
    public class DemandaTarefaComandoServico : IDemandaTarefaComandoServico, IDisposable
    {
        /// <summary>
        /// Set once by the constructor and used by every command method; no method creates its own
        /// client.
        /// </summary>
        private readonly IClienteGenerico _client;

        public DemandaTarefaComandoServico(IClienteGenerico client)
        {
            _client = client;
        }

        public RespostaComando SalvarDemanda(DemandaEdicao demanda, int codigoUsuario)
        {
            SalvarDemandaComando Comando = new SalvarDemandaComando(demanda, codigoUsuario);
            // The route's last segment matches the method name, and the client's reply is returned
            // to the caller as it comes.
            return _client.PostObject<RespostaComando, SalvarDemandaComando>("DemandaTarefa/Comando/SalvarDemanda", Comando);
        }

        public RespostaComando ExcluirDemanda(int codigoDemanda)
        {
            ExcluirDemandaComando Comando = new ExcluirDemandaComando(codigoDemanda);
            return _client.PostObject<RespostaComando, ExcluirDemandaComando>("DemandaTarefa/Comando/ExcluirDemanda", Comando);
        }

        public RespostaComando ExcluirTarefa(int codigoTarefa)
        {
            ExcluirTarefaComando Comando = new ExcluirTarefaComando(codigoTarefa);
            return _client.PostObject<RespostaComando, ExcluirTarefaComando>("DemandaTarefa/Comando/ExcluirTarefa", Comando);
        }

        public RespostaComando SalvarTarefa(TarefaOV tarefa, int codigoUsuario)
        {
            SalvarTarefaComando Comando = new SalvarTarefaComando(tarefa, codigoUsuario);
            return _client.PostObject<RespostaComando, SalvarTarefaComando>("DemandaTarefa/Comando/SalvarTarefa", Comando);
        }

        public RespostaComando EnviarTarefas(List<TarefaOV> tarefas)
        {
            EnviarTarefasComando Comando = new EnviarTarefasComando(tarefas);
            return _client.PostObject<RespostaComando, EnviarTarefasComando>("DemandaTarefa/Comando/EnviarTarefas", Comando);
        }

        public void Dispose()
        {
            // The constructor takes the client without a null check, so this guard lets Dispose
            // run even when no client was given.
            if ((_client != null))
            {
                _client.Dispose();
            }
        }

        public RespostaComando AlterarVisibilidadeFotoDemanda(int codigoFoto)
        {
            AlterarVisibilidadeFotoDemandaComando Comando = new AlterarVisibilidadeFotoDemandaComando(codigoFoto);
            return _client.PostObject<RespostaComando, AlterarVisibilidadeFotoDemandaComando>("DemandaTarefa/Comando/AlterarVisibilidadeFotoDemanda", Comando);
        }
    }
}
