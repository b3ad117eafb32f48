/*
 * Creates a new temporary sector route from the command's description, nickname and sector code,
 * with fixed starting flag values. It saves the route at once and returns a RotaSetor describing
 * it as a temp route that is incomplete and has no geocode. A validation failure is logged with
 * per-entity and per-property detail. Any other failure is logged as is. In both cases the caller
 * gets a generic failure message.
 */
using System;
using Dominio.EditorRotas.ObjetoValor;
using Contexto.EditorRotas.Entidades;
using Contexto.EditorRotas.DB;
using System.Transactions;
using InfraEstrutura.Geral;
using InfraEstrutura.Utils;
using Dominio.EditorRotas.Enumeradores;
using System.Data.Entity.Validation;
using AutoMapper;
using InfraEstrutura;
using InfraEstrutura.Geral.CQRS;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral.Dominio.Contexto;

namespace Dominio.EditorRotas.Comandos.ManipuladorComandos
{
    [ActiveClassUnityCommandHandler]
    public class SalvarSetorRotaManipulacaoComando : ManipuladorComandoGenerico<SalvarSetorRotaComando, ContextoEditorRotas>
    {
        //Nos construtores são injetados contexto, provedores, gerenciadores e serviços de domínio
        public SalvarSetorRotaManipulacaoComando(IContextoComandoDominio<ContextoEditorRotas> contexto) : base(contexto, RepositorioTipoComandoTransacao.Sim, IsolationLevel.Serializable)
        {
            Mapper.CreateMap<SetorRota, SetorRota>();
        }

        public override IRespostaComando ExecutarComando(SalvarSetorRotaComando comando)
        {
            try
            {         
                // Every new route starts with the same single-character flags and UltimoPonto 0.
                // Only Apelido, CodigoSetor and Descricao come from the command.
                var rota = new SetorRotaTemp()
                {
                    AgendamentoGeocode = null,
                    AguardandoProcessamento = "F",
                    Apagado = "F",
                    Apelido = comando.SetorRota.Apelido,
                    CodigoSetor = comando.SetorRota.CodigoSetor,
                    Descricao = comando.SetorRota.Descricao,
                    Estado = "T",
                    PacmanSeletivo = "F",
                    ProcessandoGeocode = "F",
                    UltimoPonto = 0,
                    PacmansCriados = "F"
                };

                Repositorio.Adicionar(rota);
                // Saving before building the response means rota.Codigo is read after the entity
                // has been written.
                Repositorio.SaveChanges();

                // Success carries a RotaSetor payload, while both failure paths return
                // RespostaComandoGenerico<string> with no payload.
                return new RespostaComandoGenerico<RotaSetor>()
                {
                    IsSucesso = true,
                    Mensagem = string.Format(XMLResourceReader.ReadXML(EMensagensRetornoSetorRota.SalvarSetorRotaSucesso), comando.SetorRota.Descricao),
                    Resposta = new RotaSetor()
                    {
                        Apagado = rota.Apagado,
                        Apelido = rota.Apelido,
                        Ativo = "F",
                        Codigo = rota.Codigo,
                        CodigoSetor = rota.CodigoSetor,
                        DataAtivacao = null,
                        Descricao = rota.Descricao,
                        Estado = rota.Estado,
                        Geocode = StatusGeocode.SEM_ROTA,
                        RotasTemp = true,
                        Status = StatusRota.INCOMPLETA
                    }
                };
            }
            catch (DbEntityValidationException exception)
            {
                string mensagemRetorno = string.Empty;
                foreach (DbEntityValidationResult erros in exception.EntityValidationErrors)
                {
                    mensagemRetorno = string.Format(XMLResourceReader.ReadXML(EMensagensRetornoSetorRota.SalvarSetorRotaValidacaoEntityFalha), erros.Entry.Entity.GetType().Name, erros.Entry.State);
                    foreach (DbValidationError erro in erros.ValidationErrors)
                    {
                        mensagemRetorno += string.Format(XMLResourceReader.ReadXML(EMensagensRetornoSetorRota.SalvarSetorRotaValidacaoEntityPropriedadeFalha), erro.PropertyName, erro.ErrorMessage);
                    }
                }
                // The detail is only logged; the caller gets the generic SalvarSetorRotaFalha
                // message.
                Logger.Error(new Exception(mensagemRetorno));

                return new RespostaComandoGenerico<string>()
                {
                    IsSucesso = false,
                    Mensagem = XMLResourceReader.ReadXML(EMensagensRetornoSetorRota.SalvarSetorRotaFalha)
                };
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                return new RespostaComandoGenerico<string>()
                {
                    IsSucesso = false,
                    Mensagem = XMLResourceReader.ReadXML(EMensagensRetornoSetorRota.SalvarSetorRotaFalha)
                };
            }
        }
    }
}
