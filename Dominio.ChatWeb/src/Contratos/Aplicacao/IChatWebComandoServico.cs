using Contexto.ChatWeb.Entidades;
using InfraEstrutura;
using System;
using System.Collections.Generic;

namespace Dominio.ChatWeb.Contratos.Aplicacao
{
    /// <summary>
    /// Application-level write contract. It takes domain entities, while the data contract takes
    /// command objects. Every operation reports its outcome through RespostaComando.
    /// </summary>
    public interface IChatWebComandoServico : IDisposable
    {
        RespostaComando SalvarNovoGrupo(GrupoChat grupo);
        RespostaComando SalvarAteracoesGrupo(GrupoChat grupo);
        RespostaComando SalvarConfiguracoesAvisos(ConfiguracoesAvisos comando);
        RespostaComando SalvarConversa(Conversa conversa);
        /// <summary>
        /// When matriculasMotoristas is omitted, it is null.
        /// </summary>
        RespostaComando SalvarMensagem(Mensagem mensagem, List<string> matriculasMotoristas = null);
        RespostaComando ExcluirIntegranteGrupo(IntegrantesGrupo integrantesGrupo);
        RespostaComando SalvarConversaTodos(Conversa conversa);

    }
}
