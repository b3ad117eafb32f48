/*
 * Forwards each line command unchanged to another IEditorLinhasComandoServicoDados and returns
 * that service's result as is. It adds no state or logic of its own beyond holding that one
 * wrapped service. Disposing it also disposes the wrapped service.
 */
using System;
using InfraEstrutura;
using InfraEstrutura.Geral;
using Dominio.EditorLinhas.Comandos;

using Dominio.EditorLinhas.Contratos.Dados;

namespace Dominio.EditorLinhas.Servicos.Dados
{
    public class EditorLinhasComandoServicoDadosEventos : IEditorLinhasComandoServicoDados, IDisposable
    {
        /// <summary>
        /// Set only in the constructor and never checked for null, so a null argument fails at the
        /// first forwarded call rather than at construction.
        /// </summary>
        private IEditorLinhasComandoServicoDados _servicoBD;

        public EditorLinhasComandoServicoDadosEventos(IEditorLinhasComandoServicoDados servicoBD)
        {
            _servicoBD = servicoBD;
        }

        public bool AtualizaScreenshotLinha(AtualizaScreenshotLinhaComando comando)
        {
            return _servicoBD.AtualizaScreenshotLinha(comando);
        }

        public RespostaComando SalvarLinha(SalvarLinhaComando comando)
        {
            return _servicoBD.SalvarLinha(comando);
        }

        public int ClonarLinha(ClonarLinhaComando comando)
        {
            return _servicoBD.ClonarLinha(comando);
        }

        public RespostaComando AtualizarLinha(AtualizarLinhaComando comando)
        {
            return _servicoBD.AtualizarLinha(comando);
        }

        public RespostaComando AtivarLinha(AtivarLinhaComando comando)
        {
            return _servicoBD.AtivarLinha(comando);
        }

        public RespostaComando ExcluirLinha(ExcluirLinhaComando comando)
        {
            return _servicoBD.ExcluirLinha(comando);
        }
        public RespostaComando VerificarIdentificadorDescricaoLinha(VerificacaoLinhaComando comando)
        {
            return _servicoBD.VerificarIdentificadorDescricaoLinha(comando);
        }

        public void Dispose()
        {
            // The wrapped instance is disposed along with this one, so whoever supplied it must
            // not use it afterwards.
            _servicoBD.Dispose();
        }
    }
}
