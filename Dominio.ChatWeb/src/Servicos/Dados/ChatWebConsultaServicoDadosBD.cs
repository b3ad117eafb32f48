/*
 * Serves read-only chat data from three injected services: the entity query service for database
 * rows, the common data service for vehicles, and a Redis store holding each group's last message.
 * Group listings merge database groups with their cached last message, then work out a delivery
 * status from read receipts and add vehicle data for driver senders. Message pages get their
 * receipts attached, plus empty ones for group members who have none. The driver list is built
 * from a vertical table whose layout is read from app configuration per company. Dispose releases
 * the database and common services and clears the fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;

#region Referencias EF
using Contexto.ChatWeb.DB;
using Contexto.ChatWeb.Entidades;
using Contexto.ChatWeb.Entidades.TebelasConfiguracao;
using InfraEstrutura.Geral.Dominio.Contexto;
#endregion

#region Referencias DOMINIO
using Dominio.ChatWeb.Contratos.Dados;
using Dominio.ChatWeb.Enumeradores;
using Dominio.ChatWeb.Especificacao;
using Dominio.ChatWeb.ObjetoValor;
using Dominio.Comum.Consts;
using Dominio.Comum.Contratos.Dados;
#endregion

#region Referencias INFRAESTRUTURA
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Redis;
#endregion

#region Referency Dalnolia
using Dalnolia.Core.Persistence.Redis;
#endregion

namespace Dominio.ChatWeb.Servicos.Dados
{
    public class ChatWebConsultaServicoDadosBD : IChatWebConsultaServicoDados
    {
        /// <summary>
        /// Used by every query here; Dispose sets it to null, so no query may run after disposal.
        /// </summary>
        private IConsultaEntidadesDominioServico<ContextoChatWeb> _servicoBD;
        private IComumConsultaServicoDados _servicoComum;
        private IPersistenceRedis _persistence;

        /// <summary>
        /// The constructor only stores the three services and does no loading.
        /// </summary>
        public ChatWebConsultaServicoDadosBD(IConsultaEntidadesDominioServico<ContextoChatWeb> servicoBD, IComumConsultaServicoDados servicoComum, IPersistenceRedis persistence)
        {
            _servicoBD = servicoBD;
            _servicoComum = servicoComum;
            _persistence = persistence;
        }

        public IEnumerable<Motorista> CarregarMotoristasPorEmpresa(int codigoEmpresa, int take, int skip)
        {
            // Returns null, not an empty list, when the company has no driver table configuration.
            return CarregarMotoristaTabelaVertical(codigoEmpresa);
        }
        public IEnumerable<Sessao> CarregarMotoristasOnline(int codigoEmpresa)
        {
            // A session with no end date counts as online, so each open session of the company is
            // returned.
            return _servicoBD.CarregarTodos<Sessao>().AsQueryable().Where(m => m.DataFim == null && m.CodigoEmpresa == codigoEmpresa).ToList();
        }

        public IEnumerable<Sessao> CarregarMotoristasInvalido(int codigoEmpresa)
        {
            // Driver sessions marked invalid carry the flag "T".
            return _servicoBD.CarregarTodos<Sessao>().AsQueryable().Where(m => m.MotoristaInvalido == "T" && m.CodigoEmpresa == codigoEmpresa).ToList();
        }

        public Conversa CarregarConversaPorMatriculaMotorista(string matricula)
        {
            return _servicoBD.CarregarPorEspecificacoes<Conversa>(
            EspecificacaoChatWeb.CarregarConversaPorMatriculaMotorista(matricula)).FirstOrDefault();
        }

        public ConfiguracoesAvisos CarregarConfiguracoesAvisosPorUsuario(int idUsuario)
        {
            var buscar = _servicoBD.CarregarPorEspecificacoes<ConfiguracoesAvisos>(
           EspecificacaoChatWeb.CarregarConfiguracoesAvisos(idUsuario)).FirstOrDefault();
            // Without saved settings the user gets default colours and sound flags set to "F";
            // this default object is returned but never stored.
            if (buscar == null)
            {
                buscar = new ConfiguracoesAvisos();
                buscar.CorAlertaCritico = "#fad8d6";
                buscar.AvisoSonoroAlertaCritico = "F";
                buscar.CorAlerta = "#fad8d6";
                buscar.AvisoSonoroAlerta = "F";
                buscar.CorChat = "#eee";
                buscar.AvisoSonoroChat = "F";
                buscar.CorChatEmUso = "#ecd851";
            }
            return buscar;
        }

        public IEnumerable<Grupo> CarregarGruposPorEmpresa(int codigoEmpresa, string codigoUsuario)
        {
            // The Motoristas navigation is loaded with each group so that it can be copied onto
            // the result; groups come newest first by start date.
            var grupos = _servicoBD.CarregarPorEspecificacoes<GrupoChat>(EspecificacaoChatWeb.CarregarGruposPorEmpresa(codigoEmpresa), g => g.Motoristas).OrderByDescending(g => g.DataInicio).ToList();
            List<Grupo> grupo = new List<Grupo>();

            grupos.ForEach(g =>
            {
                // The Redis hash entry is keyed by group code and company. If it is missing, a
                // blank Grupo that carries only the group's user code stands in, so each database
                // group still yields one result.
                var ultimaMsgGrupo = _persistence.HashGet<Grupo>(KeysRedis.ChatWebPathUltimasMensagens, KeysRedis.KeyGrupoEmpresa(g.Codigo.ToString(), codigoEmpresa))
                                        ?? new Grupo { CodigoUsuario = g.CodigoUsuario };

                // Delivery status is worked out only when the cached entry names a message with a
                // positive code.
                if (ultimaMsgGrupo.CodigoMensagem > 0)
                {
                    var msgSent = _servicoBD.CarregarPorEspecificacoes<MensagemVisualizacao>(
                        EspecificacaoChatWeb.CarregarMensagensVisualizacao(ultimaMsgGrupo.CodigoMensagem)).ToList();

                    if (msgSent != null && msgSent.Count > 0)
                    {
                        // Status comes from the message's receipts: any recipient with neither
                        // date gives "enviada"; otherwise any received but unviewed gives
                        // "entregue"; otherwise all with both dates gives "lida"; a receipt viewed
                        // but never received falls to "enviada". For example, three receipts where
                        // two have both dates and one only a receipt date give "entregue".
                        if (msgSent.Any(v => !v.DataRecebimento.HasValue && !v.DataVisualizacao.HasValue))
                            ultimaMsgGrupo.Status = "enviada";
                        else if (msgSent.Any(v => v.DataRecebimento.HasValue && !v.DataVisualizacao.HasValue))
                            ultimaMsgGrupo.Status = "entregue";
                        else if (msgSent.All(v => v.DataRecebimento.HasValue && v.DataVisualizacao.HasValue))
                            ultimaMsgGrupo.Status = "lida";
                        else
                            ultimaMsgGrupo.Status = "enviada";
                    }
                }

                ultimaMsgGrupo.NomeUsuario = g.NomeUsuario;
                ultimaMsgGrupo.Codigo = g.Codigo.ToString();
                ultimaMsgGrupo.DataInicio = g.DataInicio;
                // EnviadaPor must take the cached sender name before Nome is overwritten with the
                // group name on the next line.
                ultimaMsgGrupo.EnviadaPor = ultimaMsgGrupo.Nome;
                ultimaMsgGrupo.Nome = g.Nome;

                ultimaMsgGrupo.Motoristas = g.Motoristas.ToList();

                // Vehicle data is added only when the last sender is a driver and the cache has no
                // vehicle code. The driver's open session is matched by registration against the
                // cached Identificador.
                if (ultimaMsgGrupo.CodigoTipoUsuario == (int)Contexto.ChatWeb.Tipos.TipoUsuario.Motorista && ultimaMsgGrupo.CodigoVeiculo == 0)
                {
                    var motorista = _servicoBD.CarregarTodos<Sessao>().AsQueryable().FirstOrDefault(m => m.DataFim == null && m.CodigoEmpresa == codigoEmpresa && m.MatriculaMotorista.Equals(ultimaMsgGrupo.Identificador));
                    if (motorista != null)
                    {
                        // Vehicles are loaded for the group's company, and the session's vehicle
                        // code picks one; without a match the identifier is empty and the type is
                        // 0.
                        var veiculo = _servicoComum.CarregarVeiculos(g.CodigoEmpresa).FirstOrDefault(v => v.Codigo == motorista.CodigoVeiculo);

                        ultimaMsgGrupo.IdentificadorVeiculo = veiculo != null ? veiculo.Identificador : string.Empty;
                        ultimaMsgGrupo.CodigoTipoVeiculo = veiculo != null ? veiculo.CodigoTipo : 0;
                    }
                }
                grupo.Add(ultimaMsgGrupo);
            });

            // LINQ sorting is stable, so the final order is by last message date, newest first,
            // and groups with equal dates keep ascending start-date order.
            return grupo.OrderBy(x => x.DataInicio).OrderByDescending(x => x.DataEnviada).ToList();
        }

        public IEnumerable<Mensagem> CarregarMensagensPorConversa(int codigoConversa, int take, int skip)
        {
            // The page is cut from the newest messages: with take 20 and skip 0, the 20 most
            // recent are kept, and they are returned oldest first at the end.
            var msgs = _servicoBD.CarregarPorEspecificacoes<Mensagem>(
                EspecificacaoChatWeb.CarregarMensagensPorConversa(codigoConversa))
                 .OrderByDescending(x => x.DataEnviada).Skip(skip).Take(take).ToList();

            var conversa = _servicoBD.CarregarPorEspecificacoes<Conversa>(
                EspecificacaoChatWeb.CarregarConversa(codigoConversa)).FirstOrDefault();

            List<IntegrantesGrupo> integrantesGrupo = new List<IntegrantesGrupo>();
            // For a group conversation ("G"), Identificador holds the group code, which is
            // converted to int to load its members.
            if (conversa.Tipo.Equals("G"))
            {
                integrantesGrupo = _servicoBD.CarregarPorEspecificacoes<IntegrantesGrupo>(
                    EspecificacaoChatWeb.CarregarIntegrantesGrupo(Convert.ToInt32(conversa.Identificador))).ToList();
            }

            msgs.ForEach(mensagem =>
            {
                // Receipts are queried once per message in the page.
                var visualizacoes = _servicoBD.CarregarPorEspecificacoes<MensagemVisualizacao>(
                    EspecificacaoChatWeb.CarregarMensagensVisualizacao(mensagem.Codigo));
                mensagem.Visualizacoes = visualizacoes.ToList();

                // In the placeholder receipts added here, only the message code and the member's
                // registration are set, so for a group message the receipt list covers all
                // members.
                if (integrantesGrupo != null)
                {
                    // This keeps every member who has no receipt yet, including when there are no
                    // receipts at all; the loop below adds only members who still have no
                    // receipt.
                    var integrantesVisualizacao = integrantesGrupo
                        .Where(inte => !mensagem.Visualizacoes.Any(c => inte.Matricula == c.Identificador))
                        .Select(inte => new MensagemVisualizacao { Codigo = mensagem.Codigo, Identificador = inte.Matricula })
                        .ToList();

                    foreach (var item in integrantesVisualizacao)
                    {
                        if (!mensagem.Visualizacoes.Any(m => m.Identificador.Equals(item.Identificador)))
                            mensagem.Visualizacoes.Add(item);
                    }
                }
            });

            return msgs.OrderBy(x => x.DataEnviada);
        }

        /// <summary>
        /// Unread driver messages per conversation, keyed by the conversation code; conversations
        /// with nothing unread are left out.
        /// </summary>
        public Dictionary<string, int> CarregarQuantidadeMensagensNaoLidas()
        {
            // Only unread messages sent by drivers are counted.
            var mensagens = _servicoBD.CarregarPorEspecificacoes<Mensagem>(
                EspecificacaoChatWeb.CarregarMensagensNaoLidas((int)Contexto.ChatWeb.Tipos.TipoUsuario.Motorista)).ToList();

            // Each conversation code becomes a string key with its message count; for example,
            // three unread messages in conversation 12 give the entry "12" → 3.
            return mensagens.GroupBy(m => m.CodigoConversa)
                .ToDictionary(g => g.Key.ToString(), g => g.Count());
        }

        public IEnumerable<Mensagem> CarregarMensagemTodosPorConversa(int codigoConversa)
        {
            var msgs = _servicoBD.CarregarPorEspecificacoes<Mensagem>(
                EspecificacaoChatWeb.CarregarMensagemTodosPorConversa(codigoConversa)).ToList();

            // All receipts are loaded once and matched to messages in memory by CodigoMensagem, in
            // place of one query per message.
            var mensagensVisualizacao = _servicoBD.CarregarTodos<MensagemVisualizacao>();

            msgs.ForEach(x => x.Visualizacoes = mensagensVisualizacao.Where(y => y.CodigoMensagem == x.Codigo).ToList());

            return msgs;
        }

        #region Métodos Consulta Tabela Vertical
        private ConfiguracaoConsultaTabelaVertical CarregarConfiguracaoTabelaVertical(int codigoEmpresa, TabelasVerticaisConfiguracao nomeTabela)
        {
            // The configuration is looked up by the fixed app name "APP_SINOTICO_MOTORISTA" and
            // the company, with its tables and their fields loaded eagerly.
            ConfiguracaoApp configAplicativo = _servicoBD.CarregarTodos<ConfiguracaoApp>(x => x.ConfiguracaoAppTabela.Select(y => y.ConfiguracaoAppTabelaCampo)).Where(x => x.NomeAplicativo.Equals("APP_SINOTICO_MOTORISTA") && x.CodigoEmpresa == codigoEmpresa ).FirstOrDefault();

            if (configAplicativo != null)
            {
                // If no table entry matches the requested name, the method returns null.
                ConfiguracaoAppTabela confTabela = configAplicativo.ConfiguracaoAppTabela.FirstOrDefault(x => x.Identificador.Equals(nomeTabela.Descricao()));
                if (confTabela == null)
                    return null;

                ConfiguracaoConsultaTabelaVertical configConsulta = new ConfiguracaoConsultaTabelaVertical();
                // Converts the matched table entry into a query setup: the vertical table code,
                // one key field and a map of return fields to their types.
                configConsulta.CodigoTabela = confTabela.CodigoTabelaVertical;

                // First throws InvalidOperationException when the table has no key field; only the
                // first key field is used.
                var campoQueryString = confTabela.ConfiguracaoAppTabelaCampo.First(x => x.TipoCampoChaveRetorno == (int)TipoCampoChaveRetorno.Chave);
                configConsulta.CodigosChave[campoQueryString.CodigoCampoTabelaVertical] = campoQueryString.TipoCampoTabelaVertical;

                // ToDictionary throws ArgumentException if two return fields share a field code.
                var campos = confTabela.ConfiguracaoAppTabelaCampo.Where(x => x.TipoCampoChaveRetorno == (int)TipoCampoChaveRetorno.Retorno).ToDictionary(x => x.CodigoCampoTabelaVertical, x => x.TipoCampoTabelaVertical);
                configConsulta.CodigosRetorno = campos;

                configConsulta.ConfTabela = confTabela;
                return configConsulta;
            }
            return null;
        }

        private IEnumerable<Motorista> CarregarMotoristaTabelaVertical(int codigoEmpresa)
        {
            // Null from the configuration step, for a missing app config or a missing table entry,
            // is passed on as a null driver list.
            var configConsulta = CarregarConfiguracaoTabelaVertical(codigoEmpresa, TabelasVerticaisConfiguracao.Motorista);
            if (configConsulta != null)
            {
                return CarregarEntidadeTabelaVerticalMotorista(configConsulta);
            }

            return null;
           
        }

        private IEnumerable<Motorista> CarregarEntidadeTabelaVerticalMotorista(ConfiguracaoConsultaTabelaVertical configuracao)
        {
            // Each key-field row stands for one driver record, identified by its CodigoGrupo.
            var dadosMotorista = _servicoBD.CarregarPorEspecificacoes<TabelaVerticalRepositorio>(
                EspecificacaoChatWeb.CarregarCodigosFiscaisPorEmpresaTabelaCampoChave(configuracao.CodigoTabela, configuracao.CodigosChave.First().Key)).ToList();

            // These rows hold the return-field values for all records of the table; they are
            // matched to a driver by CodigoGrupo in the loop below.
            var tabelaVertical = _servicoBD.CarregarPorEspecificacoes<TabelaVerticalRepositorio>(
                   EspecificacaoChatWeb.CarregarDescricaoFiscaisPorEmpresaTabelaCampoChave(configuracao.CodigoTabela, configuracao.CodigosRetorno.Select(c => c.Key).ToArray())).ToList();

            List<Motorista> motoristas = new List<Motorista>();
            foreach (var item in dadosMotorista)
            {
                Motorista motorista = new Motorista();
                // One Motorista is added per key row, even when no value rows share its
                // CodigoGrupo, in which case its name and registration stay unset.
                foreach (var valor in tabelaVertical.Where(x => x.CodigoGrupo == item.CodigoGrupo))
                {

                    // The field code of each value is matched to its configured field, and the
                    // field's identifier decides whether the string value becomes the name or the
                    // registration; values of any other field are ignored.
                    var valorConf = configuracao.ConfTabela.ConfiguracaoAppTabelaCampo.Where(x => x.CodigoCampoTabelaVertical == valor.CodigoCampo).FirstOrDefault();
                    if (valorConf.Identificador.Equals(TabVerMotoristaCampos.Nome.Descricao()))
                    {
                        motorista.Nome = valor.ValorString;
                    }
                    else if (valorConf.Identificador.Equals(TabVerMotoristaCampos.Matricula.Descricao()))
                    {
                        motorista.Matricula = Convert.ToString(valor.ValorString);
                    }
                }
                motoristas.Add(motorista);
            }
            return motoristas;
        }

        private IEnumerable<Motorista> CarregarMotoristaTabelaVerticalBD(int codigoEmpresa)
        {
            // Delegates straight to CarregarMotoristaTabelaVertical with the same company code.
            return CarregarMotoristaTabelaVertical(codigoEmpresa);
        }
        #endregion

        public Contexto.ChatWeb.Entidades.TipoVeiculo CarregarTiposVeiculosPorCodigo(int codigoTipoVeiculo)
        {
            // Loads a single vehicle type by its primary code through the entity service.
            return _servicoBD.CarregarPorCodigo<Contexto.ChatWeb.Entidades.TipoVeiculo>(codigoTipoVeiculo);

        }

        public IEnumerable<Conversa> CarregarConversas()
        {
            // Returns every conversation, with no filter by company.
            return _servicoBD.CarregarTodos<Conversa>();
        }


        #region Dispose

        /// <summary>
        /// Each service is disposed once and its field cleared, so a second call does nothing; the
        /// Redis store is not disposed here.
        /// </summary>
        public void Dispose()
        {
            if (_servicoBD != null)
            {
                _servicoBD.Dispose();
                _servicoBD = null;
            }

            if (_servicoComum != null)
            {
                _servicoComum.Dispose();
                _servicoComum = null;
            }
        }

        #endregion
    }
}
