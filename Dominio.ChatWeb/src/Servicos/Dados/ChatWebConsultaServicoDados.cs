/*
 * Serves chat read queries. The outer class opens a Redis connection from app settings and builds
 * a cache layer over a database layer, keeping the connection for its own reads. Most methods
 * forward to that chain, log any exception and return null. CarregarMotoristasPorEmpresa builds
 * the driver list itself from registered drivers, online and invalid sessions, and individual
 * conversations. It reads each driver's last message from the Redis hash that the command service
 * fills when a message is saved, then either sorts the list by name or ranks and pages it.
 */
using Dominio.Comum.Contratos.Dados;
using System;
using System.Collections.Generic;
using Dominio.ChatWeb.Contratos.Dados;
using Dominio.ChatWeb.ObjetoValor;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.Dominio.Contexto;
using Contexto.ChatWeb.Entidades;
using Contexto.ChatWeb.DB;
using System.Configuration;
using Dalnolia.Core.Persistence.Redis;
using System.Linq;
using Dominio.Comum.ObjetoValor;

namespace Dominio.ChatWeb.Servicos.Dados
{
    [ActiveClassUnityDados]
    public class ChatWebConsultaServicoDados : IChatWebConsultaServicoDados
    {
        IComumConsultaServicoDados _servicoComum;
        /// <summary>
        /// Cache layer over the database layer; every query goes through it except the direct Redis
        /// last-message reads.
        /// </summary>
        IChatWebConsultaServicoDados _servico;
        /// <summary>
        /// Kept here as well as passed to the database layer, because UltimaMensagemMotorista reads
        /// Redis directly.
        /// </summary>
        IPersistenceRedis _persistence;
        public ChatWebConsultaServicoDados(IConsultaEntidadesDominioServico<ContextoChatWeb> servicoBD, IComumConsultaServicoDados servicoComum, InfraEstrutura.Geral.ICache cache)
        {
            _servicoComum = servicoComum;
            string pathRedis = ConfigurationManager.AppSettings["IpServidorCacheRedis"];
            int portRedis = Convert.ToInt32(ConfigurationManager.AppSettings["RedisPort"]);
            // Same settings and constructor arguments as the command service's connection, so this
            // service reads the hash that SalvarMensagem writes.
            _persistence = new PersistenceRedis(pathRedis, portRedis, null, 9);

            _servico = new ChatWebConsultaServicoDadosCache(new ChatWebConsultaServicoDadosBD(servicoBD, _servicoComum, _persistence), cache);
        }


        /// <summary>
        /// Busca os motoristas por empresa a partir do codigo da empresa e com paginação
        /// </summary>
        /// <param name="codigoEmpresa">codigoEmpresa</param>
        /// <param name="take">numero de registros</param>
        /// <param name="skip">paginação</param>
        public IEnumerable<Motorista> CarregarMotoristasPorEmpresa(int codigoEmpresa, int take, int skip)
        {
            IEnumerable<Motorista> motoristas;
            try
            {
                // The page of registered motoristas is materialized once. Online and invalid
                // sessions are loaded for the company, and every conversation is loaded, since
                // that call takes no company filter.
                motoristas = _servico.CarregarMotoristasPorEmpresa(codigoEmpresa, take, skip).ToList();
                IEnumerable<Sessao> motoristasOnline = _servico.CarregarMotoristasOnline(codigoEmpresa);
                IEnumerable<Sessao> motoristasInvalidos = _servico.CarregarMotoristasInvalido(codigoEmpresa);
                IEnumerable<Conversa> conversas = _servico.CarregarConversas();
                List<Motorista> listaMotoristas = new List<Motorista>();
                motoristas.ToList().ForEach(m =>
                {
                    listaMotoristas.Add(UltimaMensagemMotorista(m, motoristasOnline, codigoEmpresa));
                });
                // Invalid sessions become placeholders with only Matricula and the fixed name.
                // They get no Redis lookup, so MotoristaOnline and the last-message fields keep
                // their defaults.
                listaMotoristas.AddRange(motoristasInvalidos.Select(x => new Motorista()
                {
                    Nome = "Motorista não Indentificado",
                    Matricula = x.MatriculaMotorista
                }));
                // Individual conversations (Tipo "I") whose Identificador matches no Matricula
                // already in the list also get a placeholder, enriched from Redis like a
                // registered motorista. For example, a conversation with Identificador "123" and
                // no motorista 123 listed adds one unidentified entry.
                var motoristasAux = conversas.Where(x => x.Identificador != null && x.Tipo.Equals("I")).ToList();
                motoristasAux.ToList().ForEach(x =>
                {
                    if (!listaMotoristas.Any(y => y.Matricula != null && y.Matricula.Equals(x.Identificador)))
                    {
                        Motorista motoristaInvalido = new Motorista()
                        {
                            Nome = "Motorista não Indentificado",
                            Matricula = x.Identificador
                        };
                        listaMotoristas.Add(UltimaMensagemMotorista(motoristaInvalido, motoristasOnline, codigoEmpresa));
                    }
                });

                // With skip and take both zero, the whole list is returned sorted by Nome.
                // Otherwise each OrderBy call re-sorts, and Enumerable.OrderBy is stable, so the
                // last key is primary: online motoristas first, then newest DataEnviada, then
                // Nome. Skip and Take cut the page, and Distinct runs on that page. For example,
                // skip 20 and take 10 give positions 21 to 30 of that order.
                if (skip == 0 && take == 0)
                    return listaMotoristas.OrderBy(x => x.Nome);


                else
                    return listaMotoristas.OrderBy(x => x.Nome).OrderByDescending(x => x.DataEnviada).OrderByDescending(x => x.MotoristaOnline).Skip(skip).Take(take).Distinct();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Uses the Redis last-message record for the motorista, or a fresh record holding only
        /// Matricula and Nome when none exists. Nome and CodigoVeiculo are then always overwritten
        /// from the registered record m, so the registered name and vehicle replace the cached
        /// ones.
        /// </summary>
        private Motorista UltimaMensagemMotorista(Motorista m, IEnumerable<Sessao> motoristasOnline, int codigoEmpresa)
        {
            Motorista motoristaRedis = _persistence.HashGet<Motorista>(InfraEstrutura.Redis.KeysRedis.ChatWebPathUltimasMensagens, InfraEstrutura.Redis.KeysRedis.KeyMotoristaEmpresa(m.Matricula, codigoEmpresa)) ?? new Motorista() { Matricula = m.Matricula, Nome = m.Nome };
            motoristaRedis.Nome = m.Nome;
            motoristaRedis.CodigoVeiculo = m.CodigoVeiculo;
            // The first session whose MatriculaMotorista equals the motorista's Matricula marks it
            // online.
            Sessao online = motoristasOnline.Where(x => m.Matricula == x.MatriculaMotorista).FirstOrDefault();
            if (online != null)
            {
                motoristaRedis.MotoristaOnline = true;
                // With no vehicle on the record, the session's vehicle is searched among the
                // vehicles of the session's company; if none matches, the vehicle fields stay
                // unset. For example, CodigoVeiculo 0 with a session on vehicle 7 copies the code,
                // identifier and type of vehicle 7.
                if (motoristaRedis.CodigoVeiculo == 0)
                {
                    VeiculoCache veiculo = _servicoComum.CarregarVeiculos(online.CodigoEmpresa).Where(v => v.Codigo == online.CodigoVeiculo).FirstOrDefault();
                    if (veiculo != null)
                    {
                        motoristaRedis.CodigoVeiculo = veiculo.Codigo;
                        motoristaRedis.IdentificadorVeiculo = veiculo.Identificador;
                        motoristaRedis.CodigoTipoVeiculo = veiculo.CodigoTipo;
                    }
                }
            }
            else
                motoristaRedis.MotoristaOnline = false;
            return motoristaRedis;
        }

        /// <summary>
        /// Carrega os motoristas online por empresa a partir do codigo da empresa
        /// </summary>
        /// <param name="codigoEmpresa">codigoEmpresa</param>
        public IEnumerable<Sessao> CarregarMotoristasOnline(int codigoEmpresa)
        {
            // Like the forwarding queries below it, any exception is logged and null is returned
            // instead of being raised.
            try
            {
                return _servico.CarregarMotoristasOnline(codigoEmpresa);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Carrega os motoristas que não existem cadastrados a partir do codigo da empresa
        /// </summary>
        /// <param name="codigoEmpresa">codigoEmpresa</param>
        public IEnumerable<Sessao> CarregarMotoristasInvalido(int codigoEmpresa)
        {
            try
            {
                return _servico.CarregarMotoristasInvalido(codigoEmpresa);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Carrega a conversa por motorista
        /// </summary>
        /// <param name="matricula">matricula</param>
        public Conversa CarregarConversaPorMatriculaMotorista(string matricula)
        {
            try
            {
                return _servico.CarregarConversaPorMatriculaMotorista(matricula);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Carrega as configurações de um usuario
        /// </summary>
        /// <param name="idUsuario">idUsuario</param>
        public ConfiguracoesAvisos CarregarConfiguracoesAvisosPorUsuario(int idUsuario)
        {
            try
            {
                return _servico.CarregarConfiguracoesAvisosPorUsuario(idUsuario);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Carrega os grupos de uma empresa
        /// </summary>
        /// <param name="codigoEmpresa">codigoEmpresa</param>
        /// <param name="codigoUsuario">codigoUsuario</param>
        public IEnumerable<Grupo> CarregarGruposPorEmpresa(int codigoEmpresa, string codigoUsuario)
        {
            try
            {
                return _servico.CarregarGruposPorEmpresa(codigoEmpresa, codigoUsuario);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Carrega a mensagens por conversa com paginação
        /// </summary>
        /// <param name="codigoConversa">codigoConversa</param>
        /// <param name="take">numero de registros</param>
        /// <param name="skip">paginação</param>
        public IEnumerable<Mensagem> CarregarMensagensPorConversa(int codigoConversa, int take, int skip)
        {
            try
            {
                return _servico.CarregarMensagensPorConversa(codigoConversa, take, skip);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Carrega a quantidade de mensagens não lidas
        /// </summary>
        public Dictionary<string, int> CarregarQuantidadeMensagensNaoLidas()
        {
            try
            {
                return _servico.CarregarQuantidadeMensagensNaoLidas();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Carregar todas mensagens por conversa
        /// </summary>
        /// <param name="codigoConversa">codigoConversa</param>

        public IEnumerable<Mensagem> CarregarMensagemTodosPorConversa(int codigoConversa)
        {
            try
            {
                return _servico.CarregarMensagemTodosPorConversa(codigoConversa);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        

        /// <summary>
        /// _servicoComum is the same instance handed to the database layer in the constructor, so
        /// disposing it here also affects that layer.
        /// </summary>
        public void Dispose()
        {
            _servicoComum.Dispose();
        }


        /// <summary>
        /// Carrega o tipo de veículo pelo código
        /// </summary>
        /// <param name="codigoTipoVeiculo">codigoTipoVeiculo</param>

        public TipoVeiculo CarregarTiposVeiculosPorCodigo(int codigoTipoVeiculo)
        {
            try
            {
                return _servico.CarregarTiposVeiculosPorCodigo(codigoTipoVeiculo);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Carrega as conversas
        /// </summary>

        public IEnumerable<Conversa> CarregarConversas()
        {
            try
            {
                return _servico.CarregarConversas();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }

    }
}
