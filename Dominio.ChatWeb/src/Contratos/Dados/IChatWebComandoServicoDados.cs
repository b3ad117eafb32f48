using Dominio.ChatWeb.Comandos;
using InfraEstrutura;
using System;

namespace Dominio.ChatWeb.Contratos.Dados
{
    /// <summary>
    /// Data-layer write contract. Each method takes its own command object instead of an entity, so
    /// entities must be mapped to a command before reaching this layer.
    /// </summary>
    public interface IChatWebComandoServicoDados : IDisposable
    {
        RespostaComando SalvarNovoGrupo(SalvarNovoGrupoComando comando);
        RespostaComando SalvarAteracoesGrupo(SalvarAlteracoesGrupoComando comando);
        RespostaComando SalvarConfiguracoesAvisos(SalvarConfiguracoesAvisosComando comando);
        RespostaComando SalvarConversa(SalvarConversaComando comando);
        RespostaComando SalvarMensagem(SalvarMensagemComando comando);
        RespostaComando ExcluirIntegranteGrupo(ExcluirIntegranteGrupoComando comando);
        RespostaComando SalvarConversaTodos(SalvarConversaTodosComando comando);
    }
}
