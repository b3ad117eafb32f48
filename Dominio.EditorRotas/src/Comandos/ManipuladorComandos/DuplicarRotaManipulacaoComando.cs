/*
 * Duplicates an existing route through a stored procedure, renames the copy from the command and
 * returns it as a temporary RotaSetor. The copy's geocode and completion status are derived from
 * its flag columns. The procedure creates the rows and returns the new code; the repository then
 * loads that code as SetorRotaTemp, overwrites description, nickname and sector, and saves.
 * Validation failures and any other exception are logged and turned into an unsuccessful response
 * with a generic failure message.
 */
namespace Dominio.EditorRotas.Comandos.ManipuladorComandos
{
    #region Usings

    using System;
    using System.Collections.Generic;
    using System.Data.Entity.Validation;
    using System.Transactions;
    using AutoMapper;
    using Contexto.EditorRotas.DB;
    using Contexto.EditorRotas.Entidades;
    using Dominio.EditorRotas.ObjetoValor;
    using InfraEstrutura;
    using InfraEstrutura.ActiveMQ;
    using InfraEstrutura.Geral;
    using InfraEstrutura.Geral.CQRS;
    using InfraEstrutura.Geral.CQRS.Comando;
    using InfraEstrutura.Geral.Dominio.Contexto;
    using InfraEstrutura.Utils;
    using Dominio.EditorRotas.Enumeradores;

    #endregion

    [ActiveClassUnityCommandHandler]
    public class DuplicarRotaManipulacaoComando : ManipuladorComandoGenerico<DuplicarRotaComando, ContextoEditorRotas>
    {
        #region Construtor
        /// <summary>
        /// Each construction also registers a SetorRotaTemp-to-SetorRotaTemp map on the static
        /// AutoMapper configuration.
        /// </summary>
        public DuplicarRotaManipulacaoComando(IContextoComandoDominio<ContextoEditorRotas> contexto)
            : base(contexto, RepositorioTipoComandoTransacao.Sim, IsolationLevel.Serializable)
        {
            Mapper.CreateMap<SetorRotaTemp, SetorRotaTemp>();
        }
        #endregion

        #region Overrides

        public override IRespostaComando ExecutarComando(DuplicarRotaComando comando)
        {
            try
            {
                Dictionary<string, object> parametro = new Dictionary<string, object>();
                // CLONE is always 0 here; TEMP tells the procedure whether the source is a
                // temporary route (1) or a stored one (0).
                parametro.Add("CODIGO_DUPLICACAO", comando.Rota.CodigoRotaDuplicada);
                parametro.Add("CLONE", 0);
                parametro.Add("TEMP", comando.Rota.RotasTemp ? 1 : 0);
                int codigoRota = Repositorio.ExecutarProcedure<int>("PROC_DUPLICAR_ROTA", parametro);

                // The new code is loaded as SetorRotaTemp whatever the TEMP flag was, which is why
                // the response is marked RotasTemp.
                SetorRotaTemp rotaSetor = Repositorio.CarregarPorCodigo<SetorRotaTemp>(codigoRota);
                rotaSetor.Descricao = comando.Rota.Descricao;
                rotaSetor.Apelido = comando.Rota.Apelido;
                rotaSetor.CodigoSetor = comando.Rota.CodigoSetor;
                Repositorio.Atualizar(rotaSetor);
                Repositorio.SaveChanges();

                // Geocode is COM_ROTA only when PacmansCriados is 'T', both processing flags are
                // 'F', Estado is 'G' and no geocode is scheduled. AguardandoProcessamento 'T'
                // gives PROCESSANDO_NOVO whatever ProcessandoGeocode is, and anything else is
                // SEM_ROTA. Status is COMPLETA with the same three flags and Estado 'G' or 'I'. So
                // a copy with Estado 'I' and otherwise finished flags is COMPLETA yet SEM_ROTA,
                // and ProcessandoGeocode 'T' with AguardandoProcessamento 'F' gives SEM_ROTA.
                return new RespostaComandoGenerico<RotaSetor>
                {
                    IsSucesso = true,
                    Mensagem = XMLResourceReader.ReadXML(EMensagensRetornoSetorRota.DuplicarRotaSucesso),
                    Resposta = new RotaSetor()
                    {
                        Apagado = rotaSetor.Apagado,
                        Apelido = rotaSetor.Apelido,
                        Ativo = "F",
                        Codigo = rotaSetor.Codigo,
                        CodigoSetor = rotaSetor.CodigoSetor,
                        Descricao = rotaSetor.Descricao,
                        Estado = rotaSetor.Estado,
                        Geocode = rotaSetor.PacmansCriados == "T" && rotaSetor.ProcessandoGeocode == "F" && rotaSetor.AguardandoProcessamento == "F" && rotaSetor.Estado == "G" && rotaSetor.AgendamentoGeocode == null ? StatusGeocode.COM_ROTA : (rotaSetor.ProcessandoGeocode == "T" && rotaSetor.AguardandoProcessamento == "T") ? StatusGeocode.PROCESSANDO_NOVO : (rotaSetor.ProcessandoGeocode == "F" && rotaSetor.AguardandoProcessamento == "T") ? StatusGeocode.PROCESSANDO_NOVO : StatusGeocode.SEM_ROTA,
                        RotasTemp = true,
                        Status = (rotaSetor.PacmansCriados == "T" && rotaSetor.ProcessandoGeocode == "F" && rotaSetor.AguardandoProcessamento == "F" && (rotaSetor.Estado == "G" || rotaSetor.Estado == "I")) ? StatusRota.COMPLETA : StatusRota.INCOMPLETA
                    }
                };
            }
            catch (DbEntityValidationException ex)
            {
                // The entity type, state and property text goes only to the log; the caller gets
                // the generic DuplicarRotaFalha message.
                string mensagem = string.Empty;
                foreach (DbEntityValidationResult result in ex.EntityValidationErrors)
                {
                    mensagem = string.Format(XMLResourceReader.ReadXML(EMensagensRetornoSetorRota.DuplicarRotaValidacaoEntityFalha), result.Entry.Entity.GetType().Name, result.Entry.State);
                    foreach (DbValidationError prop in result.ValidationErrors)
                    {
                        mensagem += string.Format(XMLResourceReader.ReadXML(EMensagensRetornoSetorRota.DuplicarRotaValidacaoEntityPropriedadeFalha), prop.PropertyName, prop.ErrorMessage);
                    }
                }
                Logger.Error(new Exception(mensagem));
                // Failure responses are typed as string rather than RotaSetor and carry no
                // Resposta.
                return new RespostaComandoGenerico<string>
                {
                    IsSucesso = false,
                    Mensagem = XMLResourceReader.ReadXML(EMensagensRetornoSetorRota.DuplicarRotaFalha)
                };
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return new RespostaComandoGenerico<string>
                {
                    IsSucesso = false,
                    Mensagem = XMLResourceReader.ReadXML(EMensagensRetornoSetorRota.DuplicarRotaFalha)
                };
            }
        }

        #endregion
    }
}
