/*
 * Handles chat write commands through three layers that implement the same interface: new and
 * changed groups, notice settings, conversations, messages and group member removal. The outer
 * class reads the Redis host and port from app settings. It builds the database layer over the
 * command bus, the entity query service and a Redis connection, then wraps that layer in a
 * forwarding layer. Each outer method catches any exception, logs it and returns null. The
 * database layer sends the command on the bus, casts the reply to the typed generic response and
 * maps it to a RespostaComando; saving a message also writes a last-message entry to a Redis hash.
 */
using System;
using System.Configuration;
using System.Linq;
using Dominio.ChatWeb.Comandos;
using Dominio.ChatWeb.Contratos.Dados;
using Dominio.ChatWeb.Contratos.Servicos;
using Dominio.ChatWeb.Eventos.ChatWeb;
using Dominio.ChatWeb.ObjetoValor;
using InfraEstrutura;
using InfraEstrutura.BarramentoComando.Contratos;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral.Dominio.Contexto;
using Contexto.ChatWeb.DB;
using Dalnolia.Core.Persistence.Redis;

namespace Dominio.ChatWeb.Servicos.Dados
{
    [ActiveClassUnityDados]
    public class ChatWebComandoServicoDados : IChatWebComandoServicoDados
    {
        /// <summary>
        /// Head of the chain built in the constructor: forwarding layer over database layer. Every
        /// public method here delegates to it, and Dispose passes disposal down the chain.
        /// </summary>
        private ChatWebComandoServicoDadosEventos _servico;

        public ChatWebComandoServicoDados(IBarramentoComando barramentoComando, IConsultaEntidadesDominioServico<ContextoChatWeb> servicoBD, ICache cache)
        {
            string pathRedis = ConfigurationManager.AppSettings["IpServidorCacheRedis"];
            // The constructor runs outside any try block. A non-numeric RedisPort setting raises
            // FormatException to whoever creates this class, and a missing one gives port 0, since
            // Convert.ToInt32 maps a null string to 0.
            int portRedis = Convert.ToInt32(ConfigurationManager.AppSettings["RedisPort"]);
            IPersistenceRedis persistence = new PersistenceRedis(pathRedis, portRedis, null, 9);
            // The cache goes only to the forwarding layer; the database layer gets the bus, the
            // entity query service and the Redis connection.
            _servico = new ChatWebComandoServicoDadosEventos(new ChatWebComandoServicoDadosBD(barramentoComando, servicoBD, persistence), cache);
        }

        /// <summary>
        /// Pattern shared by every command method in this class. On success the inner response is
        /// returned as is. On any exception, such as an invalid cast of the bus reply in the
        /// database layer, the error is logged and null is returned, so callers must check for null
        /// before reading Sucesso.
        /// </summary>
        public RespostaComando SalvarNovoGrupo(SalvarNovoGrupoComando comando)
        {
            try
            {
                return _servico.SalvarNovoGrupo(comando);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        public RespostaComando SalvarAteracoesGrupo(SalvarAlteracoesGrupoComando comando)
        {
            try
            {
                return _servico.SalvarAteracoesGrupo(comando);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        public RespostaComando SalvarConfiguracoesAvisos(SalvarConfiguracoesAvisosComando comando)
        {
            try
            {
                return _servico.SalvarConfiguracoesAvisos(comando);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        public RespostaComando SalvarConversa(SalvarConversaComando comando)
        {
            try
            {
                return _servico.SalvarConversa(comando);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Exceptions caught here also include failures of the Redis write, because the database
        /// layer writes the last-message entry within the same call.
        /// </summary>
        public RespostaComando SalvarMensagem(SalvarMensagemComando comando)
        {
            try
            {
                return _servico.SalvarMensagem(comando);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }


        }

        /// <summary>
        /// Disposing the forwarding layer disposes the database layer, and with it the command bus
        /// and the entity query service.
        /// </summary>
        public void Dispose()
        {
            _servico.Dispose();
        }

        public RespostaComando ExcluirIntegranteGrupo(ExcluirIntegranteGrupoComando comando)
        {
            try
            {
                return _servico.ExcluirIntegranteGrupo(comando);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        public RespostaComando SalvarConversaTodos(SalvarConversaTodosComando comando)
        {
            try
            {
                return _servico.SalvarConversaTodos(comando);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }
    }

    /// <summary>
    /// Database layer: keeps the bus, entity query service and Redis connection it is given, and
    /// turns each typed bus reply into a RespostaComando.
    /// </summary>
    public class ChatWebComandoServicoDadosBD : IChatWebComandoServicoDados
    {
        private IBarramentoComando _barramentoComando;
        private IConsultaEntidadesDominioServico<ContextoChatWeb> _servicoBD;
        IPersistenceRedis _persistence;
        public ChatWebComandoServicoDadosBD(IBarramentoComando barramentoComando, IConsultaEntidadesDominioServico<ContextoChatWeb> servicoBD, IPersistenceRedis persistence)
        {
            _barramentoComando = barramentoComando;
            _servicoBD = servicoBD;
            _persistence = persistence;
        }

        /// <summary>
        /// The null checks let disposal proceed when the bus or the query service was never
        /// supplied.
        /// </summary>
        public void Dispose()
        {
            if (_barramentoComando != null)
                _barramentoComando.Dispose();
            if (_servicoBD != null)
                _servicoBD.Dispose();
        }

        /// <summary>
        /// Mapping shared by the methods below. IsSucesso true puts Mensagem in MensagemSucesso and
        /// leaves MensagemErro empty, and false does the reverse. For example, a failed reply with
        /// Mensagem "x" yields Sucesso false, MensagemErro "x" and MensagemSucesso empty. The cast
        /// throws InvalidCastException if the bus returns another response type.
        /// </summary>
        public RespostaComando SalvarNovoGrupo(SalvarNovoGrupoComando comando)
        {
            RespostaComandoGenerico<Contexto.ChatWeb.Entidades.GrupoChat> resposta = (RespostaComandoGenerico<Contexto.ChatWeb.Entidades.GrupoChat>)_barramentoComando.EnviarComandoGenerico(comando);


            return new RespostaComando()
            {
                Sucesso = resposta.IsSucesso,
                MensagemErro = resposta.IsSucesso ? string.Empty : resposta.Mensagem,
                MensagemSucesso = resposta.IsSucesso ? resposta.Mensagem : string.Empty,
                Objeto = resposta.Resposta
            };
        }

        public RespostaComando SalvarAteracoesGrupo(SalvarAlteracoesGrupoComando comando)
        {
            RespostaComandoGenerico<Contexto.ChatWeb.Entidades.GrupoChat> resposta = (RespostaComandoGenerico<Contexto.ChatWeb.Entidades.GrupoChat>)_barramentoComando.EnviarComandoGenerico(comando);

            // When the saved group comes back with motoristas, each one's Grupo is set to null.
            // The group returned as Objeto then carries no link from its motoristas back to a
            // group.
            if (resposta.Resposta != null && resposta.Resposta.Motoristas.Any())
                resposta.Resposta.Motoristas.ToList().ForEach(m => m.Grupo = null);
            return new RespostaComando()
            {
                Sucesso = resposta.IsSucesso,
                MensagemErro = resposta.IsSucesso ? string.Empty : resposta.Mensagem,
                MensagemSucesso = resposta.IsSucesso ? resposta.Mensagem : string.Empty,
                Objeto = resposta.Resposta
            };
        }

        public RespostaComando SalvarConfiguracoesAvisos(SalvarConfiguracoesAvisosComando comando)
        {
            RespostaComandoGenerico<Contexto.ChatWeb.Entidades.ConfiguracoesAvisos> resposta = (RespostaComandoGenerico<Contexto.ChatWeb.Entidades.ConfiguracoesAvisos>)_barramentoComando.EnviarComandoGenerico(comando);

            // Only the status and messages are returned; Objeto is always null for this command.
            return new RespostaComando()
            {
                Sucesso = resposta.IsSucesso,
                MensagemErro = resposta.IsSucesso ? string.Empty : resposta.Mensagem,
                MensagemSucesso = resposta.IsSucesso ? resposta.Mensagem : string.Empty,
                Objeto = null
            };
        }

        public RespostaComando SalvarConversa(SalvarConversaComando comando)
        {
            RespostaComandoGenerico<Contexto.ChatWeb.Entidades.Conversa> resposta = (RespostaComandoGenerico<Contexto.ChatWeb.Entidades.Conversa>)_barramentoComando.EnviarComandoGenerico(comando);

            return new RespostaComando()
            {
                Sucesso = resposta.IsSucesso,
                MensagemErro = resposta.IsSucesso ? string.Empty : resposta.Mensagem,
                MensagemSucesso = resposta.IsSucesso ? resposta.Mensagem : string.Empty,
                Objeto = resposta.Resposta
            };
        }

        public RespostaComando SalvarMensagem(SalvarMensagemComando comando)
        {
            // Works on a copy of the command's message taken before dispatch. The cache entry is
            // built from this copy, with only Codigo taken from the bus reply.
            Contexto.ChatWeb.Entidades.Mensagem mensagem = (Contexto.ChatWeb.Entidades.Mensagem)comando.Mensagem.Copy();
            RespostaComandoGenerico<Contexto.ChatWeb.Entidades.Mensagem> resposta = (RespostaComandoGenerico<Contexto.ChatWeb.Entidades.Mensagem>)_barramentoComando.EnviarComandoGenerico((SalvarMensagemComando)comando);
            // The code assigned by the save is copied onto the message, so the cached entry's
            // CodigoMensagem points at the saved message.
            mensagem.Codigo = resposta.Resposta.Codigo;
            // Tipo "I" selects a per-motorista entry. Any other value, null included, is stored as
            // a group entry.
            if (mensagem.Conversa.Tipo == "I")
            {
                Motorista motoristaRedis = new Motorista();
                motoristaRedis.DataEnviada = mensagem.DataEnviada;
                motoristaRedis.UltimaMensagem = mensagem.Texto;
                // The display name is the first integrante of the conversation. An empty
                // Integrantes collection makes this index throw, and the outer wrapper logs that
                // and returns null.
                motoristaRedis.Nome = mensagem.Conversa.Integrantes[0];
                motoristaRedis.Matricula = mensagem.Conversa.Identificador;
                motoristaRedis.Identificador = mensagem.Identificador;
                motoristaRedis.TipoMensagem = mensagem.TipoMensagem;
                motoristaRedis.CodigoTipoUsuario = mensagem.CodigoTipoUsuario;
                motoristaRedis.Status = mensagem.Status;
                motoristaRedis.CodigoMensagem = mensagem.Codigo;
                
                // Writes to the ChatWebPathUltimasMensagens hash under a field built from
                // matricula and company code. The query service reads the same hash and field
                // shape in UltimaMensagemMotorista. Convert.ToInt32 throws on a non-numeric
                // CodigoEmpresa.
                _persistence.HashAdd<Motorista>(InfraEstrutura.Redis.KeysRedis.ChatWebPathUltimasMensagens, InfraEstrutura.Redis.KeysRedis.KeyMotoristaEmpresa(motoristaRedis.Matricula, Convert.ToInt32(mensagem.Conversa.CodigoEmpresa)), motoristaRedis);
            }
            else
            {
                Grupo grupo = new Grupo();
                grupo.DataEnviada = mensagem.DataEnviada;
                grupo.UltimaMensagem = mensagem.Texto;
                grupo.Nome = mensagem.Conversa.NomeGrupo;
                grupo.Codigo = mensagem.Conversa.Identificador;
                grupo.Identificador = mensagem.Identificador;
                grupo.TipoMensagem = mensagem.TipoMensagem;
                grupo.EnviadaPor = mensagem.EnviadaPor;
                grupo.CodigoTipoUsuario = mensagem.CodigoTipoUsuario;
                grupo.Status = mensagem.Status;
                grupo.CodigoMensagem = mensagem.Codigo;
                
                // Group entries are keyed by the conversation identifier and the company. Unlike
                // motorista entries, they also record EnviadaPor.
                _persistence.HashAdd<Grupo>(InfraEstrutura.Redis.KeysRedis.ChatWebPathUltimasMensagens, InfraEstrutura.Redis.KeysRedis.KeyGrupoEmpresa(grupo.Codigo, Convert.ToInt32(mensagem.Conversa.CodigoEmpresa)), grupo);
            }

            return new RespostaComando()
            {
                Sucesso = resposta.IsSucesso,
                MensagemErro = resposta.IsSucesso ? string.Empty : resposta.Mensagem,
                MensagemSucesso = resposta.IsSucesso ? resposta.Mensagem : string.Empty,
                Objeto = resposta.Resposta
            };
        }

        public RespostaComando ExcluirIntegranteGrupo(ExcluirIntegranteGrupoComando comando)
        {
            RespostaComandoGenerico<Contexto.ChatWeb.Entidades.IntegrantesGrupo> resposta = (RespostaComandoGenerico<Contexto.ChatWeb.Entidades.IntegrantesGrupo>)_barramentoComando.EnviarComandoGenerico(comando);

            return new RespostaComando()
            {
                Sucesso = resposta.IsSucesso,
                MensagemErro = resposta.IsSucesso ? string.Empty : resposta.Mensagem,
                MensagemSucesso = resposta.IsSucesso ? resposta.Mensagem : string.Empty,
                Objeto = resposta.Resposta
            };
        }

        public RespostaComando SalvarConversaTodos(SalvarConversaTodosComando comando)
        {
            RespostaComandoGenerico<Contexto.ChatWeb.Entidades.Conversa> resposta = (RespostaComandoGenerico<Contexto.ChatWeb.Entidades.Conversa>)_barramentoComando.EnviarComandoGenerico(comando);

            return new RespostaComando()
            {
                Sucesso = resposta.IsSucesso,
                MensagemErro = resposta.IsSucesso ? string.Empty : resposta.Mensagem,
                MensagemSucesso = resposta.IsSucesso ? resposta.Mensagem : string.Empty,
                Objeto = resposta.Resposta
            };
        }
    }

    /// <summary>
    /// Forwarding layer between the outer wrapper and the database layer. Each method passes the
    /// command through unchanged and returns the inner response.
    /// </summary>
    public class ChatWebComandoServicoDadosEventos : IChatWebComandoServicoDados
    {
        IChatWebComandoServicoDados _servico;
        ICache _cache;
        public ChatWebComandoServicoDadosEventos(IChatWebComandoServicoDados servico, ICache cache)
        {
            _servico = servico;
            _cache = cache;
        }

        /// <summary>
        /// Disposes the inner layer first, then drops the cache reference; the cache object itself
        /// is not disposed here.
        /// </summary>
        public void Dispose()
        {
            _servico.Dispose();
            if (_cache != null)
                _cache = null;

        }

        public RespostaComando SalvarNovoGrupo(SalvarNovoGrupoComando comando)
        {
            return _servico.SalvarNovoGrupo(comando);
        }

        public RespostaComando SalvarAteracoesGrupo(SalvarAlteracoesGrupoComando comando)
        {
            return _servico.SalvarAteracoesGrupo(comando);
        }

        public RespostaComando SalvarConfiguracoesAvisos(SalvarConfiguracoesAvisosComando comando)
        {
            return _servico.SalvarConfiguracoesAvisos(comando);
        }

        public RespostaComando SalvarConversa(SalvarConversaComando comando)
        {
            return _servico.SalvarConversa(comando);
        }

        public RespostaComando SalvarMensagem(SalvarMensagemComando comando)
        {
            return _servico.SalvarMensagem(comando);
        }

        public RespostaComando ExcluirIntegranteGrupo(ExcluirIntegranteGrupoComando comando)
        {
            return _servico.ExcluirIntegranteGrupo(comando);
        }

        public RespostaComando SalvarConversaTodos(SalvarConversaTodosComando comando)
        {
            return _servico.SalvarConversaTodos(comando);
        }
    }
}
