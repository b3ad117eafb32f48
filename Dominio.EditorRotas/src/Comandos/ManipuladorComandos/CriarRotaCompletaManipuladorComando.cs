/*
 * Imports a route sent in a command into the temporary route tables and announces the result on
 * the route-editor message queue. ExecutarComando first inserts the ROTAS_TEMP row and reads back
 * its generated code. It then uses that code for batched inserts of segments and points, all
 * inside one transaction on a Dapper connection. After commit the new row is reloaded through the
 * domain repository, published as an ImportadoShapeFile event and mapped into the returned
 * RotaSetor. Any failure instead publishes ErroImportacaoShapeFile with the route description and
 * returns an unsuccessful response.
 */
namespace Dominio.EditorRotas.Comandos.ManipuladorComandos
{
    #region Usings

    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Transactions;
    using Contexto.EditorRotas.DB;
    using Contexto.EditorRotas.Entidades;
    using Dapper;
    using InfraEstrutura;
    using InfraEstrutura.ActiveMQ;
    using InfraEstrutura.Dapper;
    using InfraEstrutura.Geral;
    using InfraEstrutura.Geral.CQRS;
    using InfraEstrutura.Geral.CQRS.Comando;
    using InfraEstrutura.Geral.Dominio.Contexto;
    using InfraEstrutura.Utils;
    using Dominio.EditorRotas.Enumeradores;
    using Dominio.EditorRotas.ObjetoValor;

    #endregion

    [ActiveClassUnityCommandHandler]
    public class CriarRotaCompletaManipuladorComando : ManipuladorComandoGenerico<CriarRotaCompletaComando, ContextoEditorRotas>
    {
        /// <summary>
        /// Source of the raw connection used for the bulk inserts; the domain Repositorio is only
        /// used afterwards to reload the saved route.
        /// </summary>
        private readonly IRepositoryDapper _repositoryDapper;

        #region Construtor
        /// <summary>
        /// The base handler is given RepositorioTipoComandoTransacao.Nao here, while the inserts
        /// below open, commit and roll back their own transaction on the Dapper connection.
        /// </summary>
        public CriarRotaCompletaManipuladorComando(IContextoComandoDominio<ContextoEditorRotas> contexto, IRepositoryDapper repositoryDapper)
            : base(contexto, RepositorioTipoComandoTransacao.Nao, System.Transactions.IsolationLevel.Serializable)
        {
            _repositoryDapper = repositoryDapper;
        }

        #endregion

        #region Metodos

        #region Overrides

        public override IRespostaComando ExecutarComando(CriarRotaCompletaComando comando)
        {
            try
            {
                // Stays 0 unless the INSERT ... RETURNING succeeds, which the check after the
                // connection block relies on.
                int codigoRota = 0;
                // Every flag column starts as 'F' and ULTIMOPONTO as 0; only nickname, sector,
                // description and Estado come from the command, and RETURNING CODIGO hands back
                // the generated key.
                string sqlRota =
                    @"INSERT INTO ROTAS_TEMP (AGENDAMENTO_GEOCODE, AGUARDANDO_PROCESSAMENTO, APAGADO, APELIDO, CODIGOSETOR, DESCRICAO, ESTADO, PACMAN_SELETIVO, PROCESSANDO_GEOCODE, ULTIMOPONTO, PACMANS_CRIADOS) 
                             VALUES (NULL, 'F', 'F', @Apelido, @CodigoSetor, @Descricao, @Estado, 'F', 'F', 0, 'F')
                             RETURNING CODIGO";
                // A null nickname or description becomes an empty string; Estado is "S" when the
                // command has any segment and "T" when it has none, counted before empty segments
                // are filtered out below.
                var parametrosRota = new
                {
                    Apelido = comando.SetorRota.Apelido ?? string.Empty,
                    CodigoSetor = comando.SetorRota.CodigoSetor,
                    Descricao = comando.SetorRota.Descricao ?? string.Empty,
                    Estado = GetEstado(comando.SetorRota.Trechos)
                };

                #region Insercao baixo nivel

                using (IDbConnection connection = _repositoryDapper.Connection)
                {
                    connection.Open();
                    IDbTransaction transacao = connection.BeginTransaction();
                    try
                    {
                        // Runs first because its generated code is the value written into every
                        // segment and point row.
                        codigoRota = connection.ExecuteScalar<int>(sqlRota, parametrosRota, transacao);
                        List<object> parametrosTrechos = new List<object>();
                        List<object> parametrosPontos = new List<object>();
                        // Segments whose Pontos is null or empty are dropped entirely, so they
                        // produce neither a segment row nor points; Trechos itself must be
                        // non-null.
                        if (comando.SetorRota.Trechos.Any())
                            comando.SetorRota.Trechos.Where(x => x.Pontos != null && x.Pontos.Any()).ToList().ForEach(tr =>
                            {
                                parametrosTrechos.Add(CriarParametrosTrecho(tr, codigoRota));

                                // Points are tied to the route code, not to a segment, so all
                                // points of all kept segments land flat in one list: a segment
                                // with 3 points and one with 2 add 5 rows.
                                tr.Pontos.ToList().ForEach(pt => parametrosPontos.Add(new
                                {
                                    CodigoRota = codigoRota,
                                    Latitude = pt.Latitude,
                                    Longitude = pt.Longitude,
                                    Sequencia = pt.Sequencia
                                }));
                            });

                        string sqlTrecho = @"INSERT INTO ROTAS_TRECHOS_TMP (CODIGO_ROTA_TMP, POSSUI_GEOCODE, SEQUENCIA, DISTANCIA, INSTRUCAO, PACMAN_ATIVO, PT_FIM, PT_INICIO, 
                      RUA, TIPO, TRANSVERSAL_FIM, TRANSVERSAL_INICIO, CODIGO_IMAGEM, DENTRO_SETOR, CODIGO_INSTRUCAO)
                      VALUES (@CodigoRota, 'F', @Sequencia, @Distancia, @Instrucao, 'F', @PtFim, 
                      @PtInicio, '', @Tipo, '', '', 0, @DentroSetor, NULL)";
                        // Dapper runs the statement once per element of the list; the guard skips
                        // the call when every segment was filtered out.
                        if (parametrosTrechos.Any())
                            connection.Execute(sqlTrecho, parametrosTrechos, transacao);

                        string sqlPonto = @"INSERT INTO ROTAS_PONTOS_TMP (CODIGO_ROTA_TMP, LATITUDE, LONGITUDE, SEQUENCIA) 
                                    VALUES (@CodigoRota, @Latitude, @Longitude, @Sequencia)";
                        if (parametrosPontos.Any())
                            connection.Execute(sqlPonto, parametrosPontos, transacao);

                        // Segment and point rows are committed together with the route row only
                        // here; an error in any of the inserts undoes all three.
                        transacao.Commit();
                    }
                    catch (Exception ex)
                    {
                        // Logged and rolled back here, then rethrown so the outer catch publishes
                        // the error event.
                        Logger.LogError(ex);
                        transacao.Rollback();
                        throw ex;
                    }
                }

                #endregion

                // Guards against the scalar coming back as 0; the exception goes to the outer
                // catch like any insert failure.
                if (codigoRota == 0)
                    throw new Exception("Erro ao importar rota");

                // Reloaded through the domain repository so the event and the response carry the
                // values as stored, including the defaults set by the insert.
                SetorRotaTemp rotaSetor = Repositorio.CarregarPorCodigo<SetorRotaTemp>(codigoRota);
                using (Produtor portifolioProdutor = InfraEstrutura.ActiveMQ.Produtor.CreateInstance(TipoMQ.EditorRotas))
                {
                    portifolioProdutor.SendMessage(new EventoEditorRotas
                    {
                        Tipo = ETipoEvento.ImportadoShapeFile,
                        Objeto = rotaSetor.ToJson()
                    }.ToJson());
                }
                // A freshly imported route is reported as inactive, temporary, incomplete and
                // without geocode; only the identifying fields come from the stored row.
                return new RespostaComandoGenerico<RotaSetor>
                       {
                           IsSucesso = true,
                           Mensagem = String.Format(XMLResourceReader.ReadXML(EMensagensRetornoSetorRota.ImportacaoRotaSucesso), comando.SetorRota.Descricao),
                           Resposta = new RotaSetor
                           {
                               Apagado = rotaSetor.Apagado,
                               Apelido = rotaSetor.Apelido,
                               Ativo = "F",
                               Codigo = rotaSetor.Codigo,
                               CodigoSetor = rotaSetor.CodigoSetor,
                               DataAtivacao = null,
                               Descricao = rotaSetor.Descricao,
                               Estado = rotaSetor.Estado,
                               Geocode = StatusGeocode.SEM_ROTA,
                               RotasTemp = true,
                               Status = StatusRota.INCOMPLETA
                           }
                       };
            }
            catch (Exception ex)
            {
                // Any failure, including one from the reload or the success event, ends here: the
                // error event carries just the description and the response has an empty message.
                // An exception from this publish is not caught.
                Logger.Error(ex);
                using (Produtor portifolioProdutor = InfraEstrutura.ActiveMQ.Produtor.CreateInstance(TipoMQ.EditorRotas))
                {
                    portifolioProdutor.SendMessage(
                                new EventoEditorRotas
                                {
                                    Tipo = ETipoEvento.ErroImportacaoShapeFile,
                                    Objeto = comando.SetorRota.Descricao
                                }.ToJson());
                }
                return new RespostaComandoGenerico<RotaSetor>
                {
                    IsSucesso = false,
                    Mensagem = String.Empty
                };
            }
        }
        /// <summary>
        /// Precondition: tr.Pontos is non-empty, as the filter above ensures, since the
        /// FirstOrDefault and LastOrDefault results are dereferenced. Points with sequences 4, 5, 6
        /// and distances 10, 20, 5 give PtInicio 4, PtFim 6 and Distancia 35. An empty instruction
        /// string is stored as NULL, and DentroSetor is 'T' only when the first point's flag is
        /// true.
        /// </summary>
        private object CriarParametrosTrecho(Trecho tr, int codigoRota)
        {
            string instrucao = tr.Pontos.FirstOrDefault().Instrucao.ToString();
            return new
            {
                CodigoRota = codigoRota,
                Sequencia = tr.Sequencia,
                Distancia = tr.Pontos.Sum(y => y.Distancia),
                Instrucao = string.IsNullOrEmpty(instrucao) ? null : instrucao,
                PtFim = tr.Pontos.LastOrDefault().Sequencia,
                PtInicio = tr.Pontos.FirstOrDefault().Sequencia,
                Tipo = String.Format("{0}", tr.Tipo),
                DentroSetor = (tr.Pontos.FirstOrDefault().DentroSetor == true) ? "T" : "F"
            };
        }
        /// <summary>
        /// Returns "S" for any non-empty sequence and "T" for an empty one; the sequence must not
        /// be null.
        /// </summary>
        public string GetEstado(IEnumerable<Trecho> trecho)
        {
            return trecho.Any() ? "S" : "T";
        }

        /// <summary>
        /// Cuts a list into consecutive chunks of at most nSize items, the last holding the
        /// remainder: 65 items with the default 30 give chunks of 30, 30 and 5, and an empty list
        /// gives an empty result. nSize must be positive: 0 never advances the loop and a negative
        /// value makes GetRange throw.
        /// </summary>
        public static List<List<string>> SplitList(List<string> oldList, int nSize = 30)
        {
            var newList = new List<List<string>>();

            for (int i = 0; i < oldList.Count; i += nSize)
            {
                newList.Add(oldList.GetRange(i, Math.Min(nSize, oldList.Count - i)));
            }
            return newList;
        }
        #endregion
        #endregion
    }
}
