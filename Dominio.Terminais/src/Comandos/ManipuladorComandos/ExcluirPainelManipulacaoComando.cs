/*
 * Soft-deletes a panel identified by the command's CodigoPainel. It first marks the device linked
 * to that panel as inactive, then flags the panel itself as erased, and persists both with one
 * SaveChanges. The base constructor receives a transactional repository mode and Serializable
 * isolation. Every outcome becomes a RespostaComandoGenerico: success carries an empty Paineis,
 * while validation failures and any other exception are logged and answered with the same generic
 * failure message.
 */
using Contexto.Terminais.DB;
using Contexto.Terminais.Entidades;
using Contexto.Terminais.Tipos;
using Dominio.Terminais.Comandos.ManipuladorComandos;
using Dominio.Terminais.Enumeradores;
using Dominio.Terminais.Especificacao;
using InfraEstrutura;
using InfraEstrutura.Geral;
using InfraEstrutura.Geral.CQRS;
using InfraEstrutura.Geral.CQRS.Comando;
using InfraEstrutura.Geral.Dominio.Contexto;
using InfraEstrutura.Geral.ORM.UoW;
using InfraEstrutura.Utils;
using System;
using System.Data.Entity.Validation;
using System.Linq;
using System.Transactions;

namespace Dominio.Terminais.Comandos.ManipuladorComandos
{
    [ActiveClassUnityCommandHandler]
    public class ExcluirPainelManipulacaoComando : ManipuladorComandoGenerico<ExcluirPainelComando, ContextoTerminais>
    {
        /// <summary>
        /// Holds the panel loaded during ExecutarComando; the initial instance is replaced by the
        /// lookup result, which may be null.
        /// </summary>
        private Paineis _Paineis = new Paineis();

        public ExcluirPainelManipulacaoComando
        (IContextoComandoDominio<ContextoTerminais> contexto)
        : base(contexto, RepositorioTipoComandoTransacao.Sim, IsolationLevel.Serializable) { }

        public override IRespostaComando ExecutarComando(ExcluirPainelComando comando)
        {
            try
            {
                //exluindo o dispositivo/terminal

                var dispositivoRelacionado = Repositorio.CarregarPorEspecificacoes<PainelDispositivos>(
                    EspecificacaoTerminais.CarregarPainelDispositivoPorCodigoPainel(comando.CodigoPainel)).FirstOrDefault();
                // Only the first link returned by the specification is used; a panel with no
                // linked device goes straight to the panel step.
                if (dispositivoRelacionado != null)
                {
                    //desativa o dipositivo/terminal
                    var dispositivosTerminais = Repositorio.CarregarPorCodigo<DispositivosTerminal>(dispositivoRelacionado.CodigoDispositivo);
                    if (dispositivosTerminais != null)
                    {
                        // The device record is kept but switched off, by storing the integer value
                        // of the Inativo status in Ativo.
                        dispositivosTerminais.Ativo = (int)Enumeradores.TipoStatusPainelInstalado.Inativo;
                        Repositorio.Atualizar<DispositivosTerminal>(dispositivosTerminais);
                    }
                }

                //exluindo o painel
                _Paineis = Repositorio.CarregarPorEspecificacoes<Paineis>(
                    EspecificacaoTerminais.CarregarPainelPorCodigo(comando.CodigoPainel)).FirstOrDefault();
                if (_Paineis != null)
                {
                    // The panel is flagged as erased with TiposLogicos.SIM instead of being
                    // removed, so its row stays in the table.
                    _Paineis.Apagado = TiposLogicos.SIM;
                    Repositorio.Atualizar<Paineis>(_Paineis);
                    // This is the only SaveChanges in the method, and it runs only when the panel
                    // was found.
                    Repositorio.SaveChanges();
                }

                // Success is reported even when neither the link nor the panel was found; Resposta
                // is a new, empty Paineis, not the updated one.
                return new RespostaComandoGenerico<Paineis>
                {
                    IsSucesso = true,
                    Mensagem = EMensagensRetornoPainel.PainelExclusaoSucesso.ReadXML(),
                    Resposta = new Paineis()
                };
            }
            catch (DbEntityValidationException ex)
            {
                string msg = string.Empty;
                // Entity Framework raises this during SaveChanges when entity validation fails;
                // the message names each entity type and its state, followed by one formatted
                // entry per invalid property with its error text.
                foreach (var entityValidationError in ex.EntityValidationErrors)
                {
                    msg = string.Format(EMensagensRetornoPainel.PainelSalvarValidacaoEntityFalha.ReadXML(),
                        entityValidationError.Entry.Entity.GetType().Name, entityValidationError.Entry.State);
                    foreach (var error in entityValidationError.ValidationErrors)
                    {
                        msg += string.Format(EMensagensRetornoPainel.PainelSalvarValidacaoEntityPropriedadeFalha.ReadXML(), error.PropertyName, error.ErrorMessage);
                    }
                }
                // The detail goes only to the log, wrapped in a new Exception; the caller receives
                // just the generic deletion-failure message.
                Logger.Error(new Exception(msg));
                return new RespostaComandoGenerico<string>
                {
                    IsSucesso = false,
                    Mensagem = EMensagensRetornoPainel.PainelExclusaoFalha.ReadXML()
                };
            }
            catch (Exception ex)
            {
                // Any other failure, whether in loading or saving, is logged as is and gets the
                // same failure response.
                Logger.Error(ex);
                return new RespostaComandoGenerico<string>
                {
                    IsSucesso = false,
                    Mensagem = EMensagensRetornoPainel.PainelExclusaoFalha.ReadXML()
                };
            }
        }
    }
}
