/*
 * Declares the write-side contract for demands, tasks and related data, where each method takes
 * one command object. Most methods return a RespostaComando, but AdicionarAlteracoesDadosDeApoio
 * returns the IRespostaComando interface. AtualizarTokenPorSessao and SalvarNomeColaborador return
 * nothing, so their callers get no result object.
 */
using Dominio.DemandaTarefa.Comandos;
using InfraEstrutura;
using InfraEstrutura.Geral.CQRS.Comando;
using System;

namespace Dominio.DemandaTarefa.Contratos.Dados
{
    public interface IDemandaTarefaComandoServicoDados : IDisposable
    {
        RespostaComando SalvarDemanda(SalvarDemandaComando comando);

        RespostaComando ExcluirDemanda(ExcluirDemandaComando comando);

        RespostaComando ExcluirTarefa(ExcluirTarefaComando comando);

        RespostaComando SalvarTarefa(SalvarTarefaComando comando);

        RespostaComando EnviarTarefas(EnviarTarefasComando comando);

        IRespostaComando AdicionarAlteracoesDadosDeApoio(AlteracaoDadoApoioFiscalComando comando);

        void AtualizarTokenPorSessao(AtualizarTokenSessaoComando comando);

        RespostaComando AlterarVisibilidadeFotoDemanda(AlterarVisibilidadeFotoDemandaComando comando);

        void SalvarNomeColaborador(SalvarNomeColaboradorComando comando);
    }
}
