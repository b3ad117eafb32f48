/*
 * Application-side write contract for lines: save, update, activate and delete return a
 * RespostaComando, cloning returns an int and the screenshot update returns a bool.
 */
using Dominio.EditorLinhas.ObjetoValor;
using InfraEstrutura;
using System;

namespace Dominio.EditorLinhas.Contratos.Aplicacao
{
    public interface IEditorLinhasComandoServico : IDisposable
    {
        bool AtualizaScreenshotLinha(byte[] screenshot, int codigoEmpresa, int codigoLinha);

        RespostaComando SalvarLinha(LinhaOV linhaOV);

        int ClonarLinha(int codigoEmpresa, int codigoLinha, bool isCloneOrigem);

        RespostaComando AtualizarLinha(LinhaOV linhaOV, int codigoUsuario);

        RespostaComando AtivarLinha(int codigoLinha);

        RespostaComando ExcluirLinha(int codigoLinha);
    }
}
