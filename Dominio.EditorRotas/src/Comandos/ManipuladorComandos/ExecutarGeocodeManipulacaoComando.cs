/*
 * Toggles geocode processing for a temporary route. When the route is already waiting for
 * processing, the request is treated as a cancellation: the waiting flags and schedule are
 * cleared, Estado returns to 'G', and the linked SetorRota is removed. Otherwise a deleted,
 * inactive SetorRota is created and its generated code is stored on the temporary route, together
 * with a schedule one minute ahead. An ExecutarGeocode event carrying the temporary route is then
 * published. Both paths persist through the shared Repositorio, and exceptions are logged and
 * answered with ErroAoEnviarParaGeocode.
 */
namespace Dominio.EditorRotas.Comandos.ManipuladorComandos
{
    #region Usings

    using System;
    using System.Data.Entity.Validation;
    using System.Transactions;
    using Contexto.EditorRotas.DB;
    using Contexto.EditorRotas.Entidades;
    using Dominio.EditorRotas.Enumeradores;
    using Dominio.EditorRotas.ObjetoValor;
    using InfraEstrutura;
    using InfraEstrutura.ActiveMQ;
    using InfraEstrutura.Geral;
    using InfraEstrutura.Geral.CQRS;
    using InfraEstrutura.Geral.CQRS.Comando;
    using InfraEstrutura.Geral.Dominio.Contexto;
    using InfraEstrutura.Utils;

    #endregion

    [ActiveClassUnityCommandHandler]
    public class ExecutarGeocodeManipulacaoComando : ManipuladorComandoGenerico<ExecutarGeocodeComando, ContextoEditorRotas>
    {
        #region Construtor
        public ExecutarGeocodeManipulacaoComando(IContextoComandoDominio<ContextoEditorRotas> contexto)
            : base(contexto, RepositorioTipoComandoTransacao.Sim, IsolationLevel.Serializable)
        {
        }
        #endregion

        #region Overrides

        public override IRespostaComando ExecutarComando(ExecutarGeocodeComando comando)
        {
            try
            {
                // A missing code gives null here and the next access throws, which the general
                // catch turns into the ErroAoEnviarParaGeocode response.
                SetorRotaTemp rotaSetorTempSalva = Repositorio.CarregarPorCodigo<SetorRotaTemp>(comando.CodigoRota); 
                // Two calls in a row therefore start and then cancel: the first sets
                // AguardandoProcessamento 'T', and the second sees it and undoes the request.
                if (rotaSetorTempSalva.AguardandoProcessamento == "T")
                {
                    // Read before the field is cleared, so the linked SetorRota can still be found
                    // after the temporary row is saved.
                    int? codigoNovaRota = rotaSetorTempSalva.CodigoNovaRota;
                    rotaSetorTempSalva.AguardandoProcessamento = "F";
                    rotaSetorTempSalva.AgendamentoGeocode = null;
                    rotaSetorTempSalva.Estado = "G";
                    rotaSetorTempSalva.CodigoNovaRota = null;
                    Repositorio.Atualizar(rotaSetorTempSalva);
                    Repositorio.SaveChanges();
                    // The removal is issued after SaveChanges, and only when a linked route code
                    // was recorded.
                    if (codigoNovaRota != null)
                        Repositorio.Remover(Repositorio.CarregarPorCodigo<SetorRota>(codigoNovaRota.Value));
                    return new RespostaComandoGenerico<string>
                           {
                               IsSucesso = true,
                               Mensagem = XMLResourceReader.ReadXML(EMensagensRetornoSetorRota.CanceladoGeocodeComSucesso)
                           };
                }

                // Created as deleted ('T') and inactive; it copies the identifying fields and last
                // point of the temporary route.
                SetorRota setorRotaTemp = new SetorRota
                {
                    Apagado = "T",
                    Ativo = "F",
                    Apelido = rotaSetorTempSalva.Apelido,
                    CodigoSetor = rotaSetorTempSalva.CodigoSetor,
                    Cor = 0,
                    DataAtivacao = null,
                    Descricao = rotaSetorTempSalva.Descricao,
                    InicioSequencia = 1,
                    UltimoPonto = rotaSetorTempSalva.UltimoPonto
                };
                // Saved on its own first so its generated Codigo exists before it is written into
                // CodigoNovaRota below.
                Repositorio.Adicionar(setorRotaTemp);
                Repositorio.SaveChanges();

                rotaSetorTempSalva.PacmansCriados = "F";
                rotaSetorTempSalva.AguardandoProcessamento = "T";
                // Uses local time; the route becomes due one minute after this call.
                rotaSetorTempSalva.AgendamentoGeocode = DateTime.Now.AddMinutes(1);
                rotaSetorTempSalva.Estado = EstadoRota.Inconformidades.Descricao();
                rotaSetorTempSalva.CodigoNovaRota = setorRotaTemp.Codigo;

                // The state change is saved before the event is published, so the serialized route
                // in the message is the one just written.
                Repositorio.Atualizar(rotaSetorTempSalva);
                Repositorio.SaveChanges();

                using (Produtor portifolioProdutor = InfraEstrutura.ActiveMQ.Produtor.CreateInstance(TipoMQ.EditorRotas))
                {
                    portifolioProdutor.SendMessage(
                                new EventoEditorRotas
                                {
                                    Tipo = ETipoEvento.ExecutarGeocode,
                                    Objeto = rotaSetorTempSalva.ToJson()
                                }.ToJson());
                }
                return new RespostaComandoGenerico<string>
                       {
                           IsSucesso = true,
                           Mensagem = XMLResourceReader.ReadXML(EMensagensRetornoSetorRota.EnviadoGeocodeComSucesso)
                       };
            }
            catch (DbEntityValidationException ex)
            {
                string mensagem = string.Empty;
                foreach (DbEntityValidationResult result in ex.EntityValidationErrors)
                {
                    // The log text reuses the ExcluirSetorRota message templates; the caller only
                    // gets ErroAoEnviarParaGeocode.
                    mensagem = string.Format(XMLResourceReader.ReadXML(EMensagensRetornoSetorRota.ExcluirSetorRotaValidacaoEntityFalha), result.Entry.Entity.GetType().Name, result.Entry.State);
                    foreach (var prop in result.ValidationErrors)
                    {
                        mensagem += string.Format(XMLResourceReader.ReadXML(EMensagensRetornoSetorRota.ExcluirSetorRotaValidacaoEntityPropriedadeFalha), prop.PropertyName, prop.ErrorMessage);
                    }
                }
                Logger.Error(new Exception(mensagem));
                return new RespostaComandoGenerico<string>
                {
                    IsSucesso = false,
                    Mensagem = XMLResourceReader.ReadXML(EMensagensRetornoSetorRota.ErroAoEnviarParaGeocode)
                };
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new RespostaComandoGenerico<string>
                {
                    IsSucesso = false,
                    Mensagem = XMLResourceReader.ReadXML(EMensagensRetornoSetorRota.ErroAoEnviarParaGeocode)
                };
            }
        }

        #endregion
    }
}
