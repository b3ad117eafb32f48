/*
 * Deletes a device logically, inside a transaction at Serializable isolation set up through the
 * generic base handler. It loads the device with its panel links and refuses the deletion when any
 * link still has Apagado Falso. Otherwise it sets Apagado to Verdadeiro and Ativo to the integer
 * value of Falso, then updates and saves. Responses are RespostaComandoGenerico values carrying
 * resource messages, and Entity Framework validation errors are flattened into one logged text.
 */
using Contexto.Terminais.DB;
using Contexto.Terminais.Entidades;
using Dominio.Terminais.CQRS.Comando;
using Dominio.Terminais.Especificacao;
using Dominio.Terminais.Tipos;
using TiposLogicos = Contexto.Terminais.Tipos.TiposLogicos;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral.CQRS.Dominio;
using InfraEstrutura.Geral.Dominio.Contexto;
using InfraEstrutura.Utils;
using System;
using System.Data.Entity.Validation;
using System.Linq;
using System.Transactions;

namespace Dominio.Terminais.Comandos.ManipuladorComandos
{
    [ActiveClassUnityCommandHandler]
    public class ExcluirDispositivoManipulacaoComando : ManipuladorComandoGenerico<ExcluirDispositivoComando, ContextoTerminais>
    {
        /// <summary>
        /// This instance field is overwritten on each call, so the object created here is replaced
        /// at the first load.
        /// </summary>
        private DispositivosTerminal _DispositivosTerminal = new DispositivosTerminal();

        /// <summary>
        /// RepositorioTipoComandoTransacao.Sim and Serializable isolation are passed to the base
        /// constructor.
        /// </summary>
        public ExcluirDispositivoManipulacaoComando(IContextoComandoDominio<ContextoTerminais> contexto) :
            base(contexto, RepositorioTipoComandoTransacao.Sim, IsolationLevel.Serializable)
        { }

        public override IRespostaComando ExecutarComando(ExcluirDispositivoComando comando)
        {
            IRespostaComando resposta;
            try
            {
                // Paineis is loaded together with the device for the check below. An unknown code
                // gives null, the check then throws, and the general catch returns the deletion
                // failure.
                _DispositivosTerminal = this.Repositorio.CarregarPorEspecificacoes<DispositivosTerminal>(EspecificacaoTerminais.CarregarDispositivoPorCodigo(comando.CodigoDispositivo), x => x.Paineis).FirstOrDefault();

                // Example: a device with one link where Apagado is Verdadeiro and another where it
                // is Falso is refused. Deletion proceeds only when every link is flagged as
                // deleted or there are none, and a refusal returns the device itself.
                if (_DispositivosTerminal.Paineis != null && _DispositivosTerminal.Paineis.Any(p => p.Apagado == TiposLogicos.Falso))
                {
                    resposta = new RespostaComandoGenerico<DispositivosTerminal>()
                    {
                        IsSucesso = false,
                        Mensagem = XMLResourceReader.ReadXML(Dominio.Terminais.Enumeradores.EMensagensRetornoDispositivo.DispositivoExclusaoComVinculo),
                        Resposta = _DispositivosTerminal
                    };
                    return resposta;
                }

                // The row is kept and flagged, not removed.
                _DispositivosTerminal.Apagado = TiposLogicos.Verdadeiro;
                _DispositivosTerminal.Ativo = (int)TiposLogicos.Falso;
                this.Repositorio.Atualizar<DispositivosTerminal>(_DispositivosTerminal);
                this.Repositorio.SaveChanges();

                resposta = new RespostaComandoGenerico<DispositivosTerminal>()
                {
                    IsSucesso = true,
                    Mensagem = XMLResourceReader.ReadXML(Dominio.Terminais.Enumeradores.EMensagensRetornoDispositivo.DispositivoExclusaoSucesso),
                    Resposta = _DispositivosTerminal
                };
            }
            catch (DbEntityValidationException dbEx)
            {
                // Each failing entity starts the text over with its type name and state, then
                // appends one formatted entry per property error.
                String gravacaoErro = String.Empty;
                foreach (var failure in dbEx.EntityValidationErrors)
                {
                    gravacaoErro = String.Format(XMLResourceReader.ReadXML(Enumeradores.EMensagensRetornoPainel.PainelSalvarValidacaoEntityFalha), failure.Entry.Entity.GetType().Name, failure.Entry.State);
                    foreach (var error in failure.ValidationErrors)
                    {
                        gravacaoErro += String.Format(XMLResourceReader.ReadXML(Enumeradores.EMensagensRetornoPainel.PainelSalvarValidacaoEntityPropriedadeFalha), error.PropertyName, error.ErrorMessage);
                    }
                }
                Logger.Error(new Exception(gravacaoErro));
                // Failure responses are typed String and carry no device.
                resposta = new RespostaComandoGenerico<String>()
                {
                    IsSucesso = false,
                    Mensagem = XMLResourceReader.ReadXML(Enumeradores.EMensagensRetornoDispositivo.DispositivoExclusaoFalha),
                };
            }
            catch (Exception exc)
            {
                Logger.Error(exc);
                resposta = new RespostaComandoGenerico<String>()
                {
                    IsSucesso = false,
                    Mensagem = XMLResourceReader.ReadXML(Enumeradores.EMensagensRetornoDispositivo.DispositivoExclusaoFalha),
                };
            }

            return resposta;
        }
    }
}
