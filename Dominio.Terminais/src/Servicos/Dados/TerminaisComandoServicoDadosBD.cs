/*
 * Turns each terminal command into a command bus call and normalizes the answer into a
 * RespostaComando. Commands sent with EnviarComando already return a RespostaComando. Commands
 * sent with EnviarComandoGenerico return a generic response, which is cast to
 * RespostaComandoGenerico<T> for the entity the command produces and copied field by field. In
 * that copy, Mensagem becomes MensagemErro on failure or MensagemSucesso on success, and the other
 * message is set to empty. Saving a panel also clears a Redis entry, and the platform and layout
 * saves skip the bus entirely when their payload is null.
 */
using System;
using System.Collections.Generic;
using Dominio.Terminais.Comandos;
using Dominio.Terminais.Contratos.Dados;
using InfraEstrutura;
using InfraEstrutura.BarramentoComando;
using InfraEstrutura.BarramentoComando.Contratos;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral.Dominio.Contexto;
using InfraEstrutura.Redis;
using Contexto.Terminais.Entidades;
using Contexto.Terminais.DB;
using Dominio.Terminais.ObjetoValor;
using Dominio.Terminais.ObjetoValor.PainelFinal;

namespace Dominio.Terminais.Servicos.Dados
{
    /// <summary>
    /// Innermost layer of the chain built in TerminaisComandoServicoDados; its only state is the
    /// two injected services.
    /// </summary>
    public class TerminaisComandoServicoDadosBD : ITerminaisComandoServicoDados, IDisposable
    {
        private readonly IBarramentoComando _barramentoComando;
        private readonly IConsultaEntidadesDominioServico<ContextoTerminais> _servicoBD;

        #region Dispositivo

        public RespostaComando SalvarDispositivo(SalvarDispositivoComando comando)
        {
            // The bus response is returned untouched, so its messages and Objeto are exactly what
            // the command handler set.
            return _barramentoComando.EnviarComando(comando);
        }

        public RespostaComando ExcluirDispositivo(ExcluirDispositivoComando comando)
        {
            // The cast fixes the expected payload type. If the bus returns a generic response for
            // another type, an InvalidCastException is thrown, and through the outer wrapper the
            // caller gets null.
            var resposta = (RespostaComandoGenerico<DispositivosTerminal>)_barramentoComando.EnviarComandoGenerico(comando);
            // For example, a failed response with Mensagem "X" becomes Sucesso false, MensagemErro
            // "X" and MensagemSucesso empty. Objeto is the response payload in both cases.
            return new RespostaComando
            {
                Sucesso = resposta.IsSucesso,
                MensagemErro = resposta.IsSucesso ? string.Empty : resposta.Mensagem,
                MensagemSucesso = resposta.IsSucesso ? resposta.Mensagem : string.Empty,
                Objeto = resposta.Resposta
            };
        }

        public TerminaisComandoServicoDadosBD(IBarramentoComando barramentoComando, IConsultaEntidadesDominioServico<ContextoTerminais> servicoBD)
        {
            _barramentoComando = barramentoComando;
            _servicoBD = servicoBD;
        }

        #endregion

        #region Painel

        public RespostaComando SalvarPainel(SalvarPainelComando comando)
        {
            var resposta = _barramentoComando.EnviarComandoGenerico(comando);
            // Only a successful save invalidates the cache, so a rejected save keeps the stored
            // queue data for the panel.
            if (resposta.IsSucesso)
            {
                // A new Redis client is created for each call rather than shared through a field.
                var cache = new CacheRedis();
                // The key is built from the panel's local code and panel code, both as strings.
                // Removing it drops the entry stored under that pair.
                cache.RemoverCache(KeysRedis.KeyFilasTerminalPainel(comando.Painel.CodigoLocal.ToString(), comando.Painel.Codigo.ToString()));
            }
            // The cast runs after the cache removal, so a payload type mismatch still leaves the
            // entry removed before the exception propagates.
            var respostaPaineis = (RespostaComandoGenerico<Paineis>)resposta;
            return new RespostaComando
            {
                Sucesso = resposta.IsSucesso,
                MensagemErro = resposta.IsSucesso ? string.Empty : respostaPaineis.Mensagem,
                MensagemSucesso = resposta.IsSucesso ? respostaPaineis.Mensagem : string.Empty,
                Objeto = respostaPaineis.Resposta
                
            };
        }

        public RespostaComando ExcluirPainel(ExcluirPainelComando comando)
        {
            // Same normalization as ExcluirDispositivo, with the removed panel (Paineis) as the
            // payload.
            var resposta = (RespostaComandoGenerico<Paineis>)_barramentoComando.EnviarComandoGenerico(comando);
            return new RespostaComando
            {
                Sucesso = resposta.IsSucesso,
                MensagemErro = resposta.IsSucesso ? string.Empty : resposta.Mensagem,
                MensagemSucesso = resposta.IsSucesso ? resposta.Mensagem : string.Empty,
                Objeto = resposta.Resposta
            };
        }

        #endregion

        ~TerminaisComandoServicoDadosBD()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Only an explicit Dispose reaches here with true. Both dependencies are cast to
            // IDisposable and disposed; the null-conditional only skips a null field.
            if (disposing)
            {
                ((IDisposable)_barramentoComando)?.Dispose();
                ((IDisposable)_servicoBD)?.Dispose();
            }
        }

        public RespostaComando DesativarDispositivo(DesativarDispositivoComando comando)
        {
            // Device activation and deactivation, like SalvarDispositivo, hand back the bus
            // response without copying it.
            return _barramentoComando.EnviarComando(comando);
        }

        public RespostaComando AtivarDispositivoPainel(AtivarDispositivoPainelComando comando)
        {
            return _barramentoComando.EnviarComando(comando);
        }

        public RespostaComando SalvarConfiguracaoColunas(SalvarConfiguracaoColunasComando comando)
        {
            var resposta = (RespostaComandoGenerico<ConfiguracaoColunas>)_barramentoComando.EnviarComandoGenerico(comando);
            return new RespostaComando
            {
                Sucesso = resposta.IsSucesso,
                MensagemErro = resposta.IsSucesso ? string.Empty : resposta.Mensagem,
                MensagemSucesso = resposta.IsSucesso ? resposta.Mensagem : string.Empty,
                Objeto = resposta.Resposta
            };
        }

        public RespostaComando SalvarConfiguracaoEmpresa(SalvarConfiguracaoEmpresaComando comando)
        {
            var resposta = (RespostaComandoGenerico<ConfiguracaoEmpresa>)_barramentoComando.EnviarComandoGenerico(comando);
            return new RespostaComando
            {
                Sucesso = resposta.IsSucesso,
                MensagemErro = resposta.IsSucesso ? string.Empty : resposta.Mensagem,
                MensagemSucesso = resposta.IsSucesso ? resposta.Mensagem : string.Empty,
                Objeto = resposta.Resposta
            };
        }

        public RespostaComando SalvarConfiguracaoVisualizacao(SalvarConfiguracaoVisualizacaoComando comando)
        {
            var resposta = (RespostaComandoGenerico<ConfiguracaoVisualizacao>)_barramentoComando.EnviarComandoGenerico(comando);
            return new RespostaComando
            {
                Sucesso = resposta.IsSucesso,
                MensagemErro = resposta.IsSucesso ? string.Empty : resposta.Mensagem,
                MensagemSucesso = resposta.IsSucesso ? resposta.Mensagem : string.Empty,
                Objeto = resposta.Resposta
            };
        }

        public RespostaComando SalvarConfiguracaoPlataforma(SalvarConfiguracaoPlataformaComando comando)
        {
            // A null ConfiguracaoPlataforma counts as nothing to save: no command is sent, and the
            // method returns success with MensagemSucesso "Ok" and no Objeto. Callers cannot tell
            // this case from a real save by Sucesso alone.
            if (comando.ConfiguracaoPlataforma != null)
            {
                // Here the payload is a list of platform configurations, not a single entity.
                var resposta = (RespostaComandoGenerico<List<Dominio.Terminais.ObjetoValor.PainelFinal.ConfiguracaoPlataforma>>)_barramentoComando.EnviarComandoGenerico(comando);
                return new RespostaComando
                {
                    Sucesso = resposta.IsSucesso,
                    MensagemErro = resposta.IsSucesso ? string.Empty : resposta.Mensagem,
                    MensagemSucesso = resposta.IsSucesso ? resposta.Mensagem : string.Empty,
                    Objeto = resposta.Resposta
                };
            }
            return new RespostaComando
            {
                Sucesso = true,
                MensagemSucesso = "Ok",
                Objeto = null
            };
        }

        public RespostaComando SalvarConfiguracaoRodaPe(SalvarConfiguracaoRodaPeComando comando)
        {
            var resposta = (RespostaComandoGenerico<ConfiguracaoRodaPe>)_barramentoComando.EnviarComandoGenerico(comando);
            return new RespostaComando
            {
                Sucesso = resposta.IsSucesso,
                MensagemErro = resposta.IsSucesso ? string.Empty : resposta.Mensagem,
                MensagemSucesso = resposta.IsSucesso ? resposta.Mensagem : string.Empty,
                Objeto = resposta.Resposta
            };
        }

        public RespostaComando DesativarPainel(DesativarPainelComando comando)
        {
            // EnviarComando already returns a RespostaComando, but it is copied so that the
            // message not matching Sucesso is blanked. For example, Sucesso true with a leftover
            // MensagemErro comes back with MensagemErro empty.
            var resposta = _barramentoComando.EnviarComando(comando);
            return new RespostaComando
            {
                Sucesso = resposta.Sucesso,
                MensagemErro = resposta.Sucesso ? string.Empty : resposta.MensagemErro,
                MensagemSucesso = resposta.Sucesso ? resposta.MensagemSucesso : string.Empty,
                Objeto = resposta.Objeto
            };
        }

        public RespostaComando AtivarPainel(AtivarPainelComando comando)
        {
            // Same copy-and-blank step as DesativarPainel.
            var resposta = _barramentoComando.EnviarComando(comando);
            return new RespostaComando
            {
                Sucesso = resposta.Sucesso,
                MensagemErro = resposta.Sucesso ? string.Empty : resposta.MensagemErro,
                MensagemSucesso = resposta.Sucesso ? resposta.MensagemSucesso : string.Empty,
                Objeto = resposta.Objeto
            };
        }

        public RespostaComando SalvarConfiguracaoLayout(SalvarConfiguracaoLayoutComando comando)
        {
            // Same null-payload shortcut as SalvarConfiguracaoPlataforma: without a
            // ConfiguracaoLayout nothing is sent and "Ok" is returned.
            if (comando.ConfiguracaoLayout != null)
            {
                var resposta = (RespostaComandoGenerico<Dominio.Terminais.ObjetoValor.PainelFinal.ConfiguracaoLayout>)_barramentoComando.EnviarComandoGenerico(comando);
                return new RespostaComando
                {
                    Sucesso = resposta.IsSucesso,
                    MensagemErro = resposta.IsSucesso ? string.Empty : resposta.Mensagem,
                    MensagemSucesso = resposta.IsSucesso ? resposta.Mensagem : string.Empty,
                    Objeto = resposta.Resposta
                };
            }
            return new RespostaComando
            {
                Sucesso = true,
                MensagemSucesso = "Ok",
                Objeto = null
            };   
        }

        public RespostaComando SalvarConfiguracoes(SalvarConfiguracoesComando comando)
        {
            // The payload is the general Configuracao value object, cast the same way as the other
            // configuration saves.
            var resposta = (RespostaComandoGenerico<Dominio.Terminais.ObjetoValor.Configuracao>)_barramentoComando.EnviarComandoGenerico(comando);
            return new RespostaComando
            {
                Sucesso = resposta.IsSucesso,
                MensagemErro = resposta.IsSucesso ? string.Empty : resposta.Mensagem,
                MensagemSucesso = resposta.IsSucesso ? resposta.Mensagem : string.Empty,
                Objeto = resposta.Resposta
            };
        }
    }
}
