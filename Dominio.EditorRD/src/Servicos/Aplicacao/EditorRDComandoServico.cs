/*
 * Sends each editing action on daily reports to a remote endpoint. Every public method wraps its
 * arguments in a command object and posts it through the shared IClienteGenerico to a route of the
 * form "EditorRD/Comando/<action>". The server's reply is returned to the caller as
 * IRespostaComando. The client arrives through the constructor, serves every call and is released
 * in Dispose. No method catches exceptions, so anything PostObject throws reaches the caller, and
 * only SalvarModeloRD checks its input before sending.
 */
using System;
using Dominio.EditorRD.Contratos.Aplicacao;
using Dominio.EditorRD.Especificacao.Comandos;
using Dominio.EditorRD.ObjetoValor;
using Dominio.EditorRD.ObjetoValor.Comando;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS.Comando;

namespace Dominio.EditorRD.Servicos.Aplicacao
{
    [ActiveClassUnityAplicacao]
    public class EditorRDComandoServico : IEditorRDComandoServico
    {
        /// <summary>
        /// Set once by the constructor and used by every command method. It is disposed in Dispose,
        /// so commands sent after that go through a disposed client.
        /// </summary>
        private IClienteGenerico _client;

        public EditorRDComandoServico(IClienteGenerico client)
        {
            _client = client;
        }

        public IRespostaComando ExcluirRD(int codigoSetorManual, int codigoUsuario)
        {
            ExcluirRDComando comando = new ExcluirRDComando(codigoSetorManual, codigoUsuario);
            // The first type argument is the reply shape read back from the server. It is a string
            // payload here, while SalvarConfiguracao reads a ConfiguracaoRD and the model methods
            // read object.
            var resp = _client.PostObject<RespostaComandoGenerico<string>, ExcluirRDComando>("EditorRD/Comando/ExcluirRD", comando);


            return resp;
        }

        public IRespostaComando RecuperarRdOriginal(int codigoSetorManual, int codigoUsuario, string nomeUsuario)
        {
            RecuperarRdOriginalComando comando = new RecuperarRdOriginalComando(codigoSetorManual, codigoUsuario, nomeUsuario);
            var resp = _client.PostObject<RespostaComandoGenerico<string>, RecuperarRdOriginalComando>("EditorRD/Comando/RecuperarRdOriginal", comando);


            return resp;
        }

        public IRespostaComando SalvarApontamento(RDSetorManual apontamento, int codigoEmpresa, int codigoUsuario, string nomeUsuario)
        {
            ApontamentosComando comando = new ApontamentosComando(apontamento, codigoEmpresa, codigoUsuario, nomeUsuario);
            return _client.PostObject<RespostaComandoGenerico<string>, ApontamentosComando>("EditorRD/Comando/SalvarApontamento", comando);
        }

        public IRespostaComando SalvarConfiguracao(ConfiguracaoRD config)
        {
            SalvarConfiguracaoComando comando = new SalvarConfiguracaoComando(config);
            // The reply is typed with ConfiguracaoRD, so whatever payload the server returns is
            // read as a configuration rather than as a string.
            var resp = _client.PostObject<RespostaComandoGenerico<ConfiguracaoRD>, SalvarConfiguracaoComando>("EditorRD/Comando/SalvarConfiguracao", comando);


            return resp;
        }

        public IRespostaComando HomologarRD(int codigo, Enumeradores.TipoOrigem origem, bool homologado, int codigoUsuario, string nomeUsuario)
        {
            HomologarRDComando comando = new HomologarRDComando(codigo, origem, homologado, codigoUsuario, nomeUsuario);
            var resp = _client.PostObject<RespostaComandoGenerico<string>, HomologarRDComando>("EditorRD/Comando/HomologarRD", comando);


            return resp;
        }

        public IRespostaComando RecuperarRdOriginalAutomatica(int codigoSetorRealizado, int codigoUsuario, string nomeUsuario)
        {
            RecuperarRdOriginalAutomaticaComando comando = new RecuperarRdOriginalAutomaticaComando(codigoSetorRealizado, codigoUsuario, nomeUsuario);
            var resp = _client.PostObject<RespostaComandoGenerico<string>, RecuperarRdOriginalAutomaticaComando>("EditorRD/Comando/RecuperarRdOriginalAutomatica", comando);


            return resp;
        }

        /// <summary>
        /// The whole list goes in one command and one request, and the caller gets a single
        /// response for all entries, not one per RD.
        /// </summary>
        public IRespostaComando HomologarEmMassa(System.Collections.Generic.List<RDHomolog> rds, int codigoUsuario, string nomeUsuario)
        {
            HomologarEmMassaComando comando = new HomologarEmMassaComando(rds, codigoUsuario, nomeUsuario);
            return _client.PostObject<RespostaComandoGenerico<string>, HomologarEmMassaComando>("EditorRD/Comando/HomologarEmMassa", comando);
        }

        public IRespostaComando SalvarModeloRD(ModeloRDEdicao modelo)
        {
            // A model that fails IsValid is never sent. The caller gets a locally built failed
            // response with a fixed message about unfilled required fields, and no request is
            // made.
            if (modelo.IsValid)
            {
                SalvarModeloRDComando comando = new SalvarModeloRDComando(modelo);
                return _client.PostObject<RespostaComandoGenerico<object>, SalvarModeloRDComando>("EditorRD/Comando/SalvarModeloRD", comando);
            }
            return new RespostaComandoGenerico<string>() { IsSucesso = false, Mensagem = "Existem campos obrigatórios não preenchidos" };
        }

        public IRespostaComando RemoverModeloRD(int codigoModeloRd)
        {
            // The command is filled through an object initializer with only the model code, where
            // the other commands take their values through a constructor.
            RemoverModeloRDComando comando = new RemoverModeloRDComando() { CodigoModelo = codigoModeloRd };

            return _client.PostObject<RespostaComandoGenerico<object>, RemoverModeloRDComando>("EditorRD/Comando/RemoverModeloRD", comando);
        }


        public void Dispose()
        {
            // The client is cast to IDisposable to release it, and the null check skips the
            // release when no client was given.
            if (_client != null)
                ((IDisposable)_client).Dispose();
        }

        /// <summary>
        /// The reprovado flag and the homologado flag travel together in the same command to the
        /// ReprovarRD route.
        /// </summary>
        public IRespostaComando ReprovarRD(int codigo, Enumeradores.TipoOrigem origem, bool reprovado, int codigoUsuario, string nomeDoUsuario, bool homologado)
        {
            ReprovarRDComando comando = new ReprovarRDComando(codigo, origem, reprovado, codigoUsuario, nomeDoUsuario, homologado);
            return _client.PostObject<RespostaComandoGenerico<string>, ReprovarRDComando>("EditorRD/Comando/ReprovarRD", comando);
        }
    }
}
