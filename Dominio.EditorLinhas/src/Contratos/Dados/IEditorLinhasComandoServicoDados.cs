/*
 * Data-layer write contract in which each method takes one command object from the Comandos
 * namespace, where the application contract takes separate parameters. It adds
 * VerificarIdentificadorDescricaoLinha, which checks a line's identifier and description.
 */
using Dominio.EditorLinhas.Comandos;
using InfraEstrutura;
using System;

namespace Dominio.EditorLinhas.Contratos.Dados
{
    public interface IEditorLinhasComandoServicoDados : IDisposable
    {
        bool AtualizaScreenshotLinha(AtualizaScreenshotLinhaComando comando);

        RespostaComando SalvarLinha(SalvarLinhaComando comando);

        int ClonarLinha(ClonarLinhaComando comando);

        RespostaComando AtualizarLinha(AtualizarLinhaComando comando);

        RespostaComando AtivarLinha(AtivarLinhaComando comando);

        RespostaComando ExcluirLinha(ExcluirLinhaComando comando);

        RespostaComando VerificarIdentificadorDescricaoLinha(VerificacaoLinhaComando comando);
    }
}
